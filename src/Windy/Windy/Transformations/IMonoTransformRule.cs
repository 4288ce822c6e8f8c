/*
 * Rule whose GenerateOutput turns a key and one input item into exactly one output.
 */
namespace Windy.Transformations
{
    public interface IMonoTransformRule<in TKey, in TInput, out TOutput>
        : ITransformRule<TKey>
    {
        #region 功能函数。

        TOutput GenerateOutput(TKey key, TInput item);

        #endregion
    }
}
