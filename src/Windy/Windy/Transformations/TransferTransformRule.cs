/*
 * Defines a mono transform rule whose output is its input item unchanged. It selects keys either
 * by a predicate or by equality with one key.
 */
using System;
using System.Diagnostics.Contracts;

namespace Windy.Transformations
{
    public class TransferTransformRule<TKey, TItem>
        : IMonoTransformRule<TKey, TItem, TItem>
    {
        public TransferTransformRule(Func<TKey, bool> condition)
        {
            Contract.Requires(condition != null, "condition is null.");

            Initialize(condition);
        }

        public TransferTransformRule(TKey key)
        {
            Initialize(k => k.Equals(key));
        }

        protected void Initialize(Func<TKey, bool> condition)
        {
            Contract.Requires(condition != null, "condition is null.");

            Condition = condition;
        }

        protected Func<TKey, bool> Condition { get; private set; }

        public TransformRuleTypes RuleType { get { return TransformRuleTypes.MonoTransformRule; } }

        public bool CheckCondition(TKey key)
        {
            return Condition(key);
        }

        /// <summary>
        /// The key is ignored here, because selection happens only in CheckCondition, and the item
        /// passed in is the one returned.
        /// </summary>
        public TItem GenerateOutput(TKey key, TItem item)
        {
            return item;
        }
    }
}
