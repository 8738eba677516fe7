/*
 * Packs the measure-data folder, with the measure list file as the first entry, into a timestamped
 * zip on a background thread while a second thread reports progress on the main panel.
 * launchObserver starts both threads unless a run is still in progress. The worker sets isJobDone
 * in compressToZip's finally block. The observer polls that flag every 200 ms, shows the running
 * count, then posts either OK or the stored error message along with the packed file count.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Core;

using storageUtils;
using app2.contextContr;





namespace app_odmerovaFullFR.dataManipulation.workerThreads
{
    class ZipCompleteThread
    {
        private Thread workerThread;
        private Thread observerThread;

        /// <summary>
        /// Written by the worker when packing ends and read by the observer's polling loop.
        /// </summary>
        private Boolean isJobDone = false;
        /// <summary>
        /// Blocks a second launch. It is cleared by the observer once the job is done, not by the
        /// worker.
        /// </summary>
        private bool isProcessing = false;

        /// <summary>
        /// Counted across all recursive CompressFolder calls and reset at each launch.
        /// </summary>
        private int filesProcessed = 0;
        // Why the last run failed; null when it packed everything.
        private string packingError;

        /// <summary>
        /// Returns true when both threads were started. It returns false if a run is still in
        /// progress or if starting a thread throws.
        /// </summary>
        public bool launchObserver()
        {
           

            try
            {
                if (!isProcessing)
                {
                    isProcessing = true;
                    // Reset before the threads start, so the observer does not see the previous
                    // run's finished flag.
                    isJobDone = false;

                    filesProcessed = 0;
                    packingError = null;

                    workerThread = new Thread(new ThreadStart(workerThreadMethod));
                    workerThread.Start();

                    // The worker is started first, so workerThread is already non-null when the
                    // observer's loop checks it.
                    observerThread = new Thread(new ThreadStart(observerThreadMethod));
                    observerThread.Start();
                    return true;
               
                }
            }
            catch (Exception e1)
            {

            }

            return false;

        }

        public void observerThreadMethod()
        {


            while (workerThread != null)
            {
                Console.WriteLine("observerThreadMethod ");

                while (!isJobDone)
                {
                    // Invoke waits until the UI thread has shown the count before the observer
                    // sleeps again.
                    ControllContext.InstanceCC.MainPanel.Invoke(new EventHandler(delegate
                    {
                        ControllContext.InstanceCC.MainPanel.infoWindowSet("files packed: " + filesProcessed);
                    }));

                    Thread.Sleep(200);
                }
                isProcessing = false;


                if (isJobDone)
                {

                    // BeginInvoke queues the final message without waiting, so the observer can
                    // return at once.
                    ControllContext.InstanceCC.MainPanel.BeginInvoke(new EventHandler(delegate
                    {
                        ControllContext.InstanceCC.MainPanel.infoWindowSet((packingError == null ? "OK" : storageUtils.Properties.LangTags.SavingDataFailed + " " + packingError) + ". Files packed: " + filesProcessed);
                    }));

                    return;
                }
            }
        }

        public void workerThreadMethod()
        {
            DirectoryInfo di = storageUtils.FileUtilsLib.prepareMeasureDataFold();

            // to which f. will be Zipped:

            String fileN = storageUtils.FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar + "complete_" + string.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", DateTime.Now) + ".zip";


            // The name holds the day, month, year and time down to seconds, so runs in different
            // seconds get distinct files. A null password writes the zip without encryption.
            compressToZip(fileN, null, di.FullName);

        }


         

        /// <summary>
        /// Any exception is kept as packingError, and isJobDone is set in finally in every case so
        /// the observer's loop ends. IsStreamOwner makes Close also close fsOut. If File.Create
        /// throws, there is no stream to close.
        /// </summary>
        public void compressToZip(String outPathname, String password, String folderName)
        {
            FileStream fsOut = null;
            ZipOutputStream zipStream = null;

            try
            {
                fsOut = File.Create(outPathname);
                zipStream = new ZipOutputStream(fsOut);

                // SharpZipLib levels run from 0 to 9. Lower levels compress faster but less.
                zipStream.SetLevel(3);
                zipStream.Password = password;

                // Cuts the folder path and its separator off entry names. For example, for
                // "C:\data", 7 + 1 gives 8, so "C:\data\a.txt" becomes "a.txt".
                int folderOffset = folderName.Length + (folderName.EndsWith("\\") ? 0 : 1);

             

                List<String> filesToAddL = new List<string>();
                filesToAddL.Add(ControllContext.InstanceCC.MeasureListFI.FullName);

                CompressFolder(folderName, zipStream, folderOffset, filesToAddL);

            }
            catch (Exception e)
            {
                packingError = e.Message;
            }
            finally
            {
                isJobDone = true;

                if(zipStream != null){
                    zipStream.IsStreamOwner = true;
                    zipStream.Close();
                }


            }


        }

        /// <summary>
        /// Only the top call gets a preloaded list. Subfolders pass null and start a new list, but
        /// they keep the root's folderOffset, so their entries keep paths relative to the root.
        /// </summary>
        private void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset, List<String> filesToAddL)
        {
            if (filesToAddL == null)
            {
                filesToAddL = new List<String>();
            }




            string[] files = Directory.GetFiles(path);
            // The measure list, added first, is left out of the folder's files so it is packed once.
            filesToAddL.AddRange(Array.FindAll(files, f => f != ControllContext.InstanceCC.MeasureListFI.FullName));


            foreach (string filename in filesToAddL)
            {

                FileInfo fi = new FileInfo(filename);

                string entryName = filename.Substring(folderOffset);
                // CleanName turns backslashes into forward slashes and drops any drive part, as
                // zip entry names require.
                entryName = ZipEntry.CleanName(entryName);
                ZipEntry newEntry = new ZipEntry(entryName);
                newEntry.DateTime = fi.LastWriteTime;
                newEntry.Size = fi.Length;

              

                zipStream.PutNextEntry(newEntry);



                // Each file is streamed through a 4096-byte buffer into the open entry rather than
                // being read whole.
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();

                filesProcessed++;

            }

            {
                // Subfolders are packed after this folder's files, depth first.
                string[] folders = Directory.GetDirectories(path);
                foreach (string folder in folders)
                {
                    CompressFolder(folder, zipStream, folderOffset, null);
                }
            }
        }




    }

}
