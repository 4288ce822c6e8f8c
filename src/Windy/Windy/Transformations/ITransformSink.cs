/*
 * Receives a transformation's results through one per-item callback that carries the item's index
 * and no output, one output or a sequence of outputs, plus begin, completed and aborted
 * notifications and a flag for the transformation in progress.
 */
namespace Windy.Transformations
{
    using System.Collections.Generic;

    public interface ITransformSink<in TInput, in TOutput>
    {
        #region 功能函数。

        void OnVoidTransform(int index, TInput inputItem);

        void OnMonoTransform(int index, TInput inputItem, TOutput outputItem);

        void OnVaryTransform(int index, TInput inputItem, IEnumerable<TOutput> outputItems);

        void OnTransformBegun();

        void OnTransformCompleted();

        void OnTransformAborted();

        #endregion

        #region 属性。

        bool IsInTransformation { get; }

        #endregion
    }
}
