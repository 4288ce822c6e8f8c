/*
 * Tracks whether a transformation is in progress and runs optional begin, complete and abort
 * callbacks around it. The three per-item notifications are left to derived sinks.
 * OnTransformBegun sets the in-progress flag and completion or abort clears it, so a
 * transformation must be begun before it can end. Setup methods replace a callback and return the
 * instance typed as TClass, so calls can be chained.
 */
using System;
using System.Collections.Generic;

namespace Windy.Transformations
{
    public abstract class TransformSinkBase<TInput, TOutput, TClass>
        : ITransformSink<TInput, TOutput>, IDisposable where TClass : TransformSinkBase<TInput, TOutput, TClass>
    {
        protected Action TransformBeginHandler = null;
        protected Action TransformCompleteHandler = null;
        protected Action TransformAbortHandler = null;

        public abstract void OnVoidTransform(int index, TInput inputItem);
        public abstract void OnMonoTransform(int index, TInput inputItem, TOutput outputItem);
        public abstract void OnVaryTransform(int index, TInput inputItem, IEnumerable<TOutput> outputItems);

        protected TransformSinkBase() { }

        public TransformSinkBase(
            Action transformBeginHandler = null, 
            Action transformCompleteHandler = null, Action transformAbortHandler = null)
        {
            Initialize(transformBeginHandler, transformCompleteHandler, transformAbortHandler);
        }

        protected virtual void Initialize(
            Action transformBeginHandler, 
            Action transformCompleteHandler, Action transformAbortHandler)
        {
            IsInTransformation = false;

            TransformBeginHandler = transformBeginHandler;
            TransformCompleteHandler = transformCompleteHandler;
            TransformAbortHandler = transformAbortHandler;
        }

        public virtual bool IsInTransformation { get; protected set; }

        public virtual void OnTransformBegun()
        {
            // Beginning twice without a completion or abort in between throws rather than nesting
            // transformations.
            if (IsInTransformation) { throw new InvalidOperationException("Transformation is in progress"); }

            IsInTransformation = true;

            if (TransformBeginHandler != null) { TransformBeginHandler(); }
        }

        public TClass SetupTransformBeginHandler(Action handler)
        {
            TransformBeginHandler = handler;

            // The as cast gives null if this instance is not a TClass, which the generic
            // constraint alone does not rule out.
            return this as TClass;
        }

        public virtual void OnTransformCompleted()
        {
            // Completing when no transformation is running does nothing, so a repeated completion
            // or a completion after an abort skips the handler.
            if (IsInTransformation)
            {
                // The handler runs before the flag is cleared, so it still sees IsInTransformation
                // as true.
                if (TransformCompleteHandler != null) { TransformCompleteHandler(); }

                IsInTransformation = false;
            }
        }

        public TClass SetupTransformCompleteHandler(Action handler)
        {
            TransformCompleteHandler = handler;

            return this as TClass;
        }

        public virtual void OnTransformAborted()
        {
            if (IsInTransformation)
            {
                if (TransformAbortHandler != null) { TransformAbortHandler(); }

                IsInTransformation = false;
            }
        }

        public TClass SetupTransformAbortHandler(Action handler)
        {
            TransformAbortHandler = handler;

            return this as TClass;
        }

        public virtual void Dispose()
        {
            // Disposing during a transformation completes it rather than aborting it, so the
            // complete handler runs.
            if (IsInTransformation) { OnTransformCompleted(); }
        }
    }
}
