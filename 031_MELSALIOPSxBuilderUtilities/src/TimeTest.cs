/*
 * Provides one shared stopwatch for timing code. GetInstance creates it on first call, Start and
 * Stop add to its running time, and ElapsedTime prints and returns the total so far with a caller
 * note.
 */
using System;
using System.Diagnostics;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class TimeTest
    {
        private Stopwatch stopWatch;
        private static TimeTest instance;

        private TimeTest()
        {
            stopWatch = new Stopwatch();
        }

        public static TimeTest GetInstance()
        {
            if (instance == null)
            {
                instance = new TimeTest();
            }
            return instance;
        }

        public void Start()
        {
            if (stopWatch != null)
            {
                stopWatch.Start();
            }
        }

        public void Stop()
        {
            if (stopWatch != null)
            {
                stopWatch.Stop();
            }
        }

        /// <summary>
        /// Elapsed keeps adding across Start and Stop pairs because nothing resets it. Hundredths
        /// come from milliseconds divided by 10, so 1 h 2 min 3 s 456 ms gives "01:02:03.45 -&gt;
        /// note".
        /// </summary>
        public string ElapsedTime(string comment)
        {
            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;

            // Format and display the TimeSpan value. 
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00} -> {4}",
            ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10, comment);
            Console.WriteLine( elapsedTime);
            return elapsedTime;
        }
    }
}
