/*
 * Defines a transform rule that selects keys by a predicate and reports itself as a void rule,
 * producing no output item. Each of the three constructors only builds the predicate, and all
 * store it through Initialize.
 */
using System;
using System.Diagnostics.Contracts;

namespace Windy.Transformations
{
    public class BlockTransformRule<TKey>
         : IVoidTransformRule<TKey>
    {
        public BlockTransformRule(Func<TKey, bool> condition)
        {
            Contract.Requires(condition != null, "condition is null.");

            Initialize(condition);
        }

        public BlockTransformRule(TKey key)
        {
            // Matches a key only when the candidate key's Equals returns true for the captured
            // key.
            Initialize(k => k.Equals(key));
        }

        public BlockTransformRule()
        {
            Initialize(k => true);
        }

        protected void Initialize(Func<TKey, bool> condition)
        {
            Contract.Requires(condition != null, "condition is null.");

            Condition = condition;
        }

        protected Func<TKey, bool> Condition { get; private set; }

        public TransformRuleTypes RuleType { get { return TransformRuleTypes.VoidTransformRule; } }

        public bool CheckCondition(TKey key)
        {
            return Condition(key);
        }
    }
}
