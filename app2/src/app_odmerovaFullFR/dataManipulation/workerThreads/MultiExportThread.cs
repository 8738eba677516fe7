/*
 * Runs export jobs on background threads while a second thread keeps a display updated.
 * launchMultipleExports starts a worker that runs each ExportSettingItem's delegate on its own
 * thread and waits for it to finish before starting the next. It also starts an observer that
 * calls updateMy with the shared StateHolderMy every 200 ms through displayStateMyI.Invoke until
 * IsJobDone turns true. The observer then sends one last update and calls setFinalReport.
 * launchSingleExport does the same for one item. The worker and observer coordinate only through
 * IsJobDone, which is read and written under a lock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using app2.contextContr;
using storageUtils;
using System.Threading;
using System.Text;

namespace app_odmerovaFullFR.dataManipulation.workerThreads
{
    class MultiExportThread
    {        
        private Thread workerThread;
        private Thread observerThread;
                        
        private bool isJobDone = false;
        private bool isProcessing = false;        
        private int filesProcessed = 0;                
        private DisplayStateMyI displayStateMyI;

        private List<AppContext.ExportSettingItem> exportIconSettingsList;  //what and how to export
        private AppContext.ExportSettingItem currentExportSettingItem;      //reffers to the current value from exportIconSettingsList
        private AppContext.ExportDataDelegate currentExportDataDelegate;  //reffers to the current delegate from exportIconSettingsList

        /// <summary>
        /// Returns false when a multi-export is already running, that is until the observer clears
        /// isProcessing, or when starting a thread throws.
        /// </summary>
        public bool launchMultipleExports(List<AppContext.ExportSettingItem> exportIconSettingsList, DisplayStateMyI displayStateMyI, StateHolderMy stateHolderMy)
        {
            this.displayStateMyI = displayStateMyI;
            try
            {
                if (!isProcessing)
                {
                    currentExportSettingItem = null;
                    sb.Remove(0, sb.Length);
                    this.exportIconSettingsList = exportIconSettingsList;
                    isProcessing = true;
                    // Must be reset before the observer starts, otherwise a value left true by an
                    // earlier run would end the observer at once.
                    IsJobDone = false;
                    this.workerThread = new Thread(() => workerThreadsMethod(stateHolderMy));
                    workerThread.Start();
                    this.observerThread = new Thread(() => observerThreadMethod(stateHolderMy));
                    observerThread.Start();
                    return true;
                }
            }
            catch (Exception) { }
                        
            return false;
        }

        public void workerThreadsMethod(StateHolderMy stateHolderMy)
        {
            Thread currentExportThread = null;
            foreach(AppContext.ExportSettingItem aesi in exportIconSettingsList)
            {
                currentExportDataDelegate = aesi.getExportDelegate();
                stateHolderMy.Message = aesi.Message;
                // The lambda reads the currentExportDataDelegate field when the thread runs. The
                // field is set before Start, and Join waits for the thread before the next
                // iteration changes it, so each thread runs its own delegate.
                currentExportThread = new Thread(() => currentExportDataDelegate(stateHolderMy));
                System.Threading.Thread.Sleep(300);
                currentExportSettingItem = aesi;
                currentExportThread.Start();
                // Joining makes the exports run one after another, never in parallel.
                currentExportThread.Join();
                // CurrentJob is capped at TotalJobs - 1. For example, with TotalJobs 3 it goes 0
                // to 1, then 1 to 2, then stays at 2 after the last job.
                if (stateHolderMy.CurrentJob < stateHolderMy.TotalJobs - 1) {
                    stateHolderMy.CurrentJob++;
                }
            }
            // IsAllDone is set before IsJobDone, so the observer's final update already sees it.
            stateHolderMy.IsAllDone = true;
            IsJobDone = true;
            currentExportSettingItem = null;
            workerThread = null;
        }
        
        /// <summary>
        /// Always returns true. Unlike launchMultipleExports, it neither checks nor sets
        /// isProcessing.
        /// </summary>
        public bool launchSingleExport(AppContext.ExportSettingItem exportSettingItem, DisplayStateMyI displayStateMyI, StateHolderMy stateHolderMy)
        {
            this.displayStateMyI = displayStateMyI;
            IsJobDone = false;
            AppContext.ExportDataDelegate aesiD = exportSettingItem.getExportDelegate();
            stateHolderMy.Message = exportSettingItem.Message;

            // An outer thread lets the caller return at once while the inner overload joins the
            // export.
            Thread singleExportationThread = new Thread(() => {
                launchSingleExport(aesiD, stateHolderMy);
            });
            singleExportationThread.Start();
           
            Thread observerThread = new Thread(() => observerThreadMethod(stateHolderMy));
            observerThread.Start();

            return true;
        }

        public void launchSingleExport(AppContext.ExportDataDelegate exportDataDelegate, StateHolderMy stateHolderMy) {
            Thread exportToRun = new Thread(() => exportDataDelegate(stateHolderMy));
            exportToRun.Start();
            exportToRun.Join();
            stateHolderMy.IsAllDone = true;
            IsJobDone = true;
            currentExportSettingItem = null;
            workerThread = null;
        }


        public void singleWorkerThreadMethod(StateHolderMy stateHolderMy)
        {
          
        }
                    
        /// <summary>
        /// Runs on its own thread. Polls every 200 ms and passes each update through
        /// displayStateMyI.Invoke.
        /// </summary>
        public void observerThreadMethod(StateHolderMy stateHolderMy)
        {            
            while (!IsJobDone)
            {                
                displayStateMyI.Invoke(new EventHandler((sendera, ee) => displayStateMyI.updateMy(stateHolderMy)));
                System.Threading.Thread.Sleep(200);
            }
            isProcessing = false;
            if (IsJobDone) {
                displayStateMyI.Invoke(new EventHandler((sendera, ee) => displayStateMyI.updateMy(stateHolderMy)));
            }
            // Called directly on the observer thread, not through Invoke.
            displayStateMyI.setFinalReport(stateHolderMy);
        }


        /// <summary>
        /// Same polling as observerThreadMethod, but it ends without calling setFinalReport.
        /// </summary>
        public void observerThreadMethod2(StateHolderMy stateHolderMy)
        {
            while (!IsJobDone)
            {
                displayStateMyI.Invoke(new EventHandler((sendera, ee) => displayStateMyI.updateMy(stateHolderMy)));
                System.Threading.Thread.Sleep(200);
            }
            isProcessing = false;
            if (IsJobDone)
            {
                displayStateMyI.Invoke(new EventHandler((sendera, ee) => displayStateMyI.updateMy(stateHolderMy)));
            }            
        }
        
        /// <summary>
        /// The lock gives the worker and observer threads one consistent view of the flag.
        /// </summary>
        private bool IsJobDone
        {
            get
            {
                bool jobIsDone;
                lock (_jobDoneLocker)
                {
                    jobIsDone = isJobDone;
                }
                return jobIsDone;
            }
            set
            {
                lock (_jobDoneLocker)
                {
                    isJobDone = value;
                }
            }
        }

        private bool IsProcessing
        {
            get
            {
                bool processing;
                lock (_processingLocker)
                {
                    processing = isProcessing;
                }
                return processing;
            }
            set
            {
                lock (_processingLocker)
                {
                    isProcessing = value;
                }
            }
        }
        private readonly object _jobDoneLocker = new object();
        private readonly object _processingLocker = new object();
        private StringBuilder sb = new StringBuilder();

    }
}
