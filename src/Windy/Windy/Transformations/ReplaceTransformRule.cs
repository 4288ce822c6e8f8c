/*
 * Builds a replace rule that maps each matched item to exactly one output. Every constructor
 * reduces its arguments to one key predicate and one three-argument function, so CheckCondition
 * and GenerateOutput each have a single call path. Callers test CheckCondition first and call
 * GenerateOutput only on a match, because GenerateOutput does not check the condition again.
 */
using System;
using System.Diagnostics.Contracts;

namespace Windy.Transformations
{
	public class ReplaceTransformRule<TKey,TInput,TOutput> : IMonoTransformRule<TKey,TInput,TOutput>
	{
		public ReplaceTransformRule(Func<TKey, bool> condition, Func<TKey,TInput,TOutput> rule)
		{
			Contract.Requires(condition != null, "condition is null.");
			Contract.Requires(rule != null, "rule is null.");

			Initialize(condition, rule);
		}
		
		public ReplaceTransformRule(Func<TKey, bool> condition, Func<TInput,TOutput> rule)
		{
			Contract.Requires(condition != null, "condition is null.");
			Contract.Requires(rule != null, "rule is null.");

			// The narrower rule shapes are wrapped in lambdas that ignore the key, the input or
			// both, so every overload can share Initialize.
			Initialize(condition, (TKey k, TInput i) => rule(i));
		}
		
		public ReplaceTransformRule(Func<TKey, bool> condition, Func<TOutput> rule)
		{
			Contract.Requires(condition != null, "condition is null.");
			Contract.Requires(rule != null, "rule is null.");

			Initialize(condition, (TKey k, TInput i) => rule());
		}

		public ReplaceTransformRule(Func<TKey, bool> condition, TOutput item)
		{
			Contract.Requires(condition != null, "condition is null.");

			// The captured item is returned on every match, so a reference-type item is the same
			// object each time.
			Initialize(condition, (TKey k, TInput i) => item);
		}

		public ReplaceTransformRule(TKey key, Func<TKey,TInput,TOutput> rule)
		{
			Contract.Requires(rule != null, "rule is null.");
			
			// The incoming key is the receiver of Equals, so a null key passed to CheckCondition
			// throws NullReferenceException instead of returning false.
			Initialize(k => k.Equals(key), rule);
		}
		
		public ReplaceTransformRule(TKey key, Func<TInput,TOutput> rule)
		{
			Contract.Requires(rule != null, "rule is null.");
			
			Initialize(k => k.Equals(key), (TKey k, TInput i) => rule(i));
		}
		
		public ReplaceTransformRule(TKey key, Func<TOutput> rule)
		{
			Contract.Requires(rule != null, "rule is null.");
			
			Initialize(k => k.Equals(key), (TKey k, TInput i) => rule());
		}
		
		public ReplaceTransformRule(TKey key, TOutput item)
		{
			Initialize(k => k.Equals(key), (TKey k, TInput i) => item);
		}
		
		/// <summary>
		/// This is protected so derived rules can supply their own predicate and function. It is
		/// the only place where Condition and Rule are assigned.
		/// </summary>
		protected void Initialize(Func<TKey, bool> condition, Func<TKey,TInput,TOutput> rule)
		{
			Contract.Requires(condition != null, "condition is null.");
			Contract.Requires(rule != null, "rule is null.");

			Condition = condition;
			Rule = rule;
		}
		
		protected Func<TKey, bool> Condition
		{
			get;
			private set;
		}
		
		protected Func<TKey,TInput,TOutput> Rule
		{
			get;
			private set;
		}

		public TransformRuleTypes RuleType
		{
			get { return TransformRuleTypes.MonoTransformRule; }
		}
		
		public bool CheckCondition(TKey key)
		{
			return Condition(key);
		}
		
		public TOutput GenerateOutput(TKey key, TInput item)
		{
			return Rule(key, item);
		}
	}

	/// <summary>
	/// Replace rule whose input is the key itself.
	/// </summary>
	public class ReplaceTransformRule<TKey,TOutput> : ReplaceTransformRule<TKey,TKey,TOutput>
	{
		public ReplaceTransformRule(Func<TKey, bool> condition, TOutput item)
			: base(condition, item)
		{
		}

		public ReplaceTransformRule(TKey key, TOutput item)
			: base(key, item)
		{
		}
	}
}
