/*
 * Provides three concrete sinks. Two of them record void and mono notifications during a
 * transformation and replay them on completion, one in arrival order and one in reverse. The third
 * forwards every notification to its callbacks immediately. The recording sinks differ only in the
 * collection behind the record, begin, abandon and apply hooks: a queue or a stack. All three
 * accept every callback as an optional constructor argument, and a null callback makes the
 * matching notification do nothing.
 */
using System;
using System.Collections.Generic;

namespace Windy.Transformations
{
    public class CachedTransformSink<TInput, TOutput>
        : CachedTransformSinkBase<TInput, TOutput, CachedTransformSink<TInput, TOutput>>
    {
        /// <summary>
        /// The queue is null until the first begin, replaced at each begin, empty after completion
        /// and null after an abort.
        /// </summary>
        public Queue<Action> Actions;

        public CachedTransformSink(
            Action<int, TInput> voidTransformSink = null, Action<int, TInput, TOutput> monoTransformSink = null,
            Action<int, TInput, IEnumerable<TOutput>, Action<Action>> varyTransformSink = null,
            Action transformBeginHandler = null, Action transformCompleteHandler = null, Action transformAbortHandler = null)
        {
            Initialize(voidTransformSink, monoTransformSink, varyTransformSink, transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        protected override void RecordAction(Action action)
        {
            Actions.Enqueue(action);
        }

        protected override void BeginRecordActions()
        {
            Actions = new Queue<Action>();
        }

        protected override void AbandonActions()
        {
            Actions = null;
        }

        protected override void ApplyActions()
        {
            // Dequeuing until the queue is empty runs actions first in, first out: actions
            // recorded for items 0, 1 and 2 run as 0, 1, 2, and the queue is left empty.
            while (Actions.Count > 0) { Actions.Dequeue()(); }
        }
    }

    /// <summary>
    /// Unlike the cached sinks, this sink records nothing: each notification calls its callback at
    /// once, and begin, complete and abort only drive the base class's flag and handlers.
    /// </summary>
    public class GeneralTransformSink<TInput, TOutput>
        : TransformSinkBase<TInput, TOutput, GeneralTransformSink<TInput, TOutput>>, ITransformSink<TInput, TOutput>, IDisposable
    {
        protected Action<int, TInput> VoidTransformSink;
        protected Action<int, TInput, TOutput> MonoTransformSink;
        protected Action<int, TInput, IEnumerable<TOutput>> VaryTransformSink;

        protected GeneralTransformSink() { }

        public GeneralTransformSink(
            Action<int, TInput> voidTransformSink = null, Action<int, TInput, TOutput> monoTransformSink = null,
            Action<int, TInput, IEnumerable<TOutput>> varyTransformSink = null,
            Action transformBeginHandler = null, Action transformCompleteHandler = null, Action transformAbortHandler = null)
        {
            Initialize(voidTransformSink, monoTransformSink, varyTransformSink, transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        protected virtual void Initialize(
            Action<int, TInput> voidTransformSink, Action<int, TInput, TOutput> monoTransformSink,
            Action<int, TInput, IEnumerable<TOutput>> varyTransformSink,
            Action transformBeginHandler, Action transformCompleteHandler, Action transformAbortHandler)
        {
            VoidTransformSink = voidTransformSink;
            MonoTransformSink = monoTransformSink;
            VaryTransformSink = varyTransformSink;

            base.Initialize(transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        public override void OnVoidTransform(int index, TInput inputItem)
        {
            if (VoidTransformSink != null) { VoidTransformSink(index, inputItem); }
        }

        /// <summary>
        /// Returns this directly, typed as the class itself, so setup calls chain the same way as
        /// the base class's.
        /// </summary>
        public GeneralTransformSink<TInput, TOutput> SetupVoidTransformSink(Action<int, TInput> sink)
        {
            VoidTransformSink = sink;

            return this;
        }

        public override void OnMonoTransform(int index, TInput inputItem, TOutput outputItem)
        {
            if (MonoTransformSink != null) { MonoTransformSink(index, inputItem, outputItem); }
        }

        public GeneralTransformSink<TInput, TOutput> SetupMonoTransformSink(Action<int, TInput, TOutput> sink)
        {
            MonoTransformSink = sink;

            return this;
        }

        public override void OnVaryTransform(int index, TInput inputItem, IEnumerable<TOutput> outputItems)
        {
            // This vary callback takes no recording delegate, since nothing is deferred.
            if (VaryTransformSink != null) { VaryTransformSink(index, inputItem, outputItems); }
        }

        public GeneralTransformSink<TInput, TOutput> SetupVaryTransformSink(Action<int, TInput, IEnumerable<TOutput>> sink)
        {
            VaryTransformSink = sink;

            return this;
        }
    }

    public class ReversedCachedTransformSink<TInput, TOutput>
        : CachedTransformSinkBase<TInput, TOutput, ReversedCachedTransformSink<TInput, TOutput>>
    {
        /// <summary>
        /// Holds recorded actions last in, first out, with the same lifecycle as the queue in
        /// CachedTransformSink: replaced at each begin and null after an abort.
        /// </summary>
        protected Stack<Action> Actions;

        public ReversedCachedTransformSink(
            Action<int, TInput> voidTransformSink = null, Action<int, TInput, TOutput> monoTransformSink = null,
            Action<int, TInput, IEnumerable<TOutput>, Action<Action>> varyTransformSink = null,
            Action transformBeginHandler = null, Action transformCompleteHandler = null, Action transformAbortHandler = null)
        {
            Initialize(voidTransformSink, monoTransformSink, varyTransformSink, transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        protected override void RecordAction(Action action)
        {
            // Pushing means the last notification recorded is the first one to run at completion.
            Actions.Push(action);
        }

        protected override void BeginRecordActions()
        {
            Actions = new Stack<Action>();
        }

        protected override void AbandonActions()
        {
            Actions = null;
        }

        protected override void ApplyActions()
        {
            // Popping until the stack is empty reverses arrival order: actions recorded for items
            // 0, 1 and 2 run as 2, 1, 0.
            while (Actions.Count > 0) { Actions.Pop()(); }
        }
    }
}
