/*
 * Tracks one long task as a percentage and reports it through the shared ProgressHandler. The
 * handler forwards reports only for the Progress that claimed it first and has not yet ended.
 * Create a Progress with the task's start and end values, call Update with positions in that
 * range, then call End. Update sends at most one report per 100 ms. Debug log lines record the
 * start, each report and the total time.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace DradeVik.Tplus
{
    public class Progress
    {
        DradeVik.Tplus.Logger.Log log;
        int start;
        int startTicks;
        float step;
        int current;
        int currentTicks;
        string name;
        public Progress(string name, int start, int end)
        {
            this.startTicks = Environment.TickCount;
            // The first update passes at once, also when the tick count has wrapped negative.
            this.currentTicks = unchecked(this.startTicks - 101);
            log = new Logger.Log(this);
            this.name = name;
            this.start = start;
            // Percent per unit: start 0 and end 200 give a step of 0.5, so Update(50) reports 25.
            // Equal start and end give an infinite step.
            this.step = 100.0f / (end - start);
            // Matches the 1 that ProgressHandler.Start sends.
            current = 1;
            ProgressHandler.getInstance().Start(this);
            log.Debug("progress {0} starting measure ", name);
        }

        /// <summary>
        /// Frees the handler's slot whatever holds it, so the next Progress can claim it.
        /// </summary>
        public static void Clear()
        {
            ProgressHandler.getInstance().Clear();
        }
        public void Update(int progress)
        {
            // Throttles to one report per 100 ms and drops positions in between.
            if ((Environment.TickCount - currentTicks) > 100)
            {
                currentTicks = Environment.TickCount;
                progress = (int)((progress - start) * step);
                current = progress;
                ProgressHandler.getInstance().Update(this, current);
                log.Debug3("progress: {0} {1} %", name, current);
            }
        }

        public void End()
        {
            int elapsedTime;

            elapsedTime = Environment.TickCount - this.startTicks;

            this.current = 100;
            ProgressHandler.getInstance().End(this);
            // 100/step is the range size, so the rate is units per second; e.g. a range of 200
            // over 400 ms gives 500 /s.
            log.Debug("progress: {0} done {1} ms rate {2} /s", name, elapsedTime, 100000.0f / step / elapsedTime);
        }
    }
}
