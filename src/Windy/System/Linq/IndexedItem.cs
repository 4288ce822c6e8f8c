/*
 * Immutable pair of an integer index and an item, with both fields readonly and set only in the
 * constructor.
 */
namespace System.Linq
{
    public struct IndexedItem<T>
    {
        #region 构造函数。

        public IndexedItem(int index, T item)
        {
            this.Index = index;
            this.Item = item;
        }

        #endregion

        #region 属性。

        public readonly int Index;

        public readonly T Item;

        #endregion
    }
}
