/*
 * Turns transform notifications into deferred actions, so a derived sink can hold them during a
 * transformation and then run or drop them when it ends. Void and mono notifications are wrapped
 * in closures and handed to RecordAction. Vary notifications call their sink at once and pass it
 * RecordAction, so that sink decides what to defer. OnTransformBegun starts a fresh recording,
 * OnTransformAborted discards it and OnTransformCompleted runs it, each combined with the base
 * class's begin, abort and complete handling.
 */
using System;
using System.Collections.Generic;

namespace Windy.Transformations
{
    public abstract class CachedTransformSinkBase<TInput, TOutput, TClass>
         : TransformSinkBase<TInput, TOutput, TClass> where TClass : CachedTransformSinkBase<TInput, TOutput, TClass>
    {
        protected Action<int, TInput> VoidTransformSink;
        protected Action<int, TInput, TOutput> MonoTransformSink;
        protected Action<int, TInput, IEnumerable<TOutput>, Action<Action>> VaryTransformSink;

        protected abstract void RecordAction(Action action);
        protected abstract void BeginRecordActions();
        protected abstract void AbandonActions();
        protected abstract void ApplyActions();

        protected CachedTransformSinkBase() { }

        protected virtual void Initialize(
            Action<int, TInput> voidTransformSink, Action<int, TInput, TOutput> monoTransformSink,
            Action<int, TInput, IEnumerable<TOutput>, Action<Action>> varyTransformSink,
            Action transformBeginHandler, Action transformCompleteHandler, Action transformAbortHandler)
        {
            VoidTransformSink = voidTransformSink;
            MonoTransformSink = monoTransformSink;
            VaryTransformSink = varyTransformSink;

            base.Initialize(transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        public override void OnVoidTransform(int index, TInput inputItem)
        {
            // The index and item are captured now, but the sink runs only when ApplyActions
            // replays the recorded action.
            if (VoidTransformSink != null) { RecordAction(() => VoidTransformSink(index, inputItem)); }
        }

        public TClass SetupVoidTransformSink(Action<int, TInput> sink)
        {
            VoidTransformSink = sink;

            return this as TClass;
        }

        public override void OnMonoTransform(int index, TInput inputItem, TOutput outputItem)
        {
            if (MonoTransformSink != null) { RecordAction(() => MonoTransformSink(index, inputItem, outputItem)); }
        }

        public TClass SetupMonoTransformSink(Action<int, TInput, TOutput> sink)
        {
            MonoTransformSink = sink;

            return this as TClass;
        }

        public override void OnVaryTransform(int index, TInput inputItem, IEnumerable<TOutput> outputItems)
        {
            if (VaryTransformSink != null)
            {
                // Runs immediately instead of being recorded. The sink gets RecordAction as its
                // last argument and must call it with any work it wants deferred until completion.
                VaryTransformSink(index, inputItem, outputItems, RecordAction);
            }
        }

        public TClass SetupVaryTransformSink(Action<int, TInput, IEnumerable<TOutput>, Action<Action>> sink)
        {
            VaryTransformSink = sink;

            return this as TClass;
        }

        public override void OnTransformBegun()
        {
            // The base call comes first, so a begin during a running transformation throws before
            // the current recording is replaced.
            base.OnTransformBegun();

            BeginRecordActions();
        }

        public override void OnTransformAborted()
        {
            AbandonActions();

            base.OnTransformAborted();
        }

        public override void OnTransformCompleted()
        {
            // Recorded actions run before the base completion, so they execute while
            // IsInTransformation is still true and before the complete handler.
            ApplyActions();

            base.OnTransformCompleted();
        }
    }
} 
