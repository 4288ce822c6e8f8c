/*
 * Lazily pairs each element of a sequence with a running integer index.
 */
namespace System.Linq
{
    using Collections.Generic;

    public static class IndexedEnumerableExtension
    {
        #region 功能函数。

        public static IEnumerable<IndexedItem<T>> AsIndexedEnumerable<T>(this IEnumerable<T> items, int startIndex = 0, int indexStep = 1)
        {
            int index = startIndex;
            foreach (T item in items)
            {
                yield return new IndexedItem<T>(index, item);
                // The n-th element, counting from zero, gets startIndex + n * indexStep, so start
                // 3 and step 2 give 3, 5, 7.
                index += indexStep;
            }
        }

        #endregion
    }
}
