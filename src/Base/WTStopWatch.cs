using System;
using System.Diagnostics;

namespace GalviDex.Base
{
    /// <summary>
    /// Named stopwatch that logs lap and overall times at a chosen level. Messages are format
    /// strings with {0} = name, {1} = overall ms, {2} = lap number, {3} = lap ms, {4} = overall ms;
    /// an empty message logs nothing.
    /// </summary>
    public class WTStopWatch
    {
        private readonly Stopwatch watch = new Stopwatch();
        private readonly Logger log;
        private readonly NLogLevel level;
        private long lastLapMs;
        private int lapNr;

        public string Name { get; }

        private WTStopWatch(Logger log, string name, NLogLevel level)
        {
            this.log = log;
            Name = name;
            this.level = level;
        }

        /// <summary>
        /// A stopped watch logging to the logger of the given type.
        /// </summary>
        public static WTStopWatch Get(Type loggedType, string name, NLogLevel level)
        {
            return new WTStopWatch(LogManager.GetLogger(loggedType), name, level);
        }

        /// <summary>
        /// A started watch logging to the logger of the given name.
        /// </summary>
        public static WTStopWatch GetRunning(string name, bool logStart, NLogLevel level)
        {
            return new WTStopWatch(LogManager.GetLogger(name), name, level).StartWatch(logStart);
        }

        /// <summary>
        /// Starts (or restarts) from zero.
        /// </summary>
        public WTStopWatch StartWatch(bool logStart = false)
        {
            lapNr = 0;
            lastLapMs = 0;
            watch.Restart();
            if (logStart)
                log.Log(level, "{0} started", Name);
            return this;
        }

        /// <summary>
        /// Logs the time since the previous lap and since the start.
        /// </summary>
        public long MarkLap(string msgFormat)
        {
            long totalMs = watch.ElapsedMilliseconds;
            long lapMs = totalMs - lastLapMs;
            lastLapMs = totalMs;
            Write(msgFormat, totalMs, ++lapNr, lapMs);
            return lapMs;
        }

        /// <summary>
        /// Stops and returns the overall time in ms.
        /// </summary>
        public long StopWatch(string msgFormat)
        {
            watch.Stop();
            long totalMs = watch.ElapsedMilliseconds;
            Write(msgFormat, totalMs, lapNr, totalMs - lastLapMs);
            return totalMs;
        }

        private void Write(string msgFormat, long totalMs, int lap, long lapMs)
        {
            if (!string.IsNullOrEmpty(msgFormat))
                log.Log(level, msgFormat, Name, totalMs, lap, lapMs, totalMs);
        }
    }
}
