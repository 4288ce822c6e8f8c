/*
 * Defines a transform rule that takes keys accepted by a condition and maps each key and input
 * item to a sequence of output items, reporting itself as a vary rule. Every constructor reduces
 * its arguments to one condition and one two-argument rule function and stores both through
 * Initialize. As a result, CheckCondition and GenerateOutput behave the same whichever overload
 * built the rule. The condition overloads take any predicate, while the key overloads accept only
 * keys equal to the given key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Windy.Transformations
{
    public class ExpandTransformRule<TKey, TInput, TOutput>
        : IVaryTransformRule<TKey, TInput, TOutput>
    {
        public ExpandTransformRule(Func<TKey, bool> condition, Func<TKey, TInput, IEnumerable<TOutput>> rule)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(rule != null, "rule is null.");

            Initialize(condition, rule);
        }

        public ExpandTransformRule(Func<TKey, bool> condition, Func<TInput, IEnumerable<TOutput>> rule)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(rule != null, "rule is null.");

            // Adapts a rule that ignores the key by discarding the key in a wrapper lambda.
            Initialize(condition, (k, i) => rule(i));
        }

        public ExpandTransformRule(Func<TKey, bool> condition, Func<IEnumerable<TOutput>> rule)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(rule != null, "rule is null.");

            Initialize(condition, (k, i) => rule());
        }

        public ExpandTransformRule(Func<TKey, bool> condition, IEnumerable<TOutput>  items)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(items != null, "items is null.");

            // The same sequence object is returned for every matching call, so later changes to it
            // show up in later outputs.
            Initialize(condition, (k, i) => items);
        }

        public ExpandTransformRule(Func<TKey, bool> condition, params TOutput[] items)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(items != null, "items is null.");

            // With params, a call such as new ExpandTransformRule<K, I, O>(cond, a, b) stores the
            // array {a, b} and returns that same array for every key and item.
            Initialize(condition, (k, i) => items);
        }

        public ExpandTransformRule(TKey key, Func<TKey, TInput, IEnumerable<TOutput>> rule)
        {
            Contract.Requires(rule != null, "rule is null.");

            // Equality is tested with the candidate key's Equals against the captured key.
            Initialize(k => k.Equals(key), rule);
        }

        public ExpandTransformRule(TKey key, Func<TInput, IEnumerable<TOutput>> rule)
        {
            Contract.Requires(rule != null, "rule is null.");

            Initialize(k => k.Equals(key), (k, i) => rule(i));
        }

        public ExpandTransformRule(TKey key, Func<IEnumerable<TOutput>> rule)
        {
            Contract.Requires(rule != null, "rule is null.");

            Initialize(k => k.Equals(key), (k, i) => rule());
        }

        public ExpandTransformRule(TKey key, IEnumerable<TOutput> items)
        {
            Contract.Requires(items != null, "items is null.");

            Initialize(k => k.Equals(key), (k, i) => items);
        }

        public ExpandTransformRule(TKey key, params TOutput[] items)
        {
            Contract.Requires(items != null, "items is null.");

            Initialize(k => k.Equals(key), (k, i) => items);
        }

        protected void Initialize(Func<TKey, bool> condition, Func<TKey, TInput, IEnumerable<TOutput>> rule)
        {
            Contract.Requires(condition != null, "condition is null.");
            Contract.Requires(rule != null, "rule is null.");

            Condition = condition;
            Rule = rule;
        }

        protected Func<TKey, bool> Condition { get; private set; }
        protected Func<TKey, TInput, IEnumerable<TOutput>> Rule { get; private set; }

        public TransformRuleTypes RuleType { get { return TransformRuleTypes.VaryTransformRule; } }

        public bool CheckCondition(TKey key)
        {
            return Condition(key);
        }

        /// <summary>
        /// Whatever sequence Rule returns is passed through as is, so a lazily evaluated sequence
        /// runs only when the caller enumerates it.
        /// </summary>
        public IEnumerable<TOutput> GenerateOutput(TKey key, TInput item)
        {
            return Rule(key, item);
        }
    }
}
