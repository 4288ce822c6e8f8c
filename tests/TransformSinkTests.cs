/*
 * Exercises the transform sinks through one begin/record/end run each: a repeated begin is
 * rejected, disposing mid-run completes it, the reversed cached sink replays its records
 * backwards, and the general sink hands outputs over immediately.
 */
using System;
using System.Collections.Generic;
using Windy.Transformations;
using Xunit;

namespace Windy.Tests
{
    public class TransformSinkTests
    {
        [Fact]
        public void SecondBeginDuringARunThrows()
        {
            var sink = new CachedTransformSink<int, int>();
            sink.OnTransformBegun();

            // Begun with no completion or abort in between, the sink must refuse a second begin.
            Assert.Throws<InvalidOperationException>(() => sink.OnTransformBegun());
        }

        [Fact]
        public void DisposeDuringARunCompletesIt()
        {
            var delivered = new List<int>();
            var sink = new CachedTransformSink<int, int>(monoTransformSink: (index, input, output) => delivered.Add(output));
            sink.OnTransformBegun();
            sink.OnMonoTransform(0, 1, 10);

            // The cached sink holds recorded outputs until the run ends, so nothing has been
            // delivered yet.
            Assert.Empty(delivered);
            sink.Dispose();

            Assert.Equal(new[] { 10 }, delivered);
            Assert.False(sink.IsInTransformation);
        }

        [Fact]
        public void ReversedCachedSinkReplaysLastFirst()
        {
            var delivered = new List<int>();
            var sink = new ReversedCachedTransformSink<int, int>(
                voidTransformSink: (index, input) => delivered.Add(-input),
                monoTransformSink: (index, input, output) => delivered.Add(output));
            sink.OnTransformBegun();
            sink.OnMonoTransform(0, 1, 10);
            sink.OnVoidTransform(1, 2);
            sink.OnMonoTransform(2, 3, 30);
            sink.OnTransformCompleted();

            // Void records show up as negated inputs, so replaying from the last record gives 30,
            // then -2, then 10.
            Assert.Equal(new[] { 30, -2, 10 }, delivered);
        }

        [Fact]
        public void GeneralSinkDeliversAtOnce()
        {
            var delivered = new List<int>();
            var sink = new GeneralTransformSink<int, int>(
                varyTransformSink: (index, input, outputs) => delivered.AddRange(outputs));
            sink.OnTransformBegun();
            sink.OnVaryTransform(0, 1, new[] { 10, 11 });

            Assert.Equal(new[] { 10, 11 }, delivered);
            sink.OnTransformAborted();
            // Aborting the run leaves outputs that were already delivered in place.
            Assert.Equal(new[] { 10, 11 }, delivered);
        }
    }
}
