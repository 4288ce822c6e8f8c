/*
 * Sets up the Unfold Dragon, whose symbols are only + and -. Its plot rules are built right here
 * instead of taken from DragonCurvePlotRules, so each turn symbol both steps and turns.
 */
using Windy.Transformations;
using Windy.TurtleDrawing;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Windy.DragonCurve.Models.Schemes
{
    /// <summary>
    /// MEF composition finds this class through the DragonCurveScheme contract, the same way it
    /// finds the other exported schemes.
    /// </summary>
    [Export(typeof(DragonCurveScheme))]
    public class UnfoldDragonScheme : DragonCurveScheme
    {
        /// <summary>
        /// Each + plots as StepForward then TurnRight, and each - plots as StepForward then
        /// TurnLeft. So "++-" traces three segments, turning right, right, then left.
        /// </summary>
        public UnfoldDragonScheme()
        {
            // The start is "+", and each + becomes ++- while - is kept. One step gives "++-", then
            // "++-++--".
            this.SetupName("Unfold Dragon").SetupInitialSymbols(Symbols.Plus).SetupCurveRules(
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus, Symbols.Plus, Symbols.Minus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus)
                ).SetupPlotRules(
                new ExpandTransformRule<Symbols, Symbols, Action<DragonCurve, Turtle>>(Symbols.Plus, 
                    DrawActions.StepForward, DrawActions.TurnRight),
                new ExpandTransformRule<Symbols, Symbols, Action<DragonCurve, Turtle>>(Symbols.Minus,
                    DrawActions.StepForward, DrawActions.TurnLeft))
                .SetupStepAngleDegree(90);
        }
    }
}
