/*
 * Turtle moves that the plot rules map symbols to. Each one reads the step length or step angle
 * from the curve, moves or turns the turtle, and then logs the turtle's position and heading at
 * trace level.
 */
using NLog;
using System;
using System.Windows;
using Windy.TurtleDrawing;

namespace Windy.DragonCurve
{
    public static class DrawActions
    {
        //the NLog logger of the current class
        static Logger logger = LogManager.GetCurrentClassLogger();

        static void TraceTurtleStatus(this Turtle turtle, string message)
        {
            // The early return skips building the format arguments when tracing is off.
            if (!logger.IsTraceEnabled)
                return;

            logger.Trace("{0} P:({1},{2}) A:{3}",
                message ?? String.Empty, turtle.Position.X, turtle.Position.Y, turtle.DirectionDegree);
        }

        public static void StepForward(DragonCurve curve, Turtle turtle)
        {
            turtle.MoveForward(curve.StepLength);
            TraceTurtleStatus(turtle, "Step Forward");
        }

        public static void TurnLeft(DragonCurve curve, Turtle turtle)
        {
            // A left turn passes the negated step angle, while TurnRight passes it unchanged, so
            // the two turns are exact opposites.
            turtle.TurnDegree(-curve.StepAngle);
            TraceTurtleStatus(turtle, "Turn Left");
        }

        public static void TurnRight(DragonCurve curve, Turtle turtle)
        {
            turtle.TurnDegree(curve.StepAngle);
            TraceTurtleStatus(turtle, "Turn Right");
        }
    }
}
