// Stand-in for Windows.Foundation: geometry structs and the async types, backed by Task.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    /// <summary>
    /// This IAsyncInfo has no members, unlike the Windows one with Id, Status, ErrorCode, Cancel
    /// and Close, so an operation here can be neither polled nor cancelled.
    /// </summary>
    public interface IAsyncInfo { }

    public interface IAsyncAction : IAsyncInfo
    {
        void GetResults();
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        TResult GetResults();
    }

    public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
    {
        TResult GetResults();
    }

    public interface ITaskBacked { Task UntypedTask { get; } }
    public interface ITaskBacked<TResult> : ITaskBacked { Task<TResult> Task { get; } }

    /// <summary>One Task-backed object for all the async interfaces.</summary>
    public sealed class TaskAsync<TResult, TProgress> : ITaskBacked<TResult>, IAsyncAction, IAsyncOperation<TResult>, IAsyncOperationWithProgress<TResult, TProgress>
    {
        public Task<TResult> Task { get; }

        public TaskAsync(Func<CancellationToken, Task<TResult>> start)
        {
            // The work starts at once with CancellationToken.None, so the token that a caller's
            // lambda receives never fires.
            Task = start(CancellationToken.None);
        }

        public Task UntypedTask => Task;
        public TResult GetResults() => Task.GetAwaiter().GetResult();
        void IAsyncAction.GetResults() => Task.GetAwaiter().GetResult();
    }

    /// <summary>Helpers the stand-in uses to hand out async objects.</summary>
    public static class AsyncInfo
    {
        public static IAsyncAction Run(Func<CancellationToken, Task> start) =>
            new TaskAsync<object, object>(async ct => { await start(ct); return null; });
        public static IAsyncOperation<T> Run<T>(Func<CancellationToken, Task<T>> start) => new TaskAsync<T, object>(start);
        public static IAsyncOperationWithProgress<T, P> RunWithProgress<T, P>(Func<CancellationToken, Task<T>> start) => new TaskAsync<T, P>(start);
        public static IAsyncAction Completed() => Run(ct => global::System.Threading.Tasks.Task.CompletedTask);
        public static IAsyncOperation<T> FromResult<T>(T value) => Run(ct => global::System.Threading.Tasks.Task.FromResult(value));
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() => X + "," + Y;
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
        public static Size Empty => new Size(double.NegativeInfinity, double.NegativeInfinity);
        public bool IsEmpty => Width < 0;
        public override string ToString() => Width + "," + Height;
    }

    public struct Rect
    {
        /// <summary>
        /// There is no argument check here, so a negative width or height is kept, whereas the
        /// Windows Rect constructor throws ArgumentException for it.
        /// </summary>
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rect(Point point, Size size) : this(point.X, point.Y, size.Width, size.Height) { }
        public Rect(Point point1, Point point2) : this(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y),
            Math.Abs(point2.X - point1.X), Math.Abs(point2.Y - point1.Y)) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left => X;
        public double Top => Y;
        public double Right => IsEmpty ? double.NegativeInfinity : X + Width;
        public double Bottom => IsEmpty ? double.NegativeInfinity : Y + Height;
        public static Rect Empty => new Rect { X = double.PositiveInfinity, Y = double.PositiveInfinity, Width = double.NegativeInfinity, Height = double.NegativeInfinity };
        public bool IsEmpty => Width < 0;
        public bool Contains(Point p) => p.X >= X && p.X <= X + Width && p.Y >= Y && p.Y <= Y + Height;

        public void Union(Rect rect)
        {
            if (IsEmpty) { this = rect; return; }
            if (rect.IsEmpty) return;
            double left = Math.Min(X, rect.X), top = Math.Min(Y, rect.Y);
            double right = Math.Max(Right, rect.Right), bottom = Math.Max(Bottom, rect.Bottom);
            this = new Rect(left, top, right - left, bottom - top);
        }

        public void Intersect(Rect rect)
        {
            double left = Math.Max(X, rect.X), top = Math.Max(Y, rect.Y);
            double right = Math.Min(Right, rect.Right), bottom = Math.Min(Bottom, rect.Bottom);
            this = IsEmpty || rect.IsEmpty || right < left || bottom < top ? Empty : new Rect(left, top, right - left, bottom - top);
        }

        public override string ToString() => X + "," + Y + "," + Width + "," + Height;
    }
}

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : global::System.Collections.Generic.IDictionary<string, object> { }
}

namespace System
{
    using global::Windows.Foundation;
    using System.Runtime.CompilerServices;

    /// <summary>Stand-in for the WinRT interop extensions: await and AsTask on the async interfaces.</summary>
    public static class WindowsRuntimeSystemExtensions
    {
        private static Task<T> ToTask<T>(IAsyncInfo info) => ((ITaskBacked<T>)info).Task;

        /// <summary>
        /// Only objects made by TaskAsync can be turned into a Task here, and any other
        /// implementation fails the cast with InvalidCastException, unlike the Windows extensions,
        /// which adapt any implementation.
        /// </summary>
        public static Task AsTask(this IAsyncAction source) => ((ITaskBacked)source).UntypedTask;
        public static Task<T> AsTask<T>(this IAsyncOperation<T> source) => ToTask<T>(source);
        public static Task<T> AsTask<T, P>(this IAsyncOperationWithProgress<T, P> source) => ToTask<T>(source);
        public static TaskAwaiter GetAwaiter(this IAsyncAction source) => source.AsTask().GetAwaiter();
        public static TaskAwaiter<T> GetAwaiter<T>(this IAsyncOperation<T> source) => ToTask<T>(source).GetAwaiter();
        public static TaskAwaiter<T> GetAwaiter<T, P>(this IAsyncOperationWithProgress<T, P> source) => ToTask<T>(source).GetAwaiter();
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    /// <summary>Placeholder so the namespace exists, as in the WinRT interop assembly.</summary>
    public struct EventRegistrationToken { }
}
