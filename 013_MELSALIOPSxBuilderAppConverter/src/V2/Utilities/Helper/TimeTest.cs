/*
 * A single, lazily created stopwatch shared by all callers for timing sections of code and
 * printing the elapsed time.
 */
using System;
using System.Diagnostics;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper
{
    public class TimeTest
    {
        private static TimeTest instance = null;
        private Stopwatch stopWatch = null;

        private TimeTest()
        {
            stopWatch = new Stopwatch();
        }

        public static TimeTest GetInstance()
        {
            // The instance is created on the first call and later calls return the same object, so
            // every caller shares one stopwatch and its accumulated time.
            if (instance == null) instance = new TimeTest();
            return instance;
        }

        public void Start()
        {
            if (stopWatch != null)
                stopWatch.Start();
        }

        public void Stop()
        {
            if (stopWatch != null)
                stopWatch.Stop();
        }

        public string ElapsedTime(string comment)
        {
            TimeSpan ts = stopWatch.Elapsed;
            // Milliseconds are divided by ten to show hundredths, so 1 h 2 min 3.456 s prints
            // "01:02:03.45 -> comment"; calling Start again after Stop resumes the timing rather
            // than resetting it.
            string elapsedTimeStr = String.Format("{0:00}:{1:00}:{2:00}.{3:00} -> {4}",
              ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10, comment);
            Console.WriteLine(elapsedTimeStr);
            return elapsedTimeStr;
        }
    }
}
