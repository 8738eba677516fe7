/*
 * Holds the progress of an export run: a report, a message, counters and a done flag, each read
 * and written under one shared lock. An export thread can write it while the window reads it.
 */
namespace app2.contextContr
{
    /// <summary>
    /// Progress of an export run, written by the export thread and read by the display; every
    /// member is locked.
    /// </summary>
    public class StateHolderMy
    {
        /// <summary>
        /// One lock object guards every field, so a reader never sees a value half written.
        /// </summary>
        private readonly object locker = new object();
        private string report, message;
        private int totalCount, currentCount, exportedCount, currentJob, totalJobs;
        private bool isAllDone;

        public string Report { get { lock (locker) return report; } set { lock (locker) report = value; } }
        public string Message { get { lock (locker) return message; } set { lock (locker) message = value; } }
        public int TotalCount { get { lock (locker) return totalCount; } set { lock (locker) totalCount = value; } }
        public int CurrentCount { get { lock (locker) return currentCount; } set { lock (locker) currentCount = value; } }
        public int CurrentJob { get { lock (locker) return currentJob; } set { lock (locker) currentJob = value; } }
        public int TotalJobs { get { lock (locker) return totalJobs; } set { lock (locker) totalJobs = value; } }
        public bool IsAllDone { get { lock (locker) return isAllDone; } set { lock (locker) isAllDone = value; } }

        /// <summary>
        /// The increments take the same lock, so two threads counting at once lose no step.
        /// </summary>
        public void incCurrentCount() { lock (locker) currentCount++; }
        public void incExportedCount() { lock (locker) exportedCount++; }
    }
}
