/*
 * A 45-degree scheme that starts from a single F and is exported for the main window. + and - map
 * to themselves, and F expands to + F - - F +, so one Update turns F into + F - - F + and each
 * later step rewrites every F again.
 */
using Windy.Transformations;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Windy.DragonCurve.Models.Schemes
{
    [Export(typeof(DragonCurveScheme))]
    public class LevyDragonScheme : DragonCurveScheme
    {
        public LevyDragonScheme()
        {
            this.SetupName("Lévy Dragon").SetupInitialSymbols(Symbols.F).SetupCurveRules(
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.F,
                    Symbols.Plus, Symbols.F, Symbols.Minus, Symbols.Minus, Symbols.F, Symbols.Plus)
                ).SetupPlotRules(DragonCurvePlotRules.IngnoreVariablePlotingRules).
                SetupStepAngleDegree(45);
        }
    }
}
