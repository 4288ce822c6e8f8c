/*
 * Maps a sequence of inputs to outputs by extracting a key from each input and letting the first
 * rule whose condition matches that key decide the result. A void rule drops the item, a mono rule
 * gives one output, and a vary rule gives a sequence. Rules are copied and type-checked once, at
 * construction. ApplyToItem does the matching for each item, and the two ApplyTo overloads either
 * yield outputs lazily or report each outcome to a sink between begin and completed or aborted
 * notifications.
 */
using System;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Windy.Transformations
{
	public class Transformation<TKey,TInput,TOutput>
	{
		protected Func<TInput, TKey> KeyExtractor;

		public Transformation(Func<TInput, TKey> keyExtractor, params ITransformRule<TKey>[] rules)
		{
			Contract.Requires(keyExtractor != null, "keyExtractor is null.");
			Contract.Requires(rules != null, "rules is null.");

			Initialize(keyExtractor, rules.ToArray());
		}

		public Transformation(Func<TInput, TKey> keyExtractor, IEnumerable<ITransformRule<TKey>> rules)
		{
			Contract.Requires(keyExtractor != null, "keyExtractor is null.");
			Contract.Requires(rules != null, "rules is null.");

			Initialize(keyExtractor, rules.ToArray());
		}

		protected void Initialize(Func<TInput, TKey> keyExtractor, IList<ITransformRule<TKey>> rules)
		{
			Contract.Requires(keyExtractor != null, "keyExtractor is null.");
			Contract.Requires(rules != null, "rules is null.");

			KeyExtractor = keyExtractor;
			// The rules array is wrapped here, not copied again. The constructors pass a fresh
			// array from ToArray, so later changes to the caller's collection do not reach Rules.
			Rules = new ReadOnlyCollection<ITransformRule<TKey>>(rules);

			// Any rule whose type arguments do not fit this transformation raises
			// ArgumentException, so the typed casts in ApplyToItem hold for every stored rule.
			foreach (var rule in rules)
				if (!rule.CheckRuleDataType<TKey,TInput,TOutput>())
					throw new ArgumentException("Invalid Rule was found in rules", "rules");
		}

		public virtual TKey ExtractKey(TInput item)
		{
			return KeyExtractor(item);
		}

		public ReadOnlyCollection<ITransformRule<TKey>> Rules
		{
			get;
			private set;
		}
		
		public TransformRuleTypes ApplyToItem(TInput input, out Object output)
		{
			var key = ExtractKey(input);
			var ret = TransformRuleTypes.VoidTransformRule;
			output = null;
			
			// Rule order decides the result. With rules [key 1 → "a", condition k > 0 → "b"], key
			// 1 gives "a", key 2 gives "b", and key 0 matches no rule and stays void.
			foreach (var rule in Rules) {
				if (rule.CheckCondition(key)) {
					switch (rule.RuleType) {
						case TransformRuleTypes.VoidTransformRule:
							output= null;
							ret = TransformRuleTypes.VoidTransformRule;
							goto break_foreach;
						case TransformRuleTypes.MonoTransformRule:
							output = rule.TransformAsMono<TKey,TInput,TOutput>(key,input);
							ret = TransformRuleTypes.MonoTransformRule;
							goto break_foreach;
						case TransformRuleTypes.VaryTransformRule:
							output = rule.TransformAsVary<TKey,TInput,TOutput>(key,input);
							ret = TransformRuleTypes.VaryTransformRule;
							goto break_foreach;
						default:
							Contract.Assert(false, "Unexpected Enumeration Value");
							goto break_foreach;
					}
				}
			}
			break_foreach:;
			return ret;
		}
		
		public IEnumerable<TOutput> ApplyTo(IEnumerable<TInput> inputs)
		{
			// Because this check sits inside an iterator, it runs only when enumeration starts,
			// not when ApplyTo is called.
			if (inputs == null) throw new ArgumentNullException("inputs", "inputs is null.");

			foreach (var input in inputs) {
				
				dynamic output;
				
				switch (ApplyToItem(input, out output)) {
					case TransformRuleTypes.VoidTransformRule:
						break;
					case TransformRuleTypes.MonoTransformRule:
						yield return output;
						break;
					case TransformRuleTypes.VaryTransformRule:
						foreach (TOutput ret in output)
							yield return ret;
						break;
					default:
						Contract.Assert(false, "Unexpected Enumeration Value");
						break;
				}
			}
		}
		
		public void ApplyTo(IEnumerable<TInput> inputs, ITransformSink<TInput,TOutput> sink)
		{
			Contract.Requires(inputs != null, "inputs is null.");
			Contract.Requires(sink != null, "sink is null.");
			sink.OnTransformBegun();
			try {
				// AsIndexedEnumerable pairs each input with an index, which the sink receives
				// together with the original item.
				foreach (var input in inputs.AsIndexedEnumerable()) {
					
					dynamic output;
					
					switch (ApplyToItem(input.Item, out output)) {
						case TransformRuleTypes.VoidTransformRule:
							sink.OnVoidTransform(input.Index,input.Item);
							break;
						case TransformRuleTypes.MonoTransformRule:
							sink.OnMonoTransform(input.Index,input.Item,output);
							break;
						case TransformRuleTypes.VaryTransformRule:
							sink.OnVaryTransform(input.Index,input.Item,output);
							break;
						default:
							Contract.Assert(false, "Unexpected Enumeration Value");
							break;
					}
				}
			}
			catch(Exception){
				// An exception from the key extractor, a rule or a sink callback inside the loop
				// is reported as an abort and then rethrown unchanged.
				sink.OnTransformAborted();
				throw;
			}
			// This call is outside the try block, so an exception thrown by OnTransformCompleted
			// itself does not trigger OnTransformAborted.
			sink.OnTransformCompleted();
		}
	}
}
