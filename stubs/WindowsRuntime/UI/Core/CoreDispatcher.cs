// Stand-in for Windows.UI.Core: the UI thread's dispatcher (a work queue run by the phone shell, also the thread's SynchronizationContext) and the core window.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority { Normal = 0 }

    public delegate void DispatchedHandler();
    public delegate void IdleDispatchedHandler(IdleDispatchedHandlerArgs e);

    public sealed class IdleDispatchedHandlerArgs
    {
        internal IdleDispatchedHandlerArgs() { }
    }

    public struct CorePhysicalKeyStatus
    {
        public uint RepeatCount { get; set; }
    }

    public sealed class WindowSizeChangedEventArgs
    {
        internal WindowSizeChangedEventArgs(Size size) { Size = size; }
        public Size Size { get; }
        public bool Handled { get; set; }
    }

    public sealed class CoreWindow
    {
        internal CoreWindow() { }
        public CoreDispatcher Dispatcher => CoreDispatcher.Main;
    }

    /// <summary>Runs work on the UI thread in order; idle work runs when nothing else is queued.</summary>
    public sealed class CoreDispatcher
    {
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly Queue<Action> _idle = new Queue<Action>();
        private Thread _thread;

        private CoreDispatcher() { }

        internal static CoreDispatcher Main { get; } = new CoreDispatcher();

        /// <summary>Async void methods started on the UI thread and not finished yet (for the shell's wait until quiet).</summary>
        internal int PendingOperations;

        /// <summary>When the last piece of work was queued or finished (for the shell's wait until quiet).</summary>
        internal DateTime LastActivity { get; private set; } = DateTime.UtcNow;

        public bool HasThreadAccess => _thread == null || Thread.CurrentThread == _thread;

        /// <summary>Makes the calling thread the UI thread that runs the queue.</summary>
        internal void Attach()
        {
            _thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
        }

        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback) => RunOn(_queue, () => agileCallback());

        public IAsyncAction RunIdleAsync(IdleDispatchedHandler agileCallback) => RunOn(_idle, () => agileCallback(new IdleDispatchedHandlerArgs()));

        private IAsyncAction RunOn(Queue<Action> queue, Action work)
        {
            var done = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            Enqueue(queue, () => { try { work(); } finally { done.TrySetResult(null); } });
            return AsyncInfo.Run(ct => (Task)done.Task);
        }

        internal void Post(Action action) => Enqueue(_queue, action);

        private void Enqueue(Queue<Action> queue, Action action)
        {
            // Without a running UI thread (code used outside the phone shell) the work runs at once.
            if (_thread == null)
            {
                Run(action);
                return;
            }
            lock (_queue)
            {
                queue.Enqueue(action);
                LastActivity = DateTime.UtcNow;
                Monitor.PulseAll(_queue);
            }
        }

        internal bool IsEmpty
        {
            get { lock (_queue) return _queue.Count == 0 && _idle.Count == 0; }
        }

        /// <summary>Runs queued work until the queue is empty.</summary>
        internal void RunUntilEmpty()
        {
            while (true)
            {
                Action next;
                lock (_queue)
                {
                    if (_queue.Count > 0) next = _queue.Dequeue();
                    else if (_idle.Count > 0) next = _idle.Dequeue();
                    else return;
                }
                Run(next);
                LastActivity = DateTime.UtcNow;
            }
        }

        /// <summary>Waits until work is queued or the time is up.</summary>
        internal void WaitForWork(int milliseconds)
        {
            lock (_queue)
                if (_queue.Count == 0 && _idle.Count == 0) Monitor.Wait(_queue, milliseconds);
        }

        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Windows.UI.Xaml.Application.ReportUnhandled(e); }
        }

        private sealed class DispatcherSynchronizationContext : SynchronizationContext
        {
            private readonly CoreDispatcher _dispatcher;
            public DispatcherSynchronizationContext(CoreDispatcher dispatcher) { _dispatcher = dispatcher; }
            public override void Post(SendOrPostCallback d, object state) => _dispatcher.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (_dispatcher.HasThreadAccess) d(state);
                else _dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => d(state)).AsTask().Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
            public override void OperationStarted() => Interlocked.Increment(ref _dispatcher.PendingOperations);
            public override void OperationCompleted() => Interlocked.Decrement(ref _dispatcher.PendingOperations);
        }
    }
}
