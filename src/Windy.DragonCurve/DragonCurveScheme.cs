/*
 * Describes a dragon curve as data: a name, the starting symbols, the rules that rewrite symbols,
 * the rules that turn symbols into turtle actions, and a step angle in degrees. The fluent Setup
 * methods return the same instance so a subclass constructor can chain them. DragonCurve accepts a
 * scheme only when IsValid holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windy.Transformations;
using Windy.TurtleDrawing;

namespace Windy.DragonCurve
{
    public class DragonCurveScheme
    {
        public string Name { get; set; }

        public List<Symbols> InitialSymbols { get; set; }

        public List<ITransformRule<Symbols>> CurveRules { get; set; }

        public List<ITransformRule<Symbols>> PlotRules { get; set; }

        public DragonCurveScheme SetupName(string name)
        {
            Name = name;
            return this;
        }

        public DragonCurveScheme SetupInitialSymbols(params Symbols[] initSymbols)
        {
            return SetupInitialSymbols((IEnumerable<Symbols>)initSymbols);
        }

        /// <summary>
        /// A null argument makes ToList throw, so the starting symbols cannot be cleared this way.
        /// </summary>
        public DragonCurveScheme SetupInitialSymbols(IEnumerable<Symbols> initSymbols)
        {
            InitialSymbols = initSymbols.ToList();
            return this;
        }

        public DragonCurveScheme SetupCurveRules(params ITransformRule<Symbols>[] curveRules)
        {
            return SetupCurveRules((IEnumerable<ITransformRule<Symbols>>)curveRules);
        }

        /// <summary>
        /// A null argument stores null, which makes IsValid false; any other sequence is copied
        /// into a new list.
        /// </summary>
        public DragonCurveScheme SetupCurveRules(IEnumerable<ITransformRule<Symbols>> curveRules)
        {
            if (curveRules == null)
            {
                CurveRules = null;
            }
            else
            {
                CurveRules = curveRules.ToList();
            }

            return this;
        }

        public DragonCurveScheme SetupPlotRules(params ITransformRule<Symbols>[] plotRules)
        {
            return SetupPlotRules((IEnumerable<ITransformRule<Symbols>>)plotRules);
        }

        public DragonCurveScheme SetupPlotRules(IEnumerable<ITransformRule<Symbols>> plotRules)
        {
            if (plotRules == null)
            {
                PlotRules = null;
            }
            else
            {
                PlotRules = plotRules.ToList();
            }

            return this;
        }

        /// <summary>
        /// Holds degrees. SetupStepAngleDegree stores its value as given, while SetupStepAngle
        /// first passes its value through AngleUtility.ToDegree.
        /// </summary>
        public double? StepAngle { get; set; }

        /// <summary>
        /// A null angle is passed through as null, which later makes IsValid false.
        /// </summary>
        public DragonCurveScheme SetupStepAngle(double? angle)
        {
            if (! angle.HasValue)
            {
                return SetupStepAngleDegree(null);
            }
            else
            {
                return SetupStepAngleDegree(AngleUtility.ToDegree(angle.Value));
            }

        }

        public DragonCurveScheme SetupStepAngleDegree(double? angle)
        {
            StepAngle = angle;
            return this;
        }

        /// <summary>
        /// Requires a step angle, at least one initial symbol, and non-null rule lists whose rules
        /// pass CheckRuleDataType for the types DragonCurve builds its transformations with. An
        /// empty rule list passes, because All on an empty list is true.
        /// </summary>
        public bool IsValid
        { 
            get
            {
                return StepAngle.HasValue && 
                       InitialSymbols != null && InitialSymbols.Any() && 
                       CurveRules != null && 
                       CurveRules.All(r => r.CheckRuleDataType<Symbols, LinkedListNode<Symbols>, Symbols>()) && 
                       PlotRules != null && 
                       PlotRules.All(r => r.CheckRuleDataType<Symbols, Symbols, Action<DragonCurve, Turtle>>());
            }
        }
    }
}
