/*
 * Extension methods open a StreamGeometry for writing and wrap the context in a Turtle, optionally
 * starting a figure at once; closing or disposing the Turtle closes that context.
 */
namespace Windy.TurtleDrawing
{
  using System.Windows.Media;
  using System.Windows;
  public static class TurtleFactory
  {
    public static Turtle CreateTurtle(this StreamGeometry geometry)
    {
      return new Turtle(geometry.Open());
    }

    public static Turtle CreateTurtle(this StreamGeometry geometry, Point startPoint, double direction = 0, bool isPloting = true, bool isFilled = false, bool isClosed = false)
    {
      return new Turtle(geometry.Open(), startPoint, direction, isPloting, isFilled, isClosed);
    }
  }
}
