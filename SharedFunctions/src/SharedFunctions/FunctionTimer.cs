/*
 * Measures time from construction and writes it to the console: the stopwatch starts in the
 * constructor and is never stopped or reset, so every split and GetElapsedTime report cumulative
 * milliseconds.
 */
using System;
using System.Diagnostics;

namespace SharedFunctions
{
    public class FunctionTimer
    {
        private string TimerName;
        private Stopwatch Timer;

        public FunctionTimer(string timerName)
        {
            TimerName = timerName;
            Timer = new Stopwatch();
            Timer.Start();
        }

        /// <summary>
        /// The garbage collector runs this finalizer at a time of its choosing, so this last split
        /// prints at an unpredictable moment.
        /// </summary>
        ~FunctionTimer()
        {
            Split();
        }

        public void Split()
        {
            Split("");
        }

        public void Split(string splitDescription)
        {
            if (splitDescription != "")
            {
                Console.WriteLine("{0}:{1}: Time mS,{2}", TimerName, splitDescription, Timer.Elapsed.TotalMilliseconds);
            }
            else
            {
                Console.WriteLine("{0}: Time mS,{1}", TimerName, Timer.Elapsed.TotalMilliseconds);
            }
        }
        public long GetElapsedTime()
        {
            return (long)Timer.Elapsed.TotalMilliseconds;
        }

    }
}
