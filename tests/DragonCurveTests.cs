/*
 * Exercises the dragon curve helpers: angle conversion and normalization, writing symbols as text,
 * classifying symbols as constant or variable, and the fluent DragonCurveScheme setup, whose
 * IsValid needs every part to be set.
 */
using System;
using System.Collections.Generic;
using Windy.DragonCurve;
using Windy.Transformations;
using Windy.TurtleDrawing;
using Xunit;

namespace Windy.Tests
{
    public class DragonCurveTests
    {
        [Fact]
        public void AngleUtilityConvertsAndNormalizesIntoTheHalfOpenRange()
        {
            Assert.Equal(90.0, (Math.PI / 2).ToDegree(), 10);
            Assert.Equal(Math.PI, 180.0.ToRadian(), 10);

            // Normalization maps into [-180, 180): 180 itself wraps to -180, 540 is 180 plus a
            // full turn so it also gives -180, and -190 gains 360 to become 170.
            Assert.Equal(-180.0, 180.0.NormalizeAngleDegree());
            Assert.Equal(-180.0, (-180.0).NormalizeAngleDegree());
            Assert.Equal(-180.0, 540.0.NormalizeAngleDegree());
            Assert.Equal(170.0, (-190.0).NormalizeAngleDegree());
            // The radian version uses the same half-open range, so PI becomes -PI, and -3PI/2 plus
            // 2PI gives PI/2.
            Assert.Equal(-Math.PI, Math.PI.NormalizeAngleRadian());
            Assert.Equal(Math.PI / 2, (-3 * Math.PI / 2).NormalizeAngleRadian(), 10);
        }

        [Fact]
        public void ToSymbolStringWritesSymbolsAndRefusesUnknownValues()
        {
            Assert.Equal("+", Symbols.Plus.ToSymbolString());
            // A sequence is written as its symbols in order followed by one line break, which a
            // single symbol does not get.
            Assert.Equal("F-XY" + Environment.NewLine, new[] { Symbols.F, Symbols.Minus, Symbols.X, Symbols.Y }.ToSymbolString());

            // A value outside the named symbols throws, whether it stands alone or sits inside a
            // sequence.
            Assert.Throws<Exception>(() => ((Symbols)3).ToSymbolString());
            Assert.Throws<Exception>(() => new[] { Symbols.F, (Symbols)3 }.ToSymbolString());
        }

        [Fact]
        public void GetSymbolTypeReadsTheTopBit()
        {
            Assert.Equal(SymbolTypes.ContantSymbol, Symbols.Minus.GetSymbolType());
            Assert.Equal(SymbolTypes.VariableSymbol, Symbols.Y.GetSymbolType());
            Assert.True(Symbols.X.IsVariableSymbol());
            Assert.True(Symbols.F.IsContantSymbol());
        }

        [Fact]
        public void SetupStepAngleConvertsRadiansToDegrees()
        {
            // SetupStepAngle takes radians and stores degrees, so PI/3 is kept as 60.
            var scheme = new DragonCurveScheme().SetupStepAngle(Math.PI / 3);

            Assert.Equal(60.0, scheme.StepAngle.Value, 10);
            // Passing null clears the step angle rather than throwing.
            Assert.Null(scheme.SetupStepAngle(null).StepAngle);
        }

        [Fact]
        public void IsValidIsFalseForEachMissingPart()
        {
            // Each call builds a fresh valid scheme, so every assertion below removes or breaks
            // exactly one part.
            Func<DragonCurveScheme> complete = () => new DragonCurveScheme()
                .SetupInitialSymbols(Symbols.F)
                .SetupCurveRules(new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.F, Symbols.F))
                .SetupPlotRules()
                .SetupStepAngleDegree(90);

            Assert.True(complete().IsValid);
            Assert.False(complete().SetupStepAngleDegree(null).IsValid);
            Assert.False(complete().SetupInitialSymbols().IsValid);
            Assert.False(complete().SetupCurveRules((IEnumerable<ITransformRule<Symbols>>)null).IsValid);
            // Curve rules must take LinkedListNode<Symbols> inputs, so a rule typed over plain
            // Symbols makes the scheme invalid; SetupPlotRules with no rules still counts as set.
            Assert.False(complete().SetupCurveRules(new ReplaceTransformRule<Symbols, Symbols, Symbols>(Symbols.F, Symbols.F)).IsValid);
            Assert.False(complete().SetupPlotRules((IEnumerable<ITransformRule<Symbols>>)null).IsValid);
        }
    }
}
