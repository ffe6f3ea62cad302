// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
using System.Runtime.ExceptionServices;

namespace Android.Gms.Tasks
{
    /// <summary>
    /// Makes a task and completes it.
    /// </summary>
    public class TaskCompletionSource : Java.Lang.Object
    {
        private readonly CompletableTask _task = new();

        /// <summary>
        /// The task this source completes.
        /// </summary>
        public Task Task => _task;

        /// <summary>
        /// Completes the task with the result.
        /// </summary>
        public void SetResult(Java.Lang.Object result)
        {
            _task.Complete(result, null);
        }

        /// <summary>
        /// Fails the task with the exception.
        /// </summary>
        public void SetException(Exception exception)
        {
            _task.Complete(null, exception);
        }

        private sealed class CompletableTask : Task
        {
            private readonly List<IOnCompleteListener> _completeListeners = new();
            private readonly List<IOnSuccessListener> _successListeners = new();
            private readonly List<IOnFailureListener> _failureListeners = new();
            private readonly object _lock = new();
            private bool _isComplete;
            private Java.Lang.Object _result;
            private Exception _exception;

            public override bool IsSuccessful
            {
                get
                {
                    lock (_lock)
                    {
                        return _isComplete && _exception == null;
                    }
                }
            }

            public override Java.Lang.Object GetResult(Java.Lang.Class exceptionType)
            {
                lock (_lock)
                {
                    if (!_isComplete)
                    {
                        throw new InvalidOperationException("Task is not yet complete");
                    }

                    if (_exception == null)
                    {
                        return _result;
                    }

                    if (exceptionType.Type.IsInstanceOfType(_exception))
                    {
                        ExceptionDispatchInfo.Throw(_exception);
                    }

                    throw new RuntimeExecutionException(_exception);
                }
            }

            public override Task AddOnCompleteListener(IOnCompleteListener listener)
            {
                lock (_lock)
                {
                    if (!_isComplete)
                    {
                        _completeListeners.Add(listener);
                        return this;
                    }
                }

                listener.OnComplete(this);
                return this;
            }

            public override Task AddOnSuccessListener(IOnSuccessListener listener)
            {
                Java.Lang.Object result;
                lock (_lock)
                {
                    if (!_isComplete)
                    {
                        _successListeners.Add(listener);
                        return this;
                    }

                    if (_exception != null)
                    {
                        return this;
                    }

                    result = _result;
                }

                listener.OnSuccess(result);
                return this;
            }

            public override Task AddOnFailureListener(IOnFailureListener listener)
            {
                lock (_lock)
                {
                    if (!_isComplete)
                    {
                        _failureListeners.Add(listener);
                        return this;
                    }

                    if (_exception == null)
                    {
                        return this;
                    }
                }

                listener.OnFailure(AsJavaException(_exception));
                return this;
            }

            public void Complete(Java.Lang.Object result, Exception exception)
            {
                List<IOnCompleteListener> completeListeners;
                List<IOnSuccessListener> successListeners;
                List<IOnFailureListener> failureListeners;
                lock (_lock)
                {
                    if (_isComplete)
                    {
                        throw new InvalidOperationException("Task is already complete");
                    }

                    _isComplete = true;
                    _result = result;
                    _exception = exception;
                    completeListeners = _completeListeners.ToList();
                    successListeners = exception == null ? _successListeners.ToList() : new List<IOnSuccessListener>();
                    failureListeners = exception != null ? _failureListeners.ToList() : new List<IOnFailureListener>();
                    _completeListeners.Clear();
                    _successListeners.Clear();
                    _failureListeners.Clear();
                }

                foreach (var listener in successListeners)
                {
                    listener.OnSuccess(result);
                }

                foreach (var listener in failureListeners)
                {
                    listener.OnFailure(AsJavaException(exception));
                }

                foreach (var listener in completeListeners)
                {
                    listener.OnComplete(this);
                }
            }

            private static Java.Lang.Exception AsJavaException(Exception exception) =>
                exception as Java.Lang.Exception ?? new Java.Lang.Exception(exception.Message);
        }
    }
}
