/*
 * Tests the generic transformation engine. A key selector gives each item a key, and the first
 * rule whose condition matches decides whether the item is dropped, replaced, expanded or passed
 * through. Items that no rule matches are left out. Results either stream from ApplyTo, rewrite a
 * list in place, or go to a CachedTransformSink that queues edits and replays them only when the
 * whole pass succeeds. The constructor checks each rule's types against the transformation's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windy.DragonCurve;
using Windy.Transformations;
using Xunit;

namespace Windy.Tests
{
    public class TransformationTests
    {
        [Fact]
        public void ApplyToLetsTheFirstMatchingRuleDecideEachItem()
        {
            // Item 1 is blocked, 2 and 3 hit the predicate rule first so the rule for 3 never
            // runs, 4 expands to two outputs, and 5 matches nothing and disappears.
            var transformation = new Transformation<int, int, string>(i => i,
                new BlockTransformRule<int>(1),
                new ReplaceTransformRule<int, int, string>(i => i < 4, i => "r" + i),
                new ReplaceTransformRule<int, int, string>(3, "never"),
                new ExpandTransformRule<int, int, string>(4, "a", "b"));

            Assert.Equal(new[] { "r2", "r3", "a", "b" }, transformation.ApplyTo(new[] { 1, 2, 3, 4, 5 }).ToArray());

            // A transfer rule yields the original item, not its key, so "xy" survives whole, while
            // "zz" has no rule.
            var transfer = new Transformation<char, string, string>(s => s[0], new TransferTransformRule<char, string>('x'));
            Assert.Equal(new[] { "xy" }, transfer.ApplyTo(new[] { "xy", "zz" }).ToArray());
        }

        [Fact]
        public void ApplyToWithCachedSinkGrowsHeighwayDragonByOneStep()
        {
            var symbols = new LinkedList<Symbols>(new[] { Symbols.F, Symbols.X });
            // Heighway dragon rules: F, + and - map to themselves, X becomes X+YF+ and Y becomes
            // -FX-Y.
            var curveRules = new Transformation<Symbols, LinkedListNode<Symbols>, Symbols>(node => node.Value,
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.F, Symbols.F),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Plus, Symbols.Plus),
                new ReplaceTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Minus, Symbols.Minus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.X, Symbols.X, Symbols.Plus, Symbols.Y, Symbols.F, Symbols.Plus),
                new ExpandTransformRule<Symbols, LinkedListNode<Symbols>, Symbols>(Symbols.Y, Symbols.Minus, Symbols.F, Symbols.X, Symbols.Minus, Symbols.Y));

            using (var sink = new CachedTransformSink<LinkedListNode<Symbols>, Symbols>())
            {
                sink.SetupVoidTransformSink((index, input) => symbols.Remove(input))
                    .SetupMonoTransformSink((index, input, output) =>
                    {
                        // Identity replacements are skipped, so an unchanged node keeps its place
                        // and no edit is made.
                        if (input.Value != output)
                        {
                            symbols.AddAfter(input, output);
                            symbols.Remove(input);
                        }
                    })
                    .SetupVaryTransformSink((index, input, output, addAction) =>
                    {
                        // Edits are handed to addAction instead of running at once, so the list
                        // being walked does not change under the engine; inserting each output
                        // before the input and then removing the input splices X+YF+ where X
                        // stood.
                        foreach (var symbol in output)
                        {
                            // The copy gives each queued lambda its own variable holding the
                            // current symbol.
                            var foCopy = symbol;
                            addAction(() => symbols.AddBefore(input, foCopy));
                        }
                        addAction(() => symbols.Remove(input));
                    });

                // Only the two starting nodes are passed: F maps to itself and X expands, giving
                // FX+YF+ once the queued edits have run by the end of the using block.
                curveRules.ApplyTo(new List<LinkedListNode<Symbols>> { symbols.First, symbols.Last }, sink);
            }

            Assert.Equal("FX+YF+" + Environment.NewLine, symbols.ToSymbolString());
        }

        [Fact]
        public void ApplyToWithSinkAbortsOnAThrowingRuleAndReplaysNothing()
        {
            var list = new List<int> { 1, 2 };
            var aborted = false;
            var completed = false;
            var transformation = new Transformation<int, int, int>(i => i,
                new ReplaceTransformRule<int, int, int>(1, 10),
                new ReplaceTransformRule<int, int, int>(2, (Func<int>)(() => { throw new InvalidOperationException(); })));
            var sink = new CachedTransformSink<int, int>(
                monoTransformSink: (index, input, output) => list[index] = output,
                transformCompleteHandler: () => completed = true,
                transformAbortHandler: () => aborted = true);

            // The exception propagates, the abort handler runs instead of the completion handler,
            // the sink leaves its transformation state, and the cached edit for item 1 is never
            // replayed, so the list stays 1, 2.
            Assert.Throws<InvalidOperationException>(() => transformation.ApplyTo(list, sink));
            Assert.True(aborted);
            Assert.False(completed);
            Assert.False(sink.IsInTransformation);
            Assert.Equal(new[] { 1, 2 }, list);
        }

        [Fact]
        public void ApplyToListRewritesTheListInPlace()
        {
            var list = new List<int> { 1, 2, 3, 4, 5 };
            var transformation = new Transformation<int, int, int>(i => i,
                new BlockTransformRule<int>(1),
                new ExpandTransformRule<int, int, int>(2, 20, 21, 22),
                new ReplaceTransformRule<int, int, int>(3, 30),
                new TransferTransformRule<int, int>(5));

            // In place, 1 is blocked, 2 becomes 20, 21, 22, 3 becomes 30, 4 has no rule and is
            // removed, and 5 is transferred unchanged.
            transformation.ApplyToList(list);

            Assert.Equal(new[] { 20, 21, 22, 30, 5 }, list);
        }

        [Fact]
        public void ConstructorRefusesRulesOfOtherTypesButAcceptsAnyVoidRule()
        {
            // Rules are checked when the transformation is built, so a string input or output type
            // against int is refused.
            Assert.Throws<ArgumentException>(() => new Transformation<int, int, int>(i => i,
                new ReplaceTransformRule<int, string, int>(1, 1)));
            Assert.Throws<ArgumentException>(() => new Transformation<int, int, int>(i => i,
                new ExpandTransformRule<int, int, string>(1, "a")));
            // A rule that implements the vary interface while reporting the mono rule type is
            // refused as well.
            Assert.Throws<ArgumentException>(() => new Transformation<int, int, int>(i => i, new VaryRuleTypedAsMono()));

            // A block rule has no output type, so any transformation accepts it; here no item of
            // 1, 2 comes out.
            var transformation = new Transformation<int, int, int>(i => i, new BlockTransformRule<int>());

            Assert.Empty(transformation.ApplyTo(new[] { 1, 2 }));
        }

        [Fact]
        public void MendedPreconditionsThrowArgumentNullException()
        {
            ITransformRule<int> rule = null;
            var transformation = new Transformation<int, int, int>(i => i);

            // The null check names the rule parameter.
            Assert.Equal("rule", Assert.Throws<ArgumentNullException>(() => rule.CheckRuleDataType<int, int, int>()).ParamName);
            Assert.Throws<ArgumentNullException>(() => rule.TransformAsMono<int, int, int>(1, 1));
            Assert.Throws<ArgumentNullException>(() => rule.TransformAsVary<int, int, int>(1, 1));
            // ToList forces enumeration, so the null check is reached even if ApplyTo defers its
            // work.
            Assert.Throws<ArgumentNullException>(() => transformation.ApplyTo(null).ToList());
        }

        [Fact]
        public void AsIndexedEnumerableNumbersFromStartByStep()
        {
            // Indexes start at 5 and grow by 2, giving 5, 7, 9.
            var items = new[] { "a", "b", "c" }.AsIndexedEnumerable(5, 2).ToArray();

            Assert.Equal(new[] { 5, 7, 9 }, items.Select(i => i.Index));
            Assert.Equal(new[] { "a", "b", "c" }, items.Select(i => i.Item));
        }

        /// <summary>
        /// Implements the vary interface but claims the mono rule type, so the constructor has a
        /// mismatch to detect.
        /// </summary>
        private class VaryRuleTypedAsMono : IVaryTransformRule<int, int, int>
        {
            public bool CheckCondition(int key) { return true; }

            public TransformRuleTypes RuleType { get { return TransformRuleTypes.MonoTransformRule; } }

            public IEnumerable<int> GenerateOutput(int key, int item) { return new[] { item }; }
        }
    }
}
