/*
 * Reads, writes, exports and prunes the application's measurement files. Readings are kept per
 * login as files named by login and time in the measures directory, either as AES-encrypted XML or
 * as encrypted raw lines, and are found again by login name; saved-state files are cut down to the
 * newest three. The export methods walk the device and location tables of ControllContext and
 * build ";"-separated text with a header line per device type and one row per device. That text
 * goes to one file, to one file per type, to a reduced per-address file, into a zipped email
 * attachment or into a service report, and a custom binary export also exists. Encryption uses the
 * login password hash from AppContext unless one of its switches turns it off, and cleanup moves
 * aged files into a trash directory after emptying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using static Redas.All.ClassLibrary.Comunication.RedasMeter;
using app2.dataManipulation.binary;
using SecurityLib_AES;
using storageUtils;
using app2.contextContr;
using app2.utils;
using storageUtils.Properties;
using ICSharpCode.SharpZipLib.Zip;
using app_odmerovaFullFR.dataManipulation.workerThreads;

namespace app2.dataManipulation
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance data. Shared state lives in
    /// AppContext.InstanceAC (login name, password hash, encryption switches, device code tables)
    /// and ControllContext.InstanceCC (device and location tables), plus the single zip worker
    /// below. These must be filled before the export methods run, because those methods read their
    /// tables and code maps from them.
    /// </summary>
    class FileUtils
    {
        /// <summary>
        /// One worker is shared by every call to CompleteDataForAnalysisToZip and is created when
        /// the class is first used, so any state launchObserver keeps between launches lives in
        /// this single object.
        /// </summary>
        private static ZipCompleteThread zipCompleteThreads = new ZipCompleteThread();

        public static void checkDirs()
        {
        }

        private static string example = "F.F(00000)                              cislo chyby ktera vznikla pri provozu zarizeni 0.0(0123456789ABCDEF)                   - zakaznicke cislo max. 15 byte string, ukonceny znakem s ASCII 255 C.1(0123456)                            - vyrobni cislo max. 15 byte string, ukonceny znakem s ASCII 2550.1(0123456789ABCDEF)                   - komunikacni adresa max. 15 byte string, ukonceny znakem s ASCII 255  1.8.1(-000000.0*m3)                     - mnozstvi odebrane kapaliny v 1 tarifu1.8.2(-000000.0*m3)                     - mnozstvi dodane kapaliny v 1 tarifu 1.8.0(-000000.0*m3)                     - celkove mnozstvi kapaliny v 1 tarifu 2.8.1(-000000.0*m3)                     - mnozstvi odebrane kapaliny v 2 tarifu2.8.2(-000000.0*m3)                     - mnozstvi dodane kapaliny v 2 tarifu2.8.0(-000000.0*m3)                     - celkove mnozstvi kapaliny v 2 tarifu0.9.2()                                 - registr datumu a casu posledniho odectu max. 16 byte string, ukonceny znakem s ASCII 255   0.9.3()                                 - univerzalni registr datumu a casu max. 16 byte string, ukonceny znakem s ASCII 255";

        public static void prepareFolderStructure()
        {
        }



        public static string loadImg(string imgName)
        {
            // The image is looked up by name in the service image directory that FileUtilsLib
            // prepares. The return value is the combined path string, not the file contents, and
            // it is null when the image is absent.
            FileInfo fi = new FileInfo(FileUtilsLib.prepareMeasureServiceImg().FullName + Path.DirectorySeparatorChar + imgName);
            if (fi.Exists)
            {
                return fi.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads back the file whose path validateUser stored in FileML and decrypts it with the
        /// login password hash. Unlike getFile, it decrypts whatever EncryptionOffByInputFile says.
        /// It returns null only when the file is missing, and read or decryption errors propagate
        /// to the caller.
        /// </summary>
        public static string loadML()
        {
            FileInfo fi = new FileInfo(AppContext.InstanceAC.FileML);
            if (fi.Exists)
            {
                FileStream fs = new FileStream(fi.FullName, FileMode.Open);
                byte[] data;
                // The whole file is read into one buffer sized from its length, so the length must
                // fit in an int.
                int size = (int)fs.Length;
                data = new byte[size];
                fs.Read(data, 0, size);
                fs.Flush();
                fs.Close();
                string cdata = SecurityLib_AES.CryptoUtils.decryptAES(data, AppContext.InstanceAC.PASSWD_MD5_CRYPT);
                return cdata;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Writes one "key value" line per dictionary entry as plain text, to a file named by
        /// getFileName with "_txt_noId" appended. This is the layout measureToLine(StreamReader)
        /// reads back, taking the first line whole and the second space-separated word of each
        /// later line. Each failure kind is reported in the MainPanel info window under its own
        /// prefix and makes the method return false.
        /// </summary>
        public static bool storeMeasureNoID(Dictionary<string, string> d, MainPanel mp)
        {

            // The name has a one-second timestamp, so a second call in the same second for the
            // same login replaces the earlier file, since CreateText overwrites an existing one.
            FileInfo fi2 = new FileInfo(FileUtilsLib.prepareMeasureDataMeasures().FullName + Path.DirectorySeparatorChar + getFileName() + "_txt_noId");
            try
            {
                using (StreamWriter sw = fi2.CreateText())
                {
                foreach (string key in d.Keys)
                {

                    sw.WriteLine(key + " " + d[key]);
                    // Flushing after each entry pushes every line to disk as it is written, so the
                    // lines written before an exception stay in the partly written file.
                    sw.Flush();

                }
                sw.Close();
                }
                return true;
            }
            catch (IOException ex)
            {
                mp.infoWindowAdd("SM, ex1b - io_ex " + ex.Message + " ST: " + ex.StackTrace);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                mp.infoWindowAdd("SM, ex2 - ua_ex"+ex.Message);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                mp.infoWindowAdd("SM, ex3 - s_ex" + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                mp.infoWindowAdd("SM, ex4: " + ex.Message);
                return false;
            }
        }

        public static bool storeMeasure2()
        {
            FileInfo fi = new FileInfo(FileUtilsLib.prepareMeasureDataMeasures().FullName + Path.DirectorySeparatorChar + getFileName());
            XmlDocument doc = new XmlDocument();
            XmlElement measureEl = doc.CreateElement("measure");
            XmlAttribute idAttr = doc.CreateAttribute("id");
            idAttr.Value = "value";
            measureEl.Attributes.Append(idAttr);
            doc.AppendChild(measureEl);
            try
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter xtw = new XmlTextWriter(sw);
                doc.Save(xtw);
                string xml = sw.ToString();
                fi.CreateText();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }


        /// <summary>
        /// Stores one device's reading as encrypted XML named by login and time. The bare name is
        /// put in dmo.FileName before any suffix is added, so when the name is taken and "_" plus
        /// the device ID is appended, FileName still holds the unsuffixed name. Example: login
        /// "abc" at 10:15:30 gives "abc_10h15m30s__" plus day, month and year. If that exists,
        /// device 12345678 goes to the same name plus "_12345678". A later reading of that device
        /// in the same second overwrites the suffixed file.
        /// </summary>
        public static bool storeMeasure(DeviceMO dmo, MainPanel mp)
        {
            string fileNameTemp = getFileName();
            FileInfo fi = new FileInfo(FileUtilsLib.prepareMeasureDataMeasures().FullName + Path.DirectorySeparatorChar + fileNameTemp);
            dmo.FileName = fileNameTemp;
            if (fi.Exists)
                fi = new FileInfo(fi.FullName + "_" + dmo.DeviceID);
            return storeXml(fi, dmo.store(), mp);
        }



        /// <summary>
        /// Joins the raw lines of dataAL, each ended with CRLF, and hands them to
        /// storeCrudeDataContinue for encryption into a "_crude" file. Every item must be a string,
        /// because the foreach cast throws for anything else before anything is written.
        /// </summary>
        public static bool storeCrudeData(ArrayList dataAL)
        {
            string fileNameTemp = getFileName();
            StringBuilder sb;
            FileInfo fi = new FileInfo(FileUtilsLib.prepareMeasureDataMeasures().FullName + Path.DirectorySeparatorChar + fileNameTemp + "_crude");
            // A taken name gets a numeric suffix: "_0" is tried first, then "_1", "_2" and so on.
            // The search stops at index 100 even if that name exists, and FileMode.Create then
            // overwrites it. So with "_0" through "_100" all present, "_100" is replaced.
            if (fi.Exists)
            {
                FileInfo fi2;
                int index = 0;
                fi2 = new FileInfo(fi.FullName + "_" + index);
                while (fi2.Exists && (index < 100))
                    fi2 = new FileInfo(fi.FullName + "_" + ++index);
                fi = fi2;
            }
            sb = new StringBuilder(256);
            foreach (string s in dataAL)
            {
                sb.Append(s+"\r\n");
            }
            return storeCrudeDataContinue(fi, sb.ToString(), false);
        }


        /// <summary>
        /// Prunes this login's saved-state files to the newest three and returns the path prefix
        /// for the next save, without creating any file. The kept FileInfo list, newest first,
        /// becomes AppContext.InstanceAC.SavedStateL.
        /// </summary>
        public static String getOldesMeasureSaveFI_alternative(String fileNameStr)
        {
            DirectoryInfo di = FileUtilsLib.prepareMeasureDataMeasuresSave();
            string measureWithBackupTempFile = di.FullName + Path.DirectorySeparatorChar + fileNameStr + AppContext.STATE_APP_DEV_COUNT_SEPARATOR;
            // Only this login's saves: another login that starts with this one keeps its own.
            FileInfo[] fileList = di.GetFiles(fileNameStr + "_all_*");

            // Negating CompareTo sorts by newest write time first, so index 0 is the most recent
            // save and indexes 3 onward are the oldest.
            Array.Sort(fileList, delegate(FileInfo x, FileInfo y) { return -x.LastWriteTime.CompareTo(y.LastWriteTime); });

            List<FileInfo> tempList = new List<FileInfo>();
            // With fewer than three files, the first index past the end throws and the empty catch
            // stops the copying, keeping only what exists. For example, two files keep two and
            // delete none.
            try
            {
                tempList.Add(fileList[0]);
                tempList.Add(fileList[1]);
                tempList.Add(fileList[2]);
            }
            catch { };

            // Everything after the newest three is deleted outright rather than moved to the
            // trash; with five files, the two oldest go. A Delete failure here is not caught and
            // leaves the method.
            for (int i = 3; i < fileList.Length; i++)
            {
                fileList[i].Delete();
            }
            AppContext.InstanceAC.SavedStateL = tempList;
            return measureWithBackupTempFile;
        }


        private static void deletedSingleMeasureFiles(FileInfo fi)
        {
        }

        /// <summary>
        /// Lists files older than a cutoff of now minus yearsToPast years and monthToPast months.
        /// Files in the save directory are judged by last write time, and files in the measures
        /// directory by last access time. Example: clearSavedData passes 2 and 6, which puts the
        /// cutoff two and a half years back. Only top-level files are listed, and nothing is moved
        /// here; moveFilesToTrash does that.
        /// </summary>
        public static List<FileInfo> getListFilesToBeDeleted(int yearsToPast, int monthToPast)
        {
            DirectoryInfo diSave = FileUtilsLib.prepareMeasureDataMeasuresSave();
            DirectoryInfo diMeasure = FileUtilsLib.prepareMeasureDataMeasures();
            DirectoryInfo diTrash = FileUtilsLib.prepareMeasureDataMeasuresTrash();
            List<FileInfo> ret = new List<FileInfo>();
            FileInfo[] fiL = diSave.GetFiles();
            foreach (FileInfo fi in fiL)
            {
                if (fi.LastWriteTime < DateTime.Now.AddYears(-yearsToPast).AddMonths(-monthToPast))
                {
                    ret.Add(fi);
                }
            }

            fiL = diMeasure.GetFiles();
            foreach (FileInfo fi in fiL)
            {
                if (fi.LastAccessTime < DateTime.Now.AddYears(-yearsToPast).AddMonths(-monthToPast))
                {
                    ret.Add(fi);
                }
            }
            return ret;
        }

        /// <summary>
        /// Empties the trash directory and returns the files that could not be deleted. The result
        /// is null when every deletion succeeded, because deleteFiles creates the list only at the
        /// first failure.
        /// </summary>
        public static List<FileInfo> deleteFilesFromTrash()
        {
            DirectoryInfo diTrash = FileUtilsLib.prepareMeasureDataMeasuresTrash();
            FileInfo[] fiL = diTrash.GetFiles();
            return deleteFiles(fiL);
        }



        #region storing
        /// <summary>
        /// Serializes the document as indented UTF-8 XML, two spaces per level, into memory. It
        /// then encrypts the bytes with encryptAES_raw and the login password hash and replaces the
        /// target using FileMode.Create. Each exception kind is reported in the MainPanel info
        /// window under its own code and becomes false; a file created before a failed write stays
        /// on disk.
        /// </summary>
        public static bool storeXml(FileInfo fi, XmlDocument doc, MainPanel mp)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 2;
                doc.Save(xtw);
                byte[] data = SecurityLib_AES.CryptoUtils.encryptAES_raw(ms.ToArray(), AppContext.InstanceAC.PASSWD_MD5_CRYPT);

                FileStream fs = new FileStream(fi.FullName, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (IOException ex)
            {
                mp.infoWindowAdd("SM, ex1a - io_ex" + ex.Message + " ST: " + ex.StackTrace);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                mp.infoWindowAdd("SM, ex2 - ua_ex" + ex.Message);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                mp.infoWindowAdd("SM, ex3 - s_ex" + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                mp.infoWindowAdd("SM, ex4: " + ex.Message);
                return false;
            }
        }

        static void manageFI()
        {
            FileInfo infoFile = AppContext.InstanceAC.SaveStateFI;
        }

        /// <summary>
        /// Encrypts the text with encryptAES and the login password hash and replaces the file.
        /// Every exception becomes false with no report, so callers learn only success or failure.
        /// </summary>
        public static bool storeCrudeDataContinue(FileInfo file, string str, bool echo)
        {
            try
            {
                byte[] data = SecurityLib_AES.CryptoUtils.encryptAES(str, AppContext.InstanceAC.PASSWD_MD5_CRYPT);
                FileStream fs = new FileStream(file.FullName, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the zip in memory and hands its bytes to Utils.Instance.sendEmail.
        /// stateHolderMy.Report gets a sent or not-sent message only once a zip exists. When the
        /// text export fails, the method returns false and leaves Report as it was. Devices are not
        /// marked exported on this path.
        /// </summary>
        public static bool measuresSimpleToZippedFileEmail(Hashtable htDO, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL, string fileTypeName, StateHolderMy stateHolderMy)
        {
            byte[] data=null;
            if ((data = FileUtils.measuresSimpleToZippedFile(htDO, statusExport, statusExportSingleStatusesMatchL, fileTypeName, stateHolderMy))!=null)
            {
                if (Utils.Instance.sendEmail(data))
                {
                    stateHolderMy.Report = "Email byl odeslán";
                    return true;
                }
                else
                {
                    stateHolderMy.Report = "Email se nepodařilo odeslat";
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Produces a zip holding one text entry named login + fileTypeName + "_" + timestamp +
        /// ".txt", with the timestamp laid out as day_month_year_HHhMMmSSs. The entry is plain
        /// UTF-8 text: the encryption switch used by the file exports is not consulted here. Zip64
        /// is off, so the classic size limits of the zip format apply.
        /// </summary>
        public static byte[] measuresSimpleToZippedFile(Hashtable htDO, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL, string fileTypeName, StateHolderMy stateHolderMy)
        {
            string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;
            MemoryStream ms = new MemoryStream();
            ZipOutputStream zipStream = new ZipOutputStream(ms);
            zipStream.UseZip64 = UseZip64.Off;

            zipStream.PutNextEntry(new ZipEntry(AppContext.InstanceAC.LOGIN_USERNAME + fileTypeName + @"_" + string.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}.txt", System.DateTime.Now)));
           
            // If building the text fails, no archive is made.
            string data = measuresSimpleToSingleFile(htDO, statusExport, statusExportSingleStatusesMatchL, stateHolderMy);
            if (data == null)
            {
                return null;
            }
            byte[] tempBA = System.Text.Encoding.UTF8.GetBytes(data);

            zipStream.Write(tempBA, 0, tempBA.Length);
            zipStream.Flush();
            zipStream.Close();
            // MemoryStream.ToArray still returns the bytes after Close has also closed the memory
            // stream. Reading the bytes only after Close means the archive includes the central
            // directory that Close writes.
            return ms.ToArray();
        }


        /// <summary>
        /// Delegates to the shared ZipCompleteThread field and returns launchObserver's result
        /// unchanged.
        /// </summary>
        public static bool CompleteDataForAnalysisToZip()
        {
            return zipCompleteThreads.launchObserver();
        }

      



        /// <summary>
        /// Writes the simple export as one file named login_fileTypeName_timestamp. The name ends
        /// in ".txt" when encryption is off and ".bin" otherwise. After writing, the file's path
        /// goes into stateHolderMy.Report and the exported devices are marked. Any exception is
        /// logged and gives false. A null text also gives false, without touching Report or device
        /// statuses.
        /// </summary>
        public static bool measuresSimpleToSingleFile(Hashtable htDO, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL, string fileTypeName, StateHolderMy stateHolderMy)
        {
            string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;
            try
            {
                // The file is created before the text is built, so the timestamp in its name marks
                // the start of the export.
                using (FileStream fs = new FileStream(FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar +
                                                loginNameTemp + "_" +
                                                fileTypeName + "_" +
                                                String.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", System.DateTime.Now) + (isEncryptionOff() ? ".txt": ".bin"), FileMode.Create))
                {
                string data = measuresSimpleToSingleFile(htDO, statusExport, statusExportSingleStatusesMatchL, stateHolderMy);
                if (data != null)
                {
                    byte[] tempBA = doEncryptIfOn(data);
                    fs.Write(tempBA, 0, tempBA.Length);
                    fs.Flush();
                    fs.Close();
                    // fs.Name is still readable after Close, so the full path of the written file
                    // becomes the report.
                    stateHolderMy.Report = fs.Name;
                    // Statuses change only after the bytes are written and the stream is closed,
                    // so a failure earlier leaves every device eligible for the next export.
                    setDmoExported(htDO, statusExport);
                    return true;
                }
                }

            }
            catch (Exception ex)
            {
                FileUtilsLib.logMeasureApp("single file export: " + ex.Message);
            }
            return false;
           

        }

        /// <summary>
        /// Builds the export text shared by the single-file and zip paths. First comes a header
        /// line for each DeviceCodesD type that occurs among pending devices of htDO. Then comes
        /// one row per device of the controller's full table, in address order. Rows come from
        /// ControllContext.InstanceCC.AllDevicesDMO_HT, not from htDO, which only decides which
        /// headers appear. On any exception the method logs and returns null.
        /// </summary>
        public static string measuresSimpleToSingleFile(Hashtable htDO, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL, StateHolderMy stateHolderMy)
        {
            Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;
            Hashtable htAllDevices = ControllContext.InstanceCC.AllDevicesDMO_HT;

            string line ;
            AppContext.ValidateDeviceStatusToExport validateF=null;
            // With no status list, a device qualifies only when its status value is below
            // statusExport. With a list, a device whose status is in the list qualifies as well.
            // Example: a list holding one status above the threshold also brings in devices in
            // that status.
            if (statusExportSingleStatusesMatchL == null || statusExportSingleStatusesMatchL.Count == 0)
            {
                validateF = isDeviceForExport;
            }
            else
            {
                validateF = isDeviceForExport_distinct;
            }
            

            
            try
            {
                StringBuilder sb = new StringBuilder();
                List<string> deviceIDIsA = getDeviceTypeIdsInExport(htDO, statusExport);
                // store of devices
                foreach (string deviceID in AppContext.InstanceAC.DeviceCodesD.Keys)
                {
                    if (deviceIDIsA.Contains(deviceID))
                    {
                        // Each header line reads: type ID, the fixed column titles from
                        // printFileHeader, then each measurement code of that type, all
                        // ";"-separated. measureToLine writes its values in this same code order.
                        string[] devCodesFromFile = AppContext.InstanceAC.DeviceCodesD[deviceID];
                        sb.Append(deviceID + " ; ");
                        printFileHeader(sb);
                        foreach (string code in devCodesFromFile)
                        {
                            sb.Append(code + " ; ");
                        }
                        sb.Append("\r\n");
                    }
                }
                List<DictionaryEntry> htAddrAllLocationSortedAL = Utils.sortAddressMODictionary(htAMORFLocation);
                // Progress counts locations, not devices. TotalCount is the number of address
                // entries, CurrentCount rises once per entry checked, and the exported count rises
                // only for rows written. This method does not reset CurrentCount, unlike the
                // multiple-file export.
                stateHolderMy.TotalCount = htAddrAllLocationSortedAL.Count;
                foreach (DictionaryEntry de in htAddrAllLocationSortedAL)
                {
                    // Each location key is a device ID that indexes the full device table. The
                    // device's own ID then indexes the location table again to get its address.
                    DeviceMO dmo = (DeviceMO)htAllDevices[de.Key];
                    if (validateF(dmo.MeasureStatus, statusExport, statusExportSingleStatusesMatchL))
                    {
                        // Devices whose type maps to a known code list, directly or through
                        // getIfModifiedID, get their values in code order. All others get the
                        // generic "code : value" row.
                        if (!string.IsNullOrEmpty(dmo.DeviceType) && !string.IsNullOrEmpty(ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, AppContext.InstanceAC.DeviceCodesD)))
                        {
                                line = measureToLine((AddrMO)htAMORFLocation[dmo.DeviceID], dmo);
                        }
                        else
                        { 
                            line = measureToLineUnknownDevice((AddrMO)htAMORFLocation[dmo.DeviceID], dmo);
                        }
                        sb.Append(line+"\r\n");
                        stateHolderMy.incExportedCount();
                    }
                    stateHolderMy.incCurrentCount();
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                FileUtilsLib.logMeasureApp("export text: " + ex.Message + "\r\n" + ex.StackTrace);
            }

            return null;
        }

        //using encryption
        private static byte[] doEncryptIfOn(string data)
        {
            // Returns plain UTF-8 bytes when the switch is on, and otherwise encryptAES output
            // with the login password hash. Callers pick ".txt" or ".bin" from the same
            // isEncryptionOff check, so the extension matches the content.
            return (isEncryptionOff() ? System.Text.Encoding.UTF8.GetBytes(data)
                        : SecurityLib_AES.CryptoUtils.encryptAES(data.ToString(), AppContext.InstanceAC.PASSWD_MD5_CRYPT));
        }

        
        private static bool isEncryptionOff()
        {
            // Reads the Checked state of AppContext's TurnEncryptionOffByMeasure anew on every
            // call.
            return AppContext.InstanceAC.TurnEncryptionOffByMeasure.Checked;
        }

        /// <summary>
        /// Marks devices in htDO as exported. A device changes to Exported only when its status
        /// value is below statusExport and its status is NotMeasured or Manual; other statuses
        /// under the threshold are kept. Devices included only through the extra status list are
        /// not changed here.
        /// </summary>
        private static void setDmoExported(Hashtable htDO, MeasureStatus statusExport)
        {
            foreach (DeviceMO dmo in htDO.Values)
            {
                if ((int)dmo.MeasureStatus < (int)statusExport)// Exporting the others, as they were
                {
                    if (dmo.MeasureStatus == MeasureStatus.NotMeasured || dmo.MeasureStatus == MeasureStatus.Manual)
                    {
                        dmo.MeasureStatus = MeasureStatus.Exported;
                    }
                }
            }
        }

        /// <summary>
        /// Returns each distinct DeviceType among htDO devices whose status value is below
        /// statusExport, in Hashtable enumeration order. The Contains check keeps duplicates out,
        /// so a null type can be added once.
        /// </summary>
        private static List<string> getDeviceTypeIdsInExport(Hashtable htDO, MeasureStatus statusExport)
        {
            List<string> ret = new List<string>();
            foreach (DeviceMO dmo in htDO.Values)
            {
                if ((int)dmo.MeasureStatus < (int)statusExport && (!ret.Contains(dmo.DeviceType)))// Exporting the others, as they were
                {
                    ret.Add(dmo.DeviceType);
                }
            }
            return ret;
        }
       
        /// <summary>
        /// Has the ValidateDeviceStatusToExport signature so it can be swapped with the _distinct
        /// variant; the status list parameter is ignored here.
        /// </summary>
        private static bool isDeviceForExport(MeasureStatus deviceStatus, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL)
        {
            return (int)deviceStatus < (int)statusExport;
        }

        private static bool isDeviceForExport_distinct(MeasureStatus deviceStatus, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL)
        {
            // The threshold test runs first, so the list is searched only for statuses at or above
            // statusExport. The list must not be null; the callers choose this variant only when
            // the list has entries.
            return (int)deviceStatus < (int)statusExport || statusExportSingleStatusesMatchL.Contains(deviceStatus);
        }


        /// <summary>
        /// Writes a service report for every htDO device except NotMeasured and NotDefined ones: a
        /// header line, then one serviceInfoToLine row per device in Hashtable order. The file is
        /// always encrypted and named ".bin", whatever the encryption switch says, and no status is
        /// changed. Exceptions are logged and give false.
        /// </summary>
        public static bool measuresServiceToSingleFile(Hashtable htDO, string fileTypeName)
        {
            Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;
            string line;
            string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;
            try
            {
                using (FileStream fs = new FileStream(FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar +
                                                loginNameTemp + "_" +
                                                fileTypeName + "_" +
                                                String.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", System.DateTime.Now) + ".bin", FileMode.Create))
                {
                StringBuilder sb = new StringBuilder();
                printServiceFileHeader(sb);
                // Ends the header line, which printServiceFileHeader leaves open after its last
                // separator.
                sb.Append("\r\n");
                foreach (DeviceMO dmo in htDO.Values)
                {
                    if (dmo.MeasureStatus == MeasureStatus.NotMeasured || dmo.MeasureStatus == MeasureStatus.NotDefined)
                    { 
                        continue;
                    }
                    line = serviceInfoToLine(dmo);
                    sb.Append(line + "\r\n");

                }
                byte[] tempBA = SecurityLib_AES.CryptoUtils.encryptAES(sb.ToString(), AppContext.InstanceAC.PASSWD_MD5_CRYPT);
                fs.Write(tempBA, 0, tempBA.Length);
                fs.Flush();
                fs.Close();
                return true;
                }
            }
            catch (Exception ex)
            {
                FileUtilsLib.logMeasureApp("service export: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes one file per device type instead of one combined file. Devices are checked in
        /// address order, with the same validator choice as the single-file export. Each new type
        /// opens its stream and starts its text with a header line, and every qualifying device
        /// adds a row to its type's text. After the loop each text is written, encrypted or not, to
        /// its stream. The file names then go to stateHolderMy.Report, and the devices are marked
        /// exported.
        /// </summary>
        public static bool measuresSimpleToMultipleFile(Hashtable htDO, MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL, string fileTypeName, StateHolderMy stateHolderMy)
        {
            Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;
            Hashtable htAllDevices = ControllContext.InstanceCC.AllDevicesDMO_HT;
            string line;
            string dateFormat = dateFormatFileName();
            string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;
            Hashtable htFileStreamHT = new Hashtable();
            Hashtable htStringBuilderHT = new Hashtable();
            AppContext.ValidateDeviceStatusToExport validateF = null;
            if (statusExportSingleStatusesMatchL == null || statusExportSingleStatusesMatchL.Count == 0)
            {
                validateF = isDeviceForExport;
            }
            else
            {
                validateF = isDeviceForExport_distinct;
            }
            

            try
            {
                StringBuilder sb = new StringBuilder();
                List<DictionaryEntry> htAddrAllLocationSortedAL = Utils.sortAddressMODictionary(htAMORFLocation);
                stateHolderMy.TotalCount = htAddrAllLocationSortedAL.Count;
                stateHolderMy.CurrentCount = 0;
                foreach (DictionaryEntry de in htAddrAllLocationSortedAL)
                {
                    DeviceMO dmo = (DeviceMO)htAllDevices[de.Key];
                    if (validateF(dmo.MeasureStatus, statusExport, statusExportSingleStatusesMatchL))
                    {
                        sb.Remove(0, sb.Length);
                        if (!htFileStreamHT.ContainsKey(dmo.DeviceType))
                        {
                            // One FileStream per device type is opened here with FileMode.Create,
                            // before any data is known. It stays open until the write loop after
                            // all devices are processed, or until the catch closes it.
                            htFileStreamHT.Add(dmo.DeviceType, getFileName(dateFormat, loginNameTemp, dmo.DeviceType, fileTypeName));
                            htStringBuilderHT.Add(dmo.DeviceType, new StringBuilder(1024));
                            ((StringBuilder)htStringBuilderHT[dmo.DeviceType]).Append(dmo.DeviceType + " ; ");
                            printFileHeader(((StringBuilder)htStringBuilderHT[dmo.DeviceType]));
                                // If the type maps to a code list, the header ends with those
                                // codes so each column lines up with the values measureToLine
                                // writes. Otherwise the header stops after the fixed columns, and
                                // rows of that type use the "code : value" layout.
                                if (!string.IsNullOrEmpty(ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, AppContext.InstanceAC.DeviceCodesD)))
                                {
                                    string devID = ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, AppContext.InstanceAC.DeviceCodesD);
                                    string[] devCodesFromFile = AppContext.InstanceAC.DeviceCodesD[devID];
                                    {
                                        foreach (string code in devCodesFromFile)
                                        {
                                            ((StringBuilder)htStringBuilderHT[dmo.DeviceType]).Append(code + " ; ");
                                        }
                                        ((StringBuilder)htStringBuilderHT[dmo.DeviceType]).Append("\r\n");
                                    }


                                }
                                else
                                {
                                    ((StringBuilder)htStringBuilderHT[dmo.DeviceType]).Append("\r\n");
                                }
                        }

                        // The row layout is chosen per device, but the text it joins is keyed by
                        // the device's own type, so all devices of one type share one file.
                        if (!string.IsNullOrEmpty(dmo.DeviceType) && !string.IsNullOrEmpty(ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, AppContext.InstanceAC.DeviceCodesD)))
                        {
                                line = measureToLine((AddrMO)htAMORFLocation[dmo.DeviceID], dmo);
                        }
                        else
                        {
                            line = measureToLineUnknownDevice((AddrMO)htAMORFLocation[dmo.DeviceID], dmo);
                        }
                        ((StringBuilder)htStringBuilderHT[dmo.DeviceType]).Append(line + "\r\n");
                        stateHolderMy.incExportedCount();
                    }
                    stateHolderMy.incCurrentCount();
                }

                StringBuilder reportSB = new StringBuilder();
                // Files are written only here, once all rows exist; until then each stream opened
                // with FileMode.Create holds an empty file. Report lists each full path followed
                // by ", ", so it ends with that separator.
                foreach (string deviceType in htFileStreamHT.Keys)
                {
                    FileStream tempFS = (FileStream)htFileStreamHT[deviceType];
                    byte[] tempBA = doEncryptIfOn(((StringBuilder)htStringBuilderHT[deviceType]).ToString());
                    tempFS.Write(tempBA, 0, tempBA.Length);
                    tempFS.Flush();

                    if (tempFS != null)
                    {
                        tempFS.Close();
                    }
                    reportSB.Append(tempFS.Name).Append(", ");
                }
                stateHolderMy.Report = reportSB.ToString();
                setDmoExported(htDO, statusExport);
                return true;
            }
            catch (Exception ex)
            {
                // On failure every opened stream is closed. Files already created stay on disk,
                // empty or written, and no device status changes.
                foreach (FileStream openFS in htFileStreamHT.Values)
                {
                    openFS.Close();
                }
                return false;
            }
        }

        /// <summary>
        /// Writes the bytes unchanged, replacing any existing file; any exception gives false.
        /// </summary>
        public static bool storeBytes(FileInfo fi, byte[] data)
        {
            try
            {
                FileStream fs = new FileStream(fi.FullName, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The arrays are equal only when they have the same length and the same byte at every
        /// index. Two empty arrays compare equal, and a null argument throws.
        /// </summary>
        public static bool compareByteA(byte[] ba1, byte[] ba2)
        {
            if (ba1.Length != ba2.Length)
            {
                return false;
            }
            for (int i = 0; i < ba2.Length; i++)
            {
                if (ba1[i] != ba2[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Writes the reduced export. For each address in htAMO it writes the name block, then a
        /// section per device type, holding rows only for devices whose status value is below
        /// Exported. Codes and column order come from DeviceReducedCodesD rather than DeviceCodesD.
        /// The whole text is encrypted into one ".bin" file with "_redukovana_" in its name. No
        /// status is changed, and any exception gives false.
        /// </summary>
        public static bool reducedMeasureToSingleFile(Hashtable htDO, Hashtable htAMO)
        {

            Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;
            string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;
            try
            {
                FileStream  fs = new FileStream(FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName +
                                                Path.DirectorySeparatorChar + loginNameTemp + "_redukovana_" +
                                                String.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", System.DateTime.Now) + ".bin", 
                                                FileMode.Create);

                // There is one builder per known type plus the unknown bucket. Each builder is
                // filled for one address, copied into EntireSB and cleared, so the same builders
                // are reused address by address.
                Dictionary<string, StringBuilder> htTypeToSB = new Dictionary<string, StringBuilder>();
                foreach (string devTypeID in AppContext.InstanceAC.DeviceCodesD.Keys)
                {
                    htTypeToSB.Add(devTypeID, new StringBuilder());
                }
                htTypeToSB.Add(AppContext.DEVICE_TYPE_UNKNOWN, new StringBuilder());
                Dictionary<string, string[][]> reducedMeasureNamesMap = AppContext.InstanceAC.DeviceReducedCodesD;
                StringBuilder EntireSB = new StringBuilder();
                bool oneLinePrinted = false;
                StringBuilder sbTemp;
                foreach (AddrMO amo in htAMO.Values)
                {
                    foreach (string deviceID in amo.DevicesHT.Keys)
                    {
                        // htAMO lists device IDs per address, and each must be present in htDO.
                        // Otherwise dmo is null, the next step throws, and the export returns
                        // false.
                        DeviceMO dmo = (DeviceMO)htDO[deviceID];
                        // A versioned type is kept under its base type, an unknown one under "?????".
                        string devType = ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, reducedMeasureNamesMap) ?? AppContext.DEVICE_TYPE_UNKNOWN;
                        if ((int)dmo.MeasureStatus < (int)MeasureStatus.Exported)
                            {
                                // An empty builder means this type has no rows yet for the current
                                // address, so its header is printed first. The name block goes
                                // into the file once per address, ahead of its first type.
                                if (string.IsNullOrEmpty(htTypeToSB[devType].ToString()))
                                {
                                    printUserInfo(devType, reducedMeasureNamesMap[devType], htTypeToSB[devType]);
                                }

                                if ((sbTemp = htTypeToSB[devType]) != null)
                                {
                                    // A type whose reduced code list is null is written like an
                                    // unknown device: "?????", the ID, then every stored value in
                                    // dictionary order without code names.
                                    if (string.Compare(devType, AppContext.DEVICE_TYPE_UNKNOWN, true) == 0 || reducedMeasureNamesMap[devType] == null)
                                    {
                                        sbTemp.Append("????? ; ");
                                        sbTemp.Append(dmo.DeviceID + " ; ");
                                        foreach (string value in dmo.MeasureValues.Values)
                                        {
                                            sbTemp.Append(value + " ; ");
                                        }
                                    }
                                    else
                                    {
                                        // Known types write their values in the order of the
                                        // reduced code list, reading key[0] of each entry. This
                                        // lines the row up with the "code(desc)" header that
                                        // printUserInfo writes.
                                        sbTemp.Append(dmo.DeviceType + " ; ");
                                        Dictionary<string, string> measureValues = dmo.MeasureValues;
                                        foreach (string[] key in reducedMeasureNamesMap[devType])
                                        {
                                            // A code the reading lacks, as in a manual reading,
                                            // leaves an empty cell.
                                            sbTemp.Append((measureValues.ContainsKey(key[0]) ? measureValues[key[0]] : "") + " ; ");
                                        }
                                    }
                                    sbTemp.Append("\r\n");
                                }
                                else
                                {
                                    FileUtilsLib.logMeasureApp("reduced export, unknown device: " +dmo.DeviceID);
                                }
                            }

                    }//end device types
                    foreach (StringBuilder sb in htTypeToSB.Values)
                    {
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            if (!oneLinePrinted)
                            {
                                printUserInfo_only(amo, EntireSB);
                                EntireSB.Append("\r\n");
                            }
                            oneLinePrinted = true;
                            EntireSB.Append(sb);
                            // Setting Length to 0 empties the builder, so the empty-builder check
                            // above prints the type header again at the next address that has
                            // devices of this type.
                            sb.Length = 0;
                        }
                    }
                    if (oneLinePrinted)
                    {
                        // A blank line closes each address that produced output, keeping it apart
                        // from the next address's name block.
                        EntireSB.Append("\r\n");
                        oneLinePrinted = false;
                    }

                }

                byte[] dataEnc = SecurityLib_AES.CryptoUtils.encryptAES(EntireSB.ToString(), AppContext.InstanceAC.PASSWD_MD5_CRYPT);
                fs.Write(dataEnc, 0, dataEnc.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Writes a custom binary export of htDO, htAMO and the location table through
        /// SerializeMethods_CustomBinary. Encryption here follows EncryptionOffByInputFile rather
        /// than the measure switch. When it is set, the raw bytes go to a ".bin2" file; otherwise
        /// the encryptAES_raw output goes to ".bin". The path goes to Report. On failure the error
        /// is logged and shown in a message box, and false is returned.
        /// </summary>
        public static bool exportBinaryManageApp(Hashtable htDO, Hashtable htAMO, StateHolderMy stateHolderMy)
        {
            SerializeMethods_CustomBinary serBin = new SerializeMethods_CustomBinary();
            using (MemoryStream mStream = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(mStream))
            {
                try
                {
                    Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;

                    // A zero byte reserves position 0. After serialization, the byte at offset 1
                    // (the first byte the serializer wrote) is read back and copied over it. So
                    // the leading byte of the stream equals the second byte, and the stream is
                    // left at position 1.
                    bw.BaseStream.WriteByte(0);//version
                    serBin.serialize(bw, htDO, htAMO, htAMORFLocation);
                    bw.BaseStream.Position = 1;
                    int readByte = bw.BaseStream.ReadByte();
                    bw.BaseStream.Position = 0;
                    bw.Write((byte)readByte);
                    bw.Flush();

                    byte[] dataEncr;
                    string extension;
                    if (AppContext.InstanceAC.EncryptionOffByInputFile)
                    {
                        dataEncr = serBin.getBytesFromStrem(mStream);
                        extension = ".bin2";
                    }
                    else
                    {
                        dataEncr = SecurityLib_AES.CryptoUtils.encryptAES_raw(serBin.getBytesFromStrem(mStream), AppContext.InstanceAC.PASSWD_MD5_CRYPT);
                        extension = ".bin";
                    }


                    // Closing the writer also closes mStream, which is safe here because the bytes
                    // were already taken out.
                    bw.Close();

                    string loginNameTemp = AppContext.InstanceAC.LOGIN_USERNAME;

                    string fileName = FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar +
                                            loginNameTemp + "_spravcovska_" +
                                            String.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", System.DateTime.Now) + extension;
                    using (BinaryWriter bw2 = new BinaryWriter(File.Open(fileName, FileMode.Create)))
                    {
                        bw2.Write(dataEncr);
                        bw2.Flush();
                        bw2.Close();
                    }
                    stateHolderMy.Report = fileName;
                }
                catch (Exception ex)
                {
                    FileUtilsLib.logMeasureApp("Custom binary serialization: " + ex.Message + "\r\n" + ex.StackTrace);
                    MessageBox.Show(LangTags.SavingDataFailed + ex.Message);
                    return false;
                }
            }
            return true;
        }

        #region private_methods
        static string dateFormatFileName()
        {
            // Timestamp for export names: day_month_year, then hours, minutes and seconds marked
            // by literal h, m and s, so 14:38:25 ends in "14h38m25s".
            return String.Format("{0:dd_MM_yyyy_HH\\hmm\\mss\\s}", System.DateTime.Now);
        }

        /// <summary>
        /// Opens the export file for one type, not just its name:
        /// login_type_fileTypeName__timestamp, ending in ".txt" or ".bin" by the encryption switch.
        /// The unknown-type constant is replaced by DEVICE_MEASURE_MANUAL in the name.
        /// FileMode.Create replaces a same-named file, and the caller owns the returned stream and
        /// must close it.
        /// </summary>
        static FileStream getFileName(string dateFormat, string loginNameTemp, string devType, string fileTypeName)
        {
            return new FileStream(FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar + loginNameTemp +
                                     "_" + (devType.CompareTo(AppContext.DEVICE_TYPE_UNKNOWN) == 0 ? AppContext.DEVICE_MEASURE_MANUAL : devType) + "_" + fileTypeName +
                                     "__" + dateFormat + (isEncryptionOff() ? ".txt" : ".bin"), FileMode.Create);
        }

        static StreamWriter getFileNameTxt(string dateFormat, string loginNameTemp, string devType)
        {
            // Uses the same naming without fileTypeName and ends in "_text.txt". The caller must
            // close the returned StreamWriter.
            return new StreamWriter(FileUtilsLib.prepareMeasureDataMeasuresExport_NEW().FullName + Path.DirectorySeparatorChar + loginNameTemp +
                                     "_" + (devType.CompareTo(AppContext.DEVICE_TYPE_UNKNOWN) == 0 ? AppContext.DEVICE_MEASURE_MANUAL : devType) + "_" + dateFormat + "_text.txt");
        }

        static void printFileHeader(StringBuilder sb)
           {
            // Fixed column titles of the simple exports, each followed by a separator. The caller
            // adds the leading type cell, then the trailing codes and line break.
            sb.Append(LangTags.FactoryNumber + " ; ");
            sb.Append(LangTags.DeviceType + " ; ");
            sb.Append(LangTags.RadioAddress + " ; ");
            sb.Append(LangTags.TypeDefined + "; ");
            sb.Append(LangTags.Date + " ; ");

            sb.Append(LangTags.FirstName + " ; ");
            sb.Append(LangTags.LastName + " ; ");
            sb.Append(LangTags.Floor + " ; ");
            sb.Append(LangTags.FlatNumS + " ; ");

            sb.Append(LangTags.Street + " ; ");
            sb.Append(LangTags.HouseNum + " ; ");
            sb.Append(LangTags.Area + " ; ");
            sb.Append(LangTags.City + " ; ");
        }

        static void printUserInfo(string deviceType, string[][] codesAndDesc, StringBuilder sb)
        {
            // The device-type code header; the flat's name block is printed by printUserInfo_only.
            sb.Append(deviceType + "(typ) ; ");
            // Each code entry needs at least two elements: entry[0] is the code and entry[1] its
            // description, written as "code(desc)". For example, {"1.8.0", "total"} gives
            // "1.8.0(total) ; ". A null list writes a generic placeholder header instead.
            if (codesAndDesc == null)
            {
                sb.Append(LangTags.FactoryNumber + " ; " + LangTags.Values +" ...");
            }
            else
            {
                foreach (string[] str in codesAndDesc)
                {
                    sb.Append(str[0] + "(" + str[1] + ") ; ");
                }
            }
            sb.Append("\r\n");
        }

        static void printUserInfoReduced(AddrMO addrMO, string deviceType, string[][] codesAndDesc, StringBuilder sb, bool printName)
        {
            // Same type header as printUserInfo, optionally preceded by a line of the eight name
            // and address cells when printName is true.
            if (printName)
            {
                sb.Append(addrMO.FirstName + " ; ");
                sb.Append(addrMO.LastName + " ; ");
                sb.Append(addrMO.FloorNumber + " ; ");
                sb.Append(addrMO.FlatNumber + " ; ");
                sb.Append(addrMO.StreetName + " ; ");
                sb.Append(addrMO.StreetNumber + " ; ");
                sb.Append(addrMO.Town + " ; ");
                sb.Append(addrMO.City + " ; ");
                sb.Append("\r\n");
            }
            sb.Append(deviceType + "(typ) ; ");
            if (codesAndDesc == null)
            {
                sb.Append(LangTags.FactoryNumber + " ; " + LangTags.Values + " ...");
            }
            else
            {
                foreach (string[] str in codesAndDesc)
                {
                    sb.Append(str[0] + "(" + str[1] + ") ; ");
                }
            }
            sb.Append("\r\n");
        }

        static void printUserInfo_only(AddrMO addrMO, StringBuilder sb)
        {
                // Writes the eight address cells, each followed by " ; ", with no line break, so
                // the caller decides what follows. serviceInfoToLine continues the same row with
                // status cells.
                sb.Append(addrMO.FirstName + " ; ");
                sb.Append(addrMO.LastName + " ; ");
                sb.Append(addrMO.FloorNumber + " ; ");
                sb.Append(addrMO.FlatNumber + " ; ");
                sb.Append(addrMO.StreetName + " ; ");
                sb.Append(addrMO.StreetNumber + " ; ");
                sb.Append(addrMO.Town + " ; ");
                sb.Append(addrMO.City + " ; ");
        }


        /// <summary>
        /// Builds one row in step with printFileHeader. The row holds: an empty cell under the type
        /// cell, the device ID, the type, an empty cell, MeasureType, the date, the eight address
        /// cells, then one cell per code of the mapped type. When NewDeviceID is set, it is added
        /// to the ID in parentheses, e.g. "123( 456 )". A code the reading lacks leaves an empty
        /// cell, so later columns stay aligned.
        /// </summary>
        static string measureToLine(AddrMO addrMO, DeviceMO dmo)
        {
            Dictionary<string, string> measureValues = dmo.MeasureValues;
            string tempDeviceId = null;
            if (string.IsNullOrEmpty(dmo.NewDeviceID))
            {
                tempDeviceId = dmo.DeviceID;
            }
            else
            {
                tempDeviceId = dmo.DeviceID + "( " + dmo.NewDeviceID + " )";
            }
            string timeDateStr = Utils.getTimeDateToStr(dmo.DateTimeO);
            string ID = ControllContext.InstanceCC.getIfModifiedID(dmo.DeviceType, AppContext.InstanceAC.DeviceCodesD);
            // The type must map to a DeviceCodesD entry; callers check getIfModifiedID first,
            // since an unmapped type would make this indexer throw.
            string[] measureAIds = AppContext.InstanceAC.DeviceCodesD[ID];

            StringBuilder sb = new StringBuilder();
            sb.Append(" ; " + tempDeviceId + " ; ");
            sb.Append(dmo.DeviceType + " ; ");
            sb.Append(" ; ");// type defined
            sb.Append(dmo.MeasureType + " ; ");
            sb.Append(Utils.getTimeDateToStr(dmo.DateTimeO) + " ; ");
            sb.Append(addrMO.FirstName + " ; ");
            sb.Append(addrMO.LastName + " ; ");
            sb.Append(addrMO.FloorNumber + " ; ");
            sb.Append(addrMO.FlatNumber + " ; ");
            sb.Append(addrMO.StreetName + " ; ");
            sb.Append(addrMO.StreetNumber + " ; ");
            sb.Append(addrMO.Town + " ; ");
            sb.Append(addrMO.City + " ; ");
            // When hideUnits is set, splitting on '*' keeps only the number, so "000123.4*m3"
            // becomes "000123.4". A value without '*' is written unchanged.
            bool hideUnits = AppContext.InstanceAC.HideUnitsInExport;
            foreach (string mId in measureAIds)
            {
                if (measureValues.ContainsKey(mId))
                {
                    //mId like 000000*m3
                    sb.Append(hideUnits ? measureValues[mId].Split('*')[0] : measureValues[mId]);
                }
                sb.Append(" ; ");
            }
            
            return sb.ToString();

        }

        /// <summary>
        /// Row for devices with no known code list. It has the same leading cells as measureToLine,
        /// but the ID is never combined with NewDeviceID. The values follow as "code : value" pairs
        /// in dictionary order, so their columns vary from device to device.
        /// </summary>
        static string measureToLineUnknownDevice(AddrMO addrMO, DeviceMO dmo)
        {
            Dictionary<string, string> measureValues = dmo.MeasureValues;
            string tempDeviceId = dmo.DeviceID;
            string timeDateStr = Utils.getTimeDateToStr(dmo.DateTimeO);
            // The row shows "?????" as the type; the device keeps its own type, which the per-type
            // builders and file names are keyed on.
            string deviceType = AppContext.DEVICE_TYPE_UNKNOWN;

            StringBuilder sb = new StringBuilder();
            sb.Append(" ; ");
            sb.Append(tempDeviceId + " ; ");
            sb.Append(deviceType + " ; ");
            sb.Append(" ; ");// type defined
            sb.Append(dmo.MeasureType + " ; ");
            sb.Append(Utils.getTimeDateToStr(dmo.DateTimeO) + " ; ");
            sb.Append(addrMO.FirstName + " ; ");
            sb.Append(addrMO.LastName + " ; ");
            sb.Append(addrMO.FloorNumber + " ; ");
            sb.Append(addrMO.FlatNumber + " ; ");
            sb.Append(addrMO.StreetName + " ; ");
            sb.Append(addrMO.StreetNumber + " ; ");
            sb.Append(addrMO.Town + " ; ");
            sb.Append(addrMO.City + " ; ");
            foreach (string key in measureValues.Keys)
            {
                {
                    sb.Append(key + " : " + measureValues[key] + " ; ");
                }
            }

            return sb.ToString();

        }

        /// <summary>
        /// Joins a "key value" text file into one tab-separated line. The first line is kept whole,
        /// and each later line adds a tab and its second space-separated word; lines with fewer
        /// than two words add nothing. Example: "X", "1.8.0 12.5*m3" and "0.9.2" give "X\t12.5*m3".
        /// An empty reader gives an empty string.
        /// </summary>
        static string measureToLine(StreamReader tempSR)
        {
            string tempLine;
            StringBuilder sb = new StringBuilder();
            
            tempLine = tempSR.ReadLine();
            sb.Append(tempLine);
            while ((tempLine = tempSR.ReadLine()) != null)
            {
                string[] splittedStr = tempLine.Split(' ');
                if (splittedStr.Length >= 2)
                {
                    sb.Append("\t" + splittedStr[1]);
                }
            }
            return sb.ToString();
        }

        static string measureCodesToLine(Hashtable tempHT)
        {
            StringBuilder sb = new StringBuilder();
            // A fixed label comes first, then each key with a leading tab. The label's own tab
            // puts two tabs before the first key, and the keys follow Hashtable order.
            sb.Append("kody mereni\t");
            
            foreach(string key in tempHT.Keys)
            {
                sb.Append("\t" + key);
            }
            return sb.ToString();
        }
     
           static void printServiceFileHeader(StringBuilder sb)
           { 
               // Column titles of the service export. Unlike printFileHeader, there is no radio
               // address or date column, and the titles for status, attempts, time difference,
               // failed commands, errors and influence attempts follow the address.
               sb.Append(LangTags.FactoryNumber + " ; ");
               sb.Append(LangTags.DeviceType + " ; ");
               sb.Append(LangTags.TypeDefined + "; ");

               sb.Append(LangTags.FirstName + " ; ");
               sb.Append(LangTags.LastName + " ; ");
               sb.Append(LangTags.Floor + " ; ");
               sb.Append(LangTags.FlatNumS + " ; ");

               sb.Append(LangTags.Street + " ; ");
               sb.Append(LangTags.HouseNum + " ; ");
               sb.Append(LangTags.Area + " ; ");
               sb.Append(LangTags.City + " ; ");
                sb.Append(LangTags.DeviceState + " ; ");
                sb.Append(LangTags.CommunicationTries + " ; ");
                sb.Append(LangTags.TooBigTimeDiffExplanation + " ; ");
                sb.Append(LangTags.FailedCommand + " ; ");
                sb.Append(LangTags.DeviceErrors + " ; ");
                sb.Append(LangTags.PossibleInfluenceTries + " ; ");
           }



           static string serviceInfoToLine(DeviceMO dmo)
           {
               // Builds one service row: ID, type, MeasureType, the address cells when the device
               // has a location entry, then the status text and the attempt count.
               Hashtable htAMORFLocation = ControllContext.InstanceCC.AllDevicesLocationHT;
               StringBuilder sb = new StringBuilder();

               sb.Append(dmo.DeviceID).Append(" ; ");
               sb.Append(dmo.DeviceType).Append(" ; ");
               sb.Append(dmo.MeasureType).Append(" ; ");

               if (htAMORFLocation.Contains(dmo.DeviceID))
               {                 
                   AddrMO addrMO = (AddrMO)htAMORFLocation[dmo.DeviceID];
                   printUserInfo_only(addrMO, sb);
               }
               sb.Append(AppContext.InstanceAC.getStatusText(dmo.MeasureStatus)).Append(" ; ");
               sb.Append(dmo.AttemptsNumber).Append(" ; ");
               // The time cell shows whether TimeGreatDifferenceVal is nonzero, then whether it is
               // nonzero while TimeGreatDifference is false. Examples: 5 and false give "Ano (5)
               // (Ano) ; ", 5 and true give "Ano (5) (Ne) ; ", and 0 gives "Ne () (Ne) ; ".
               sb.Append(dmo.TimeGreatDifferenceVal != 0 ? "Ano (" + dmo.TimeGreatDifferenceVal + ")" : "Ne ()").Append(dmo.TimeGreatDifferenceVal != 0 && !dmo.TimeGreatDifference ? " (Ano)" : " (Ne)").Append(" ; ");

               // Each of the three past lists is written only when it exists and has entries,
               // joined by listToStr.
               if (dmo.FailCmdD_past != null && dmo.FailCmdD_past.Count > 0)
               {
                   listToStr(sb, dmo.FailCmdD_past);
               }
               if (dmo.ErrCodesD_past != null && dmo.ErrCodesD_past.Count > 0)
               {
                   listToStr(sb, dmo.ErrCodesD_past);
               }
               if (dmo.ErrUserManipD_past != null && dmo.ErrUserManipD_past.Count > 0)
               {
                   listToStr(sb, dmo.ErrUserManipD_past);
               }
              
               return sb.ToString();
           }

           private static void listToStr(StringBuilder sb, Dictionary<eCommand,object> dict)
           {
               // Writes each command's description from AppContext.RedasCmdDesc followed by ", ".
               // The last two characters are cut when there was at least one entry, so two
               // commands give "A, B".
               foreach (eCommand cmd in dict.Keys)
               {
                   sb.Append(AppContext.RedasCmdDesc[cmd]).Append(", ");
               }
               if (dict.Count > 0)
               {
                   sb.Remove(sb.Length - 2, 2);
               }
           }

           private static void listToStr(StringBuilder sb, Dictionary<string, string> dict)
           {
               // Writes each entry as "key (value)", joined by ", "; for example, {E1:3, E2:7}
               // gives "E1 (3), E2 (7)". The Count guard keeps Remove from cutting into earlier
               // text when the dictionary is empty.
               foreach (string cmd in dict.Keys)
               {
                   sb.Append(cmd).Append(" (").Append(dict[cmd]).Append(")").Append(", ");
               }
               if (dict.Count > 0)
               {
                   sb.Remove(sb.Length - 2, 2);
               }
           }



        #endregion

        #region files

        public static string getFileName()
        {
            // Base name for stored readings: the login, an underscore, then getTimeDate.
            // loadMeasureFiles matches exactly this prefix, so a change of format here must be
            // matched by its pattern.
            return AppContext.InstanceAC.LOGIN_USERNAME + "_" + getTimeDate();
        }

        public static string getTimeDate()
        {
            // The time comes first, then the date: 14:38:25 gives "14h38m25s__" followed by
            // day_month_year. The escaped h, m and s are literal letters, and with one-second
            // resolution, names made in the same second collide.
            return String.Format("{0:HH\\hmm\\mss\\s__dd_MM_yyyy}", System.DateTime.Now);
        }

        public static bool clearSavedData()
        {
            // Cleans up in a fixed order. The trash is emptied first, then files past two years
            // and six months are moved into it, so afterwards the trash mostly holds the files
            // just moved, and the next run deletes them. The result is false if any file could
            // neither be moved nor removed. Every file in the log folder is then deleted; a
            // failure there throws instead of lowering the result.
            bool ret = true;
            List<FileInfo> filesToDelete = getListFilesToBeDeleted(2, 6);
            deleteFilesFromTrash();
            int notMoved = moveFilesToTrash(filesToDelete);
            if (notMoved > 0)
            {
                ret = false;
            }
            foreach (FileInfo fi in FileUtilsLib.prepareLogFold().GetFiles())
            {
                fi.Delete();
            }
            return ret;
        }

        public static bool deleteFilesFromDirectory(DirectoryInfo di)
        {
            // Deletes every top-level file. &= keeps going after a failure, and the result is true
            // only if each deleteFile succeeded. A missing directory counts as success.
            bool ret = true;
            if (di.Exists)
            {
                foreach (FileInfo fi in di.GetFiles())
                {
                    ret &= deleteFile(fi);
                }
            }
            return ret;
        }

        public static List<FileInfo> deleteFiles(FileInfo[] fiL)
        {
            // Stays null unless a deletion fails, so callers get null, not an empty list, when
            // every file was deleted.
            List<FileInfo> notDeleted = null;
            foreach (FileInfo fi in fiL)
            {
                if (!deleteFile(fi))
                {
                    if (notDeleted == null)
                    {
                        notDeleted = new List<FileInfo>();
                    }
                    notDeleted.Add(fi);
                }
            }
            return notDeleted;
        }

        public static bool deleteFile(FileInfo fi)
        {
            // A file that no longer exists counts as deleted; only an exception from Delete gives
            // false.
            try
            {
                if (fi.Exists)
                {
                    fi.Delete();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        public static ArrayList loadMeasureFiles(string loginName)
        {
            // Lists the measures directory files whose names start with the login and a
            // getFileName timestamp, in GetFiles order. Any suffix after the time is accepted, so
            // "_crude", "_txt_noId" and device-ID suffixed files are included.
            ArrayList measuresAL = new ArrayList();
            DirectoryInfo di = FileUtilsLib.prepareMeasureDataMeasures();
            if (di.Exists)
            {
                FileInfo[] fiArr = di.GetFiles();
                foreach (FileInfo fi in fiArr)
                {
                    // The login name must be followed by the time of getFileName, so another login
                    // that only starts with this one is not picked up.
                    if (Regex.IsMatch(fi.Name, "^" + Regex.Escape(loginName) + "_\\d\\dh\\d\\dm\\d\\ds"))
                    {
                        measuresAL.Add(fi);
                    }
                }
            }

            return measuresAL;
        }

        public static ArrayList loadInfoSaved(string loginName)
        {
            // Lists this login's saved-state files, newest creation time first. A name must start
            // with the login followed by STATE_APP_DEV_COUNT_SEPARATOR, the same prefix
            // getOldesMeasureSaveFI_alternative returns.
            ArrayList measuresAL = new ArrayList();
            DirectoryInfo di = FileUtilsLib.prepareMeasureDataMeasuresSave();
            if (di.Exists)
            {
                FileInfo[] fiArr = di.GetFiles();
                Array.Sort(fiArr, delegate(FileInfo tb1, FileInfo tb2) { return tb2.CreationTime.CompareTo(tb1.CreationTime); });
                foreach (FileInfo fi in fiArr)
                {
                    if (fi.Name.StartsWith(loginName + AppContext.STATE_APP_DEV_COUNT_SEPARATOR))
                    {
                        measuresAL.Add(fi);
                    }
                }
            }

            return measuresAL;
        }

        public static XmlDocument validateUser(FileInfo fi)
        {
            // Loads the input specification. A missing file gives null, while a present file that
            // cannot be read or parsed throws. Only a parsed document records its path in FileML,
            // which loadML reads later.
            XmlDocument xmlDoc = null;
            if (fi.Exists)
            {
                if ((xmlDoc=validateUserFile(fi)) == null)
                { 
                    throw new Exception("validation failed");
                }
                AppContext.InstanceAC.FileML = fi.FullName;
                return xmlDoc;
            }
            return null;
            
        }

        public static XmlDocument validateUserFile(FileInfo fi)
        {
            // Reads the file through getReadingSpecificationFile, so it is decrypted, or taken as
            // plain text when EncryptionOffByInputFile is set. Empty or whitespace-only content
            // and every error give null; an access error also shows a message box.
            try
            {
                string buff = FileUtils.getReadingSpecificationFile(fi);
                if (buff != null && buff.Length > 0)
                {
                    if (!string.IsNullOrEmpty(buff = buff.Trim()))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(buff);
                        return xmlDoc;

                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(LangTags.NoRigtsToAccessInputFile);
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            return null;
        }

        #region backup and restore
        public static FileInfo checkAllDirsForFile(string fileName)
        {
            // Looks in the measures directory first and only then in the trash, so a name present
            // in both resolves to the measures copy.
            FileInfo toBeReturned;
            if ((toBeReturned = checkMeasureDataMeasuresDirForFile(fileName))== null)
            {
                return checkMeasureDataMeasuresTrashDirForFile(fileName);
            }
            else
            {
                return toBeReturned;
            }
        }

        public static FileInfo checkMeasureDataMeasuresDirForFile(string fileName)
        {
            DirectoryInfo di = FileUtilsLib.prepareMeasureDataMeasures();
            return checkDirForFile(di, fileName);
        }

        public static FileInfo checkMeasureDataMeasuresTrashDirForFile(string fileName)
        {
            DirectoryInfo di = FileUtilsLib.prepareMeasureDataMeasuresTrash();
            return checkDirForFile(di, fileName);
        }

        public static FileInfo checkDirForFile(DirectoryInfo di, string fileName)
        {
            // A missing file gives null rather than a FileInfo, which lets checkAllDirsForFile
            // chain one lookup after another.
            FileInfo fi = new FileInfo(di.FullName + Path.DirectorySeparatorChar + fileName);
            if (fi.Exists)
            {
                return fi;
            }
            else
            {
                return null;
            }
            
        }

        public static int moveFilesToTrash(List<FileInfo> filesToDelete)
        {
            // Moves each file into the trash under its own name and returns how many stayed where
            // they were. When a move fails and a file of that name already exists in the trash,
            // the source is deleted instead, and it counts only if that deletion fails too. Other
            // failed moves count the file if it still exists. Example: three files, one clashing
            // with a trash copy that then deletes fine and one locked, return 1.
            FileInfo tempFi = null;
            DirectoryInfo diTrash = FileUtilsLib.prepareMeasureDataMeasuresTrash();
            int ret = 0;
            foreach (FileInfo fi in filesToDelete)
            {
                try
                {
                    tempFi = new FileInfo(diTrash.FullName + Path.DirectorySeparatorChar + fi.Name);
                    fi.MoveTo(tempFi.FullName);
                }
                catch (Exception ex)
                {
                    if (tempFi != null && tempFi.Exists)
                    {
                        if (fi.Exists)
                        {
                            try
                            {
                                fi.Delete();
                            }
                            catch (Exception ex2)
                            {
                                if (fi.Exists)
                                    ret++;
                            }
                        }
                    }
                    else
                    {
                        if (fi.Exists)
                            ret++;
                    }
                }
            }
            return ret;
        }

        #endregion

        #region general

        public static string getReadingSpecificationFile(FileInfo fi)
        { 
            // Spec files take the plain-text path when EncryptionOffByInputFile is set. Everything
            // else read through getFile is decrypted in every case.
            return getFile(fi, true);
        }
        public static string getFile(FileInfo fi)
        {
            return getFile(fi, false);
        }

        public static string getFile(FileInfo fi, bool isReadingSpecFile)
        {
            // Reads the whole file, then returns one of two results. A spec file with
            // EncryptionOffByInputFile set gives trimmed UTF-8 text; anything else gives the
            // decryptAES result with the login password hash. Out-of-memory, I/O, cryptographic
            // and access errors give null; other exceptions propagate.
            FileStream fs = null;
            try
            {
                fs = new FileStream(fi.FullName, FileMode.Open);
                int size = (int)fs.Length;

                byte[] data = new byte[size];
                fs.Read(data, 0, size);
                fs.Flush();
                fs.Close();
                if (AppContext.InstanceAC.EncryptionOffByInputFile)
                {
                    if (isReadingSpecFile)
                    {
                        string str = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                        // NUL characters are cut from both ends before whitespace, so zero-byte
                        // padding does not reach the XML parser.
                        return str.Trim(new char[]{'\0'}).Trim();
                    }
                }
                string cdata = SecurityLib_AES.CryptoUtils.decryptAES(data, AppContext.InstanceAC.PASSWD_MD5_CRYPT);


                return cdata;
            }
            catch (OutOfMemoryException ex)
            {
                if (fs != null)
                    fs.Close();
                return null;
            }
            catch (IOException ex)
            {
                if (fs != null)
                    fs.Close();
                return null;
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                return null;
            }
        }

        #endregion



        #region testing methods
        public static void testEncryptDecrypt()
        {
            // Serializes a fixed sample measure element with XmlSerializer into memory, then saves
            // the document into a StringWriter; nothing is returned or stored.
            string str = @"<measure id=""22222222"" newAddrRF="""" newDeviceID="""" attempts=""1"" deviceType=""RED4WM010""></measure>";
            XmlDocument doc=new XmlDocument();
            doc.LoadXml(str);
            MemoryStream ms = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(XmlDocument));
            XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8);
            ser.Serialize(xtw, doc);
            
            byte[] testD = ms.ToArray();
            string strT = Encoding.UTF8.GetString(ms.ToArray(), 0, testD.Length);
            StringWriter sw = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.CloseOutput = false;
            XmlWriter writer = XmlWriter.Create(sw, settings);
            doc.Save(writer);
        }
        static readonly string TEST_FILE = @"E:\work\Sample\temp\cryptTests\myTests\anotehrTest3.xml";
        static readonly string TEST_FILE_E = @"E:\work\Sample\temp\cryptTests\myTests\anotehrTest3.bin";
        static readonly string TEST_FILE_E2 = @"E:\work\Sample\temp\cryptTests\myTests\ZDA_14h38m25s__31_01_2013";
        static readonly string TEST_FILE_D = @"E:\work\Sample\temp\cryptTests\myTests\anotehrTest4.xml";
        /// <summary>
        /// The test key is an MD5 hash from CryptoUtils.getMD5Hash of a fixed string. testStoreXml2
        /// uses it in place of the login's PASSWD_MD5_CRYPT.
        /// </summary>
        static readonly byte[] TEST_PSWD = CryptoUtils.getMD5Hash("ssss");
        public static void testCreateTestXml()
        {
            testRestoreXml();
        }

        /// <summary>
        /// Writes XML the way storeXml does, but without encryption and with XmlWriterSettings that
        /// indent and check characters, so the file holds readable XML.
        /// </summary>
        public static bool testStoreXml(FileInfo fi, XmlDocument doc, MainPanel mp)
        {
            try
            {
                StringWriter tempSW = new StringWriter();
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true; 
                xws.Encoding=Encoding.UTF8;
                xws.CloseOutput=false;
                xws.CheckCharacters=true;
                XmlWriter xtw = XmlWriter.Create(tempSW, xws);
                doc.Save(xtw);
                byte[] data = Encoding.UTF8.GetBytes(tempSW.ToString());
                FileStream fs = new FileStream(fi.FullName, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (IOException ex)
            {
                mp.infoWindowAdd("SM, ex1a - io_ex" + ex.Message + " ST: " + ex.StackTrace);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                mp.infoWindowAdd("SM, ex2 - ua_ex" + ex.Message);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                mp.infoWindowAdd("SM, ex3 - s_ex" + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                mp.infoWindowAdd("SM, ex4: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same as storeXml except that the fixed TEST_PSWD key replaces the login password hash,
        /// so its output opens only with that key.
        /// </summary>
        public static bool testStoreXml2(FileInfo fi, XmlDocument doc, MainPanel mp)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xtw = new XmlTextWriter(ms, Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 2;
               
                doc.Save(xtw);
                byte[] data = SecurityLib_AES.CryptoUtils.encryptAES_raw(ms.ToArray(), TEST_PSWD);

                FileStream fs = new FileStream(fi.FullName, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            catch (IOException ex)
            {
                mp.infoWindowAdd("SM, ex1a - io_ex" + ex.Message + " ST: " + ex.StackTrace);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                mp.infoWindowAdd("SM, ex2 - ua_ex" + ex.Message);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                mp.infoWindowAdd("SM, ex3 - s_ex" + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                mp.infoWindowAdd("SM, ex4: " + ex.Message);
                return false;
            }
        }

        public static void testRestoreXml()
        {
            // Sets the login password in AppContext, decrypts TEST_FILE_E through getFile, parses
            // it, and writes it back to TEST_FILE_D as indented XML. Parse and I/O errors are not
            // caught here.
            AppContext.InstanceAC.LOGIN_PASSWORD = "ssss";
            string buff = FileUtils.getFile(new FileInfo(TEST_FILE_E)).Trim();

            XmlDocument xmlDoc=new XmlDocument();
            xmlDoc.LoadXml(buff);
            FileStream fs = new FileStream(TEST_FILE_D, FileMode.Create);
            XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.UTF8);
            xtw.Formatting = Formatting.Indented;
            xtw.Indentation = 2;
            xmlDoc.Save(xtw);
            fs.Flush();
            fs.Close();
        }
        #endregion
    }
}
