/*
 * Two fixed rule sets turn a finished symbol sequence into turtle actions: F steps forward, Plus
 * turns left and Minus turns right. The sets differ only in how they treat the variable symbols X
 * and Y. The first set blocks them, so they draw nothing. The second maps them to a forward step,
 * the same as F.
 */
using System;
using System.Windows;
using Windy.TurtleDrawing;
using Windy.Transformations;

namespace Windy.DragonCurve.Models.Schemes
{
    public static class DragonCurvePlotRules
    {
        #region Plot Rules

        /// <summary>
        /// With variables blocked, only F produces segments, so a scheme using this set must emit F
        /// to draw anything.
        /// </summary>
        public static readonly ITransformRule<Symbols>[] IngnoreVariablePlotingRules
            = new ITransformRule<Symbols>[]
            {
                // all "VariableSymbol" will not be plotted
                new BlockTransformRule<Symbols>(s => s.IsVariableSymbol()),
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    Symbols.F, DrawActions.StepForward),
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    Symbols.Plus, DrawActions.TurnLeft),
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    Symbols.Minus, DrawActions.TurnRight),
            };

        /// <summary>
        /// A single predicate covers both variables and F, so every X, Y and F becomes one forward
        /// step of StepLength. The Sierpinski triangle scheme uses this set.
        /// </summary>
        public static readonly ITransformRule<Symbols>[] PlotingVariablePlotingRules
            = new ITransformRule<Symbols>[]
            {
                // all "VariableSymbol" will we be plotted.
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    s => s.IsVariableSymbol() || s == Symbols.F, DrawActions.StepForward),
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    Symbols.Plus, DrawActions.TurnLeft),
                new ReplaceTransformRule<Symbols, Action<DragonCurve, Turtle>>(
                    Symbols.Minus, DrawActions.TurnRight)
            };

        #endregion Plot Rules
    }
}
