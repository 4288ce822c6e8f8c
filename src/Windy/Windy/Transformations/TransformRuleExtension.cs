/*
 * Extension methods that call a general rule as its typed mono or vary form, chosen by RuleType.
 * They also check in advance that a rule's generic arguments match those of a transformation.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics.Contracts;

namespace Windy.Transformations
{
	public static class TransformRuleExtension
	{
		public static TOutput TransformAsMono<TKey,TInput,TOutput>(this ITransformRule<TKey> rule, TKey key, TInput input)
		{
			if (rule == null) throw new ArgumentNullException("rule", "rule is null.");
			Contract.Assume(rule is IMonoTransformRule<TKey,TInput,TOutput>, "rule must be IMonoTransformRule<TKey,TInput,TOutput>");
			
			// The as cast yields null for a rule of another type. Transformation rejects such
			// rules with CheckRuleDataType at construction, so for rules stored there this cast
			// succeeds.
			var monorule = rule as IMonoTransformRule<TKey,TInput,TOutput>;
			return monorule.GenerateOutput(key, input);
		}
		
		public static IEnumerable<TOutput> TransformAsVary<TKey,TInput,TOutput>(this ITransformRule<TKey> rule, TKey key, TInput input)
		{
			if (rule == null) throw new ArgumentNullException("rule", "rule is null.");
			Contract.Assume(rule is IVaryTransformRule<TKey,TInput,TOutput>, "rule must be IVaryTransformRule<TKey,TInput,TOutput>");
			
			var multirule = rule as IVaryTransformRule<TKey,TInput,TOutput>;
			return multirule.GenerateOutput(key, input);
		}
		
		public static bool CheckRuleDataType<TKey,TInput,TOutput>(this ITransformRule<TKey> rule)
		{
			if (rule == null) throw new ArgumentNullException("rule", "rule is null.");		
			
			switch (rule.RuleType) {
				// Void rules produce no output, so their data types are never checked.
				case TransformRuleTypes.VoidTransformRule: 
					return true;
				case TransformRuleTypes.MonoTransformRule:
					// Mono and vary rules must implement their interface with exactly these type
					// arguments.
					return rule is IMonoTransformRule<TKey,TInput,TOutput>;
				case TransformRuleTypes.VaryTransformRule:
					return rule is IVaryTransformRule<TKey,TInput,TOutput>;
				default:
					throw new Exception("Unexpected RuleType");
			}
		}
	}
}
