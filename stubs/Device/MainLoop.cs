// The phone's main (UI) thread: one thread pumps a queue; everything the app does runs on it.
// Awaits in app code come back here through this SynchronizationContext, and async void methods
// are counted (OperationStarted/OperationCompleted) so the phone knows when the app has settled.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace LanriZo.DeviceStandIn
{
    public sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback work, object state)> queue = new();
        readonly Thread thread;
        int queued;        // posted and not finished yet (the running item included)
        int asyncVoids;    // async void methods started and not completed

        /// <summary>Runs after every item, on the main thread (the renderers' bookkeeping).</summary>
        public Action AfterEachItem;

        /// <summary>The first exception that escaped the app's code on this thread; null when none.</summary>
        public Exception Crash { get; set; }

        public MainLoop()
        {
            thread = new Thread(Pump) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsMainThread => Thread.CurrentThread == thread;
        public bool QueueEmpty => Volatile.Read(ref queued) == 0;
        public int PendingAsyncVoids => Volatile.Read(ref asyncVoids);

        public override void Post(SendOrPostCallback work, object state)
        {
            Interlocked.Increment(ref queued);
            queue.Add((work, state));
        }

        /// <summary>How long Send waits for a main thread that the app keeps busy (on a phone: "not responding").</summary>
        public TimeSpan NotRespondingAfter { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>Runs work on the main thread and waits; its exception goes to the caller.</summary>
        public override void Send(SendOrPostCallback work, object state)
        {
            if (IsMainThread) { work(state); return; }
            Exception error = null;
            var done = new ManualResetEventSlim();   // not disposed: a late item may still set it
            Post(_ => { try { work(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            if (!done.Wait(NotRespondingAfter))
                throw new TimeoutException($"the app does not respond: its main thread has been busy for {NotRespondingAfter.TotalSeconds} s");
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public override void OperationStarted() => Interlocked.Increment(ref asyncVoids);
        public override void OperationCompleted() => Interlocked.Decrement(ref asyncVoids);
        public override SynchronizationContext CreateCopy() => this;

        void Pump()
        {
            SetSynchronizationContext(this);
            foreach (var (work, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    work(state);
                    AfterEachItem?.Invoke();
                }
                catch (Exception e)
                {
                    Crash ??= e;
                }
                finally
                {
                    Interlocked.Decrement(ref queued);
                }
            }
        }
    }
}
