/*
 * A mutable progress record that sets its fields and then passes itself to IProgress.Report.
 * Values of -1 mean unknown. Because the same instance is reported every time, a receiver that
 * reads it later sees whatever values it holds at that point.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;

namespace DradeVik.Tplus.Common
{
    public class ProgressInfo
    {
        /// <summary>
        /// The constructor does not check for null. A null here makes every reporting method throw
        /// NullReferenceException.
        /// </summary>
        private IProgress<ProgressInfo> Progress;

        /// <summary> WCF service index outstanding requests client side </summary>
        public int Id { get; private set; }

        public ProgressMode Mode { get; set; }
        public long Current { get; set; }
        public long Total { get; set; }
        public int Duration { get; set; }

        /// <summary> Arbitratry object sent from WCF s.side with every report </summary>
        public object Tag { get; set; }

        public ProgressInfo(IProgress<ProgressInfo> progress, int id, ProgressMode mode = ProgressMode.Clear)
        {
            Progress = progress;
            Id = id;
            Mode = mode;
            Current = -1;
            Total = -1;
            Duration = -1;
        }

        public void Clear(long total = -1)
        {
            Mode = ProgressMode.Clear;
            // Clear(100) gives Current 0 and Total 100, while Clear() leaves both at -1.
            Current = total >= 0 ? 0 : -1;
            Total = total;
            Duration = -1;
            Progress.Report(this);
        }

        public void Done(long current = -1)
        {
            Mode = ProgressMode.Done;
            Current = current;
            // Done and Marquee both discard any previous Total. Id and Tag are never changed by
            // these methods.
            Total = -1;
            Duration = -1;
            Progress.Report(this);
        }

        public void Marquee(long current = -1)
        {
            Mode = ProgressMode.Marquee;
            Current = current;
            Total = -1;
            Duration = -1;
            Progress.Report(this);
        }

        public void Rate(long current, long total, int duration = -1)
        {
            Mode = ProgressMode.Rate;
            Current = current;
            Total = total;
            Duration = duration;
            Progress.Report(this);
        }

        public void Report(ProgressMode mode, long current = -1, long total = -1, int duration = -1)
        {
            Mode = mode;
            Current = current;
            Total = total;
            Duration = duration;
            Progress.Report(this);
        }
    }
}
