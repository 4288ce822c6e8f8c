/*
 * Sets up the Terdragon as a DragonCurveScheme, filling its name, start symbols, curve rules, plot
 * rules and step angle in one chained call inside the constructor.
 */
using Windy.Transformations;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Windy.DragonCurve.Models.Schemes
{
    /// <summary>
    /// The Export attribute lets MEF composition find this class under the DragonCurveScheme
    /// contract.
    /// </summary>
    [Export(typeof(DragonCurveScheme))]
    public class TerdragonScheme : DragonCurveScheme
    {
        /// <summary>
        /// Unlike the Lévy and Heighway schemes, this one plots with PlotingVariablePlotingRules
        /// instead of IngnoreVariablePlotingRules.
        /// </summary>
        public TerdragonScheme()
        {
            // F becomes F+F-F, so each step triples the number of F symbols: 1, 3, 9, 27. The
            // turns are 120 degrees.
            this.SetupName("Terdragon").SetupInitialSymbols(Symbols.F).SetupCurveRules(
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.F,
                    Symbols.F, Symbols.Plus, Symbols.F, Symbols.Minus, Symbols.F)
                ).SetupPlotRules(DragonCurvePlotRules.PlotingVariablePlotingRules).
                SetupStepAngleDegree(120);
        }
    }
}
