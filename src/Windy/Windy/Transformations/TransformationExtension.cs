/*
 * Applies a transformation with matching input and output item types directly to a list by turning
 * each sink callback into a list edit: a void result removes the item at its index, a mono result
 * overwrites it, and a vary result inserts the outputs and removes the original.
 */
namespace Windy.Transformations
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;

    public static class TransformationExtension
    {
        #region 功能函数。

        public static void ApplyToList<TKey, TItem>(this Transformation<TKey, TItem, TItem> transformation, IList<TItem> list)
        {
            Contract.Requires(transformation != null, "transformation is null.");
            Contract.Requires(list != null, "list is null.");
            // The sink is disposed when ApplyTo returns or throws.
            using (ReversedCachedTransformSink<TItem, TItem> transform = new ReversedCachedTransformSink<TItem, TItem>())
            {
                transform
                    .SetupVoidTransformSink((index, item) => list.RemoveAt(index))
                    .SetupMonoTransformSink((index, item, output) => list[index] = output)
                    .SetupVaryTransformSink((index, item, output, addAction) =>
                        {
                            // Each output is queued as an insert at the original index, then a
                            // removal at that index is queued; the list changes only when the sink
                            // invokes these actions.
                            foreach (IndexedItem<TItem> newItem in output.AsIndexedEnumerable(index))
                            {
                                addAction(() => list.Insert(index, newItem.Item));
                            }
                            addAction(() => list.RemoveAt(index));
                        });
                transformation.ApplyTo(list, transform);
            }
        }

        #endregion
    }
}
