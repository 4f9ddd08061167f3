// Stand-in for the maker's core library (namespace Milaria): the event aggregator, relay events,
// a repeating timer and small helpers, with the members the project calls.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Milaria.Log;

namespace Milaria
{
    /// <summary>Marks an object that holds the RelayEvents a program's parts talk through.</summary>
    public interface IAggregator { }

    /// <summary>An event that any part may publish and any part may subscribe to.</summary>
    public class RelayEvent
    {
        public IDisposable Subscribe(Action callback)
        {
            lock (_callbacks) _callbacks.Add(callback);
            return new Disposer(() => { lock (_callbacks) _callbacks.Remove(callback); });
        }

        public void Publish()
        {
            Action[] dest;
            lock (_callbacks) dest = _callbacks.ToArray();
            foreach (var callback in dest) callback();
        }

        private readonly List<Action> _callbacks = new List<Action>();
    }

    public class RelayEvent<T>
    {
        public IDisposable Subscribe(Action<T> callback)
        {
            lock (_callbacks) _callbacks.Add(callback);
            return new Disposer(() => { lock (_callbacks) _callbacks.Remove(callback); });
        }

        public void Publish(T value)
        {
            Action<T>[] dest;
            lock (_callbacks) dest = _callbacks.ToArray();
            foreach (var callback in dest) callback(value);
        }

        private readonly List<Action<T>> _callbacks = new List<Action<T>>();
    }

    internal sealed class Disposer : IDisposable
    {
        public Disposer(Action action) { _action = action; }
        public void Dispose() { _action?.Invoke(); _action = null; }
        private Action _action;
    }

    /// <summary>Calls its subscribers every Interval once started.</summary>
    public sealed class WakeableTimer
    {
        public WakeableTimer() { _timer = new Timer(_ => Raise()); }

        public TimeSpan Interval { get; set; } = TimeSpan.FromHours(1);

        public IDisposable Subscribe(Action callback) => _event.Subscribe(callback);

        /// <summary>Starts (or starts again) with the first call after the delay.</summary>
        public void Start(TimeSpan delay) => _timer.Change(delay, Interval);

        public void Stop() => _timer.Change(Timeout.Infinite, Timeout.Infinite);

        private void Raise()
        {
            try { _event.Publish(); }
            catch (Exception err) { this.LogWarn(err); }
        }

        private readonly Timer _timer;
        private readonly RelayEvent _event = new RelayEvent();
    }

    public static class TimeSpanExtension
    {
        public static bool IsZero(this TimeSpan src) => src == TimeSpan.Zero;
    }
}

namespace Milaria.Tasks
{
    public static class TaskExtension
    {
        /// <summary>Lets the task run on without waiting; its exception is logged.</summary>
        public static void Forget(this Task src) => src.ContinueWith(
            t => Logger.Warn(typeof(TaskExtension), t.Exception?.InnerException ?? t.Exception),
            TaskContinuationOptions.OnlyOnFaulted);
    }
}
