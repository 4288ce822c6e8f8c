/*
 * Defines the Sierpinski triangle as a rewriting scheme and exports it through MEF as a
 * DragonCurveScheme. It starts from X. Each pass rewrites X to Y-X-Y and Y to X+Y+X and keeps the
 * turn symbols as they are. Variables are then drawn as forward steps, and each turn is 60
 * degrees.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Windy.Transformations;
using System.Windows;

#pragma warning disable 219
namespace Windy.DragonCurve.Models.Schemes
{
    [Export(typeof(DragonCurveScheme))]
    public class SierpinskiTriangleScheme : DragonCurveScheme
    {
        public SierpinskiTriangleScheme()
            :base()
        {
            // One pass turns X into Y-X-Y. A second pass gives X+Y+X-Y-X-Y-X+Y+X, which has nine
            // variables and draws nine steps.
            var scheme = SetupName("Sierpinski Triangle")
                .SetupInitialSymbols(Symbols.X);
            // Plus and Minus are rewritten to themselves, which carries the turns through each
            // pass.
            scheme.SetupCurveRules(
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(
                    Symbols.X, new []{
                                       Symbols.Y, Symbols.Minus,
                                       Symbols.X, Symbols.Minus,
                                       Symbols.Y,
                                   }),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(
                    Symbols.Y, new []{
                                       Symbols.X, Symbols.Plus,
                                       Symbols.Y, Symbols.Plus,
                                       Symbols.X,
                                   }))
                .SetupPlotRules(DragonCurvePlotRules.PlotingVariablePlotingRules)
                .SetupStepAngleDegree(60);
        }
    }
}
