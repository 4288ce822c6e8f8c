/*
 * A 90-degree scheme that starts from F X and is exported so the main window picks it up. F, + and
 * - map to themselves, X expands to X + Y F +, and Y expands to - F X - Y. One Update turns F X
 * into F X + Y F +.
 */
using Windy.Transformations;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Windy.DragonCurve.Models.Schemes
{
    [Export(typeof(DragonCurveScheme))]
    public class HeighwayDragonScheme : DragonCurveScheme
    {
        public HeighwayDragonScheme()
        {
            this.SetupName("Heighway Dragon").SetupInitialSymbols(Symbols.F, Symbols.X).SetupCurveRules(
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.F, Symbols.F),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.X, Symbols.X, Symbols.Plus, Symbols.Y, Symbols.F, Symbols.Plus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Y, Symbols.Minus, Symbols.F, Symbols.X, Symbols.Minus, Symbols.Y)
                ).SetupPlotRules(DragonCurvePlotRules.IngnoreVariablePlotingRules).
                SetupStepAngleDegree(90);
        }
    }
}
