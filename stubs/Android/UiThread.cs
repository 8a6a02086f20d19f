// Stand-in for the Android device's main looper: the one UI thread of the process, with its message
// queue, timers and the synchronization context that async continuations come back to.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<(Action Work, bool IsTimer)> _queue = new BlockingCollection<(Action, bool)>();
        private readonly HashSet<Timer> _timers = new HashSet<Timer>();
        private readonly Thread _thread;
        private int _pending;
        private long _lastWork = DateTime.UtcNow.Ticks;
        private static readonly ConcurrentDictionary<object, bool> _requestsInFlight = new ConcurrentDictionary<object, bool>();

        private UiThread()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpWatcher());
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static UiThread Instance { get; } = new UiThread();

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref _pending);
            _queue.Add((() => d(state), false));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            if (error != null)
                throw error;
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Invoke(Action action) => Send(_ => action(), null);

        /// <summary>
        /// Work that Forms hands over from other threads (bindings of values changed there); like a
        /// timer tick, it does not make the thread busy for the wait below.
        /// </summary>
        public void BeginInvoke(Action action) => _queue.Add((action, true));

        /// <summary>Runs the callback on this thread every interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _queue.Add((() =>
            {
                if (!callback())
                {
                    lock (_timers)
                        _timers.Remove(timer);
                    timer.Dispose();
                }
            }, true)), null, interval, interval);
            lock (_timers)
                _timers.Add(timer);
        }

        /// <summary>
        /// Returns once the thread has had no work but timer ticks and handed-over work for the quiet time and no HTTP
        /// request is under way (or after the longest wait).
        /// </summary>
        public void WaitIdle(TimeSpan quiet, TimeSpan longest)
        {
            var until = DateTime.UtcNow + longest;
            while (DateTime.UtcNow < until)
            {
                bool idle = Volatile.Read(ref _pending) == 0 && _requestsInFlight.IsEmpty
                    && DateTime.UtcNow.Ticks - Interlocked.Read(ref _lastWork) >= quiet.Ticks;
                if (idle)
                    return;
                Thread.Sleep(20);
            }
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (work, isTimer) in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Console.WriteLine($"[device] unhandled exception on the UI thread: {e.GetBaseException().Message}");
                }
                finally
                {
                    if (!isTimer)
                    {
                        Interlocked.Exchange(ref _lastWork, DateTime.UtcNow.Ticks);
                        Interlocked.Decrement(ref _pending);
                    }
                }
            }
        }

        /// <summary>Counts the HTTP requests under way, from the HTTP handler's diagnostic events.</summary>
        private class HttpWatcher : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> value)
            {
                var request = value.Value?.GetType().GetProperty("Request")?.GetValue(value.Value);
                if (request == null)
                    return;
                if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                    _requestsInFlight[request] = true;
                else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    Interlocked.Exchange(ref Instance._lastWork, DateTime.UtcNow.Ticks);
                    _requestsInFlight.TryRemove(request, out _);
                }
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
