/*
 * Rule whose GenerateOutput turns a key and one input item into a sequence of outputs instead of a
 * single one.
 */
namespace Windy.Transformations
{
    using System.Collections.Generic;

    public interface IVaryTransformRule<in TKey, in TInput, out TOutput>
        : ITransformRule<TKey>
    {
        #region 功能函数。

        IEnumerable<TOutput> GenerateOutput(TKey key, TInput item);

        #endregion
    }
}
