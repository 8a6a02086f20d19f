/*
 * Counts down from a start value once per second. StartAsync loops, each time waiting a second,
 * decrementing Time and raising TimeElapsed with the new value until it reaches zero. A call made
 * while a countdown is running returns at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZalleDor.Models
{
    public class Timer
    {
        private bool _started;

        public int Time { get; private set; }

        public event EventHandler<int> TimeElapsed;

        public Timer(int startTime)
        {
            Time = startTime;
        }

        public async Task StartAsync(CancellationToken token = default(CancellationToken))
        {
            if (_started) return;
            _started = true;
            while (_started && Time > 00)
            {
                // Cancelling throws out of this await and clears _started, so a later call counts
                // again.
                try
                {
                    await Task.Delay(1000, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    _started = false;
                    throw;
                }
                // Starting from 3, the events report 2, 1 and 0, and the zero step clears _started
                // so the loop ends.
                if (--Time == 00) _started = false;
                TimeElapsed?.Invoke(this, Time);
            }
        }
    }
}
