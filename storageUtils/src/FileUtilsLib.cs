/*
 * Creates the folders the applications need and offers helpers to read, write, move and copy files
 * and to append timestamped log lines. Every folder and file path comes from static members of
 * FileUtilsContext or Context. The prepare*Structure methods create whole groups of folders at
 * once. Each single-folder prepare method creates its folder if it is missing and returns it, or
 * returns null when creation throws IOException. The log, import and image helpers build their
 * file paths on top of those single-folder methods, so calling them also creates the folder.
 * setWorkingHomeDir is the one method here that writes shared state,
 * FileUtilsContext.CurrentWorkingFolder.
 */
using System;
using System.IO;

namespace storageUtils {
    /// <summary>
    /// Every member except getfileStream is static, so only that one method needs an instance of
    /// the class.
    /// </summary>
    public class FileUtilsLib {

        /// <summary>
        /// The log folder is created first. prepareManageStructure writes its results to the manage
        /// log, which lives in FileUtilsContext.LogFold.
        /// </summary>
        public static void prepareCompleteStructure() {
            prepareLogStructure();
            prepareMeasureStructure();
            prepareFactoryStructure();
            prepareManageStructure();
        }

		public static void prepareMeasureStructure(){
			
		// DirectoryInfo.Create also builds any missing parent folders, so a nested path in this
		// list works even if its parent comes later. MeasureDataMeasuresSave is not in the list,
		// so it is only created through prepareMeasureDataMeasuresSave.
		foreach ( string s in new string[] {FileUtilsContext.MeasureDataFold,
		                    	FileUtilsContext.MeasureWorkingFold,
		                    	FileUtilsContext.MeasureData,
		                    	FileUtilsContext.MeasureDataMl,
		                    	FileUtilsContext.MeasureDataMeasures,
		                    	FileUtilsContext.MeasureDataMeasuresTrash,
		                    	FileUtilsContext.MeasureDataMeasuresExport,
		                    	FileUtilsContext.MeasureDataMeasuresExport_NEW,
		                    	FileUtilsContext.MeasureService,
		                    	FileUtilsContext.MeasureServiceImg}) {
				            	createDir(s);
				         	}
		}
		
		public static void prepareFactoryStructure(){
			// Works like prepareMeasureStructure, using the four factory paths and the shared
			// createDir helper.
			foreach ( string s in new string[] {FileUtilsContext.FactoryFold,
		                    	FileUtilsContext.FactoryService,
		                    	FileUtilsContext.FactoryData,
		                    	FileUtilsContext.FactoryDataExport}) {
				            	createDir(s);
				         	}
			}
		
		/// <summary>
		/// Create does nothing for a folder that already exists, so a folder created by someone
		/// else after the Exists check causes no error. A failing IOException is dropped silently
		/// and the caller cannot tell. Other exceptions, such as UnauthorizedAccessException, reach
		/// the caller.
		/// </summary>
		private static void createDir(string s) {
			DirectoryInfo di = new DirectoryInfo(s);
            if ( ! di.Exists ) {
                try {
                     di.Create();
                } catch (IOException) {
                }
			}			
		}
		
		/// <summary>
		/// Unlike the other structure methods, this one catches every exception and records the
		/// outcome of each creation in the manage log. Nothing is logged for a folder that already
		/// exists. ManageDocFold is not in the list and is only created by prepareManageDocFold.
		/// </summary>
		public static void prepareManageStructure() {
			
			foreach ( string s in new string[] { FileUtilsContext.ManageFold, FileUtilsContext.ManageImported, FileUtilsContext.ManageData }) {
                DirectoryInfo di = new DirectoryInfo(s);
                if ( ! di.Exists ) {
                    try {
                        di.Create();
						// The log entry carries the absolute path, because FullName resolves a
						// relative path against the process's current directory.
						logManageApp(di.FullName + " created");
				    } catch (IOException ioe ) {
						logManageApp(di.FullName + " NOT created, ioe: " + ioe.Message);
					} catch (Exception e ) {
						logManageApp(di.FullName + " NOT created, e: " + e.Message);			
					}
                }
            }
        }
		
		public static void prepareLogStructure() {			
			// The array holds one path, so this creates only the log folder. An IOException leaves
			// it missing without any notice.
			foreach ( string s in new string[] { FileUtilsContext.LogFold }) {
                DirectoryInfo di = new DirectoryInfo(s);
                if ( ! di.Exists ) {
                    try {
                        di.Create();
                    } catch (IOException) {
                    }
                }
            }
		}
		
		/// <summary>
		/// Returns the folder, whether it already existed or was just created, or null if Create
		/// threw IOException. Other exceptions reach the caller. The returned folder is not checked
		/// again, so callers that use .FullName on the result need it to be non-null.
		/// </summary>
		public static DirectoryInfo prepareGeneralFolder(string folder) {
            DirectoryInfo dir = new DirectoryInfo(folder);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;

		}
		
		public static DirectoryInfo prepareMeasureDataFold() {
            return prepareGeneralFolder(FileUtilsContext.MeasureDataFold);
        }

        public static DirectoryInfo prepareMeasureWorkingFold() {
            return prepareGeneralFolder(FileUtilsContext.MeasureWorkingFold);
        }

        /// <summary>
        /// Same steps as prepareGeneralFolder, written out for the MeasureData path.
        /// </summary>
        public static DirectoryInfo prepareMeasureData() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureData);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
		public static DirectoryInfo prepareMeasureDataMeasures() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMeasures);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
		public static DirectoryInfo prepareMeasureDataMl() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMl);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
		public static DirectoryInfo prepareMeasureDataMeasuresTrash() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMeasuresTrash);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
        public static DirectoryInfo prepareMeasureDataMeasuresExport() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMeasuresExport);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
        
        /// <summary>
        /// The plain export folder and this one are separate folders, each with its own path in
        /// FileUtilsContext.
        /// </summary>
        public static DirectoryInfo prepareMeasureDataMeasuresExport_NEW() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMeasuresExport_NEW);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

         /// <summary>
         /// This is the only shown method that creates the MeasureDataMeasuresSave folder, because
         /// no structure method lists it.
         /// </summary>
         public static DirectoryInfo prepareMeasureDataMeasuresSave() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureDataMeasuresSave);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static DirectoryInfo prepareMeasureService() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureService);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static DirectoryInfo prepareMeasureServiceImg() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.MeasureServiceImg);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
		public static DirectoryInfo prepareFactoryFold() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.FactoryFold);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static DirectoryInfo prepareFactoryService() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.FactoryService);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static DirectoryInfo prepareFactoryData() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.FactoryData);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static DirectoryInfo prepareFactoryDataExport() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.FactoryDataExport);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		

        /// <summary>
        /// prepareLogFileInfo calls this on every log write, so the log folder is recreated if it
        /// was deleted while the program runs.
        /// </summary>
        public static DirectoryInfo prepareLogFold() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.LogFold);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
        
		public static DirectoryInfo prepareManageFold() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.ManageFold);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        /// <summary>
        /// ManageDocFold is not part of prepareManageStructure, so this call alone creates it.
        /// </summary>
        public static DirectoryInfo prepareManageDocFold() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.ManageDocFold);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
                
        public static DirectoryInfo prepareManageImported() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.ManageImported);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }
		
		public static DirectoryInfo prepareManageData() {
            DirectoryInfo dir = new DirectoryInfo(FileUtilsContext.ManageData);
            if ( ! dir.Exists ) {
                try {
                    dir.Create();
                } catch (IOException) {
                    return null;
                }
            }
            return dir;
        }

        public static FileInfo prepareImportsDefaultFI(){
            // Only describes the path and does not create the file. If prepareManageImported
            // returns null, reading .FullName throws NullReferenceException.
            return new FileInfo(prepareManageImported().FullName + Path.DirectorySeparatorChar + FileUtilsContext.IMPORTED_FILE_MANAGE_APP);
        }

        /// <summary> Returns the path of the image file, if it exists </summary>
        /// <param name="imgName"> The name of the image</param>
        public static string loadImg(string imgName) {
			// The path is built from FullName, so ToString returns an absolute path. A missing
			// image gives null, not an exception.
			FileInfo fi = new FileInfo(prepareMeasureServiceImg().FullName + Path.DirectorySeparatorChar + imgName);
			if ( fi.Exists ) {
				return fi.ToString();
			}
			return null;
		}
		
        public static FileInfo prepareLogFileInfo(string fileName){
            // The returned FileInfo may point to a file that does not exist yet. The append
            // helpers create the file on their first write.
            FileInfo fi = new FileInfo(prepareLogFold().FullName + Path.DirectorySeparatorChar + fileName);
            return fi;
        }

        /// <summary> Saves the array on the file </summary>
        /// <param name="fi"> The file where to store the array</param>
        /// <param name="data"> The array to store</param>
        public static bool storeBytes(FileInfo fi, byte[] data) {
            try {
                // FileMode.Create truncates an existing file. Any exception, including a null data
                // array, turns into a false result, and the file is closed.
                using (FileStream fs = new FileStream(fi.FullName, FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                    // Flush and Close inside the using block come before Dispose; disposing an
                    // already-closed FileStream does nothing.
                    fs.Flush();
                    fs.Close();
                }
                return true;
            } catch (IOException ) {
                return false;
            } catch (UnauthorizedAccessException ) {
                return false;
            } catch (System.Security.SecurityException ) {
                return false;
            } catch (Exception ) {
                return false;
            }
        }



        /// <summary> Loads the bytes of the file provided </summary>
        /// <param name="fi"> The file to read</param>
        public static byte[] loadBytes(FileInfo fi) {
            // fs is declared outside the try so that the catch blocks can close it. A missing file
            // throws FileNotFoundException, which is an IOException, so the method returns null.
            // An UnauthorizedAccessException from OpenRead is not caught and reaches the caller.
            FileStream fs = null;
            try {
                fs = fi.OpenRead();
                byte[] b;
                // A file of 2 GB or more does not fit an array: the checked cast throws
                // OverflowException, and null is returned.
                Int32 i= checked((Int32)(fs.Length));
                // For example, a 10-byte file gives i = 10. A single Read normally returns 10, so
                // read becomes 10 and the loop ends. If the file shrinks while it is being read,
                // Read returns 0 early and the tail of b stays zero.
                b = new byte[i];
                // Read may return fewer bytes than asked, so it is repeated until the buffer is full.
                for (int read = 0, n; read < i && (n = fs.Read(b, read, i - read)) > 0; read += n) { }
                fs.Flush();
                fs.Close();
                return b;
            } catch (OutOfMemoryException) {
                if ( fs!=null ) fs.Close();
            } catch (IOException) {
                if ( fs!=null ) fs.Close();
            } catch (OverflowException) {
                if ( fs!=null ) fs.Close();
            }
            return null;
        }

        public static bool storeStringNewFile(FileInfo fi, string data) {
            // CreateText is called outside storeString's try. If the file cannot be opened, for
            // example because its folder is missing, the exception reaches the caller instead of
            // turning into false. An existing file is overwritten from the start.
            StreamWriter sw = fi.CreateText();
            return storeString(sw, data, false);
        }

        public static bool storeStringAppendFile(FileInfo fi, string data) {
            // AppendText creates the file if it is absent and otherwise writes after its current
            // end. As with the new-file variant, an opening failure throws instead of returning
            // false.
            StreamWriter sw = fi.AppendText();
            return storeString(sw, data, false);
        }

        /// <summary>
        /// WriteLine adds Environment.NewLine after data. The line variants are what the log
        /// methods use, so each log entry ends a line.
        /// </summary>
        public static bool storeStringLineNewFile(FileInfo fi, string data) {
            StreamWriter sw = fi.CreateText();
            return storeString(sw, data, true);
        }

        public static bool storeStringLineAppendFile(FileInfo fi, string data) {
            StreamWriter sw = fi.AppendText();
            return storeString(sw, data, true);
        }

        /// <summary>
        /// Takes ownership of sw and closes it on every path. After a successful write, the finally
        /// block runs Close a second time, which is harmless for a StreamWriter. When a catch
        /// returns false, the finally block still closes the writer before the method returns.
        /// </summary>
        private static bool storeString(StreamWriter sw, string data, bool isSingleLine) {
            try {
                if ( isSingleLine ) {
                        sw.WriteLine(data);
                } else {
                    sw.Write(data);
                }
                sw.Flush();
                sw.Close();
                return true;
            } catch (IOException ) {
                return false;
            } catch (UnauthorizedAccessException ) {
                return false;
            } catch (System.Security.SecurityException ) {
                return false;
            } catch (Exception ) {
                return false;
            } finally {
                if (sw != null) {
                    sw.Close();
                }
            }
        }

        /// <summary> Loads the string relative to the file </summary>
        /// <param name="fi"> The file to read</param>
        public static string loadString(FileInfo fi) {
            // The reader is built before the try. A missing or unreadable file therefore throws to
            // the caller, and only failures during ReadToEnd give null. The constructor detects
            // the encoding from a byte-order mark and otherwise reads UTF-8.
            StreamReader sr = new StreamReader(fi.FullName);
            try {
                string res = sr.ReadToEnd();
                sr.Close();
                return res;
            } catch (Exception ) {
                if (sr != null) {
                    sr.Close();
                }
                return null;
            }
        }

        /// <summary> Loads the FileStream </summary>
        /// <param name="fi"> the file where to obtain the stream</param>
        public FileStream getfileStream(FileInfo fi) {
            // The caller owns the returned stream and must close it. OpenRead throws if the file
            // is missing.
            return fi.OpenRead();
        }

        /// <summary> Move from file 1 to file 2 </summary>
        /// <param name="sourceFI"> the file to move</param>
        /// <param name="destFI"> the file to destination</param>
        public static bool moveFile(FileInfo sourceFI, FileInfo destFI) {
            try {
              // File.Move without an overwrite flag throws when the destination exists. That case,
              // like any other failure, turns into false.
              File.Move(sourceFI.FullName, destFI.FullName);  
              return true;
            } catch (Exception ) {
                return false;
            }
        }

        /// <summary> Copies from file 1 to file 2 </summary>
        /// <param name="sourceFI"> the file to copy</param>
        /// <param name="destFI"> the file to destination</param>
        public static bool copyFile(FileInfo sourceFI, FileInfo destFI) {
            try {
                // Missing destination folders, including nested ones, are created first. File.Copy
                // is called without overwrite, so an existing destination file makes the method
                // return false and leaves that file unchanged.
                if ( ! destFI.Directory.Exists ) {
                    Directory.CreateDirectory(destFI.DirectoryName );
                }
                File.Copy(sourceFI.FullName, destFI.FullName);
                return true;
            } catch (Exception ) {
                return false;
            }
        }

        /// <summary> Stores string in import file </summary>
        /// <param name="data"> the string</param>
        public static bool addToImport(string data) {
			// Uses the same "imports.dat" path as prepareImportsDefaultFI; each call adds to the
			// import data already there.
			FileInfo fi = new FileInfo(prepareManageImported().FullName + Path.DirectorySeparatorChar + FileUtilsContext.IMPORTED_FILE_MANAGE_APP);
			// storeStringAppendFile adds no line break. Consecutive calls run together unless data
			// ends with its own separator.
			return storeStringAppendFile(fi, data);
        }

        /// <summary> obtains stream reader for reading data </summary>
        /// <param name="filePath"> the path to the file where to obtain the stream</param>
        public static StreamReader getStreamReader(string filePath) {
			FileInfo fi = null;
			// A null or empty path gives null. For any other path, OpenText exceptions such as
			// FileNotFoundException reach the caller. The reader decodes UTF-8, and the caller
			// must close it.
			if ( filePath != null && !filePath.Equals("") ) {
				fi = new FileInfo(filePath);
				return fi.OpenText();
			} 
			return null;
		}

        /// <summary> loads the imported data </summary>
        /// <param name="filePath"> the path to the file where to obtain the stream (null-> use default)</param>
        public static StreamReader loadImportedData(string filePath) {
			FileInfo fi = null;
            // A null or empty path falls back to the default import file in the ManageImported
            // folder, which prepareImportsDefaultFI creates if needed.
            if ( filePath != null && !filePath.Equals("") ) {
				fi = new FileInfo(filePath);
			} else {
				fi = prepareImportsDefaultFI();
			}
            try {
                // Only FileNotFoundException becomes null. For a caller-given path whose folder is
                // missing, DirectoryNotFoundException is not caught.
                return fi.OpenText();
            } catch (FileNotFoundException ) {
                return null;
            }
		}

        /// <summary> Starts appending line on file log</summary>
        /// <param name="line"> the line to record</param>
        public static bool logMeasureApp(string line) {
            // Each call opens the measure log, appends one line and closes the file. For example,
            // "started" logged at 14:30:07 on 3 March 2024 is written as
            // "24_03_03__14_30_07__started". A write error returns false, but a failure to open
            // the file throws.
            return storeStringLineAppendFile(prepareLogFileInfo(Context.LOG_FILE_MEASURE_APP), getTimeRecordLog() + line);
        }

        /// <summary> Starts appending line on file log</summary>
        /// <param name="line"> the line to record</param>
		public static bool logManageApp(string line) {
			// Same as logMeasureApp, but writes to the Context.LOG_FILE_MANAGE_APP file.
			// prepareManageStructure reports folder creation through this method.
			return storeStringLineAppendFile(prepareLogFileInfo(Context.LOG_FILE_MANAGE_APP), getTimeRecordLog() + line);
		}
		
        /// <summary> Starts appending line on file log</summary>
        /// <param name="line"> the line to record</param>
        public static bool logFactoryApp(string line) {
            // Same as logMeasureApp, but writes to the Context.LOG_FILE_FACTORY_APP file in the
            // shared log folder.
            return storeStringLineAppendFile(prepareLogFileInfo(Context.LOG_FILE_FACTORY_APP), getTimeRecordLog() + line);
        }

        /// <summary> Get string relative to current time</summary>
        private static string getTimeRecordLog(){
            // A 24-hour clock: 14:30:07 on 3 March 2024 formats as "24_03_03__14_30_07__".
            return String.Format("{0:yy_MM_dd__HH_mm_ss__}", DateTime.Now);
        }

       /// <summary> Sets globals paths to dirs and files for application runtime </summary>
        public static void setWorkingHomeDir(string exeFilePath) {
            // Treats exeFilePath as a path and walks up its parents; diExeFolder is the
            // folder directly holding that path. If the path has too few levels, Parent returns
            // null and the next line throws.
            DirectoryInfo diExeFile = new DirectoryInfo(exeFilePath);
            DirectoryInfo diExeFolder = diExeFile.Parent;
            // For example, exeFilePath "C:\a\b\bin\app.exe" gives diExeFolder C:\a\b\bin,
            // diWorkingFolder C:\a\b and diWorkingFolderParent C:\a. Each step strips one path
            // level; nothing has to exist on disk.
            DirectoryInfo diWorkingFolder = diExeFolder.Parent;
            DirectoryInfo diWorkingFolderParent = diWorkingFolder.Parent;

            // The true argument makes the comparison ignore letter case, so a folder name that
            // differs from Context.ROOT_FOLD only in case still matches. On a match, the folder
            // holding the executable becomes the working folder; otherwise
            // FileUtilsContext.PersonalFolder is used.
            if ( String.Compare(diExeFolder.Name, Context.ROOT_FOLD, true) == 0 ) {
                FileUtilsContext.CurrentWorkingFolder = diExeFolder.FullName;
            } else {
                FileUtilsContext.CurrentWorkingFolder = FileUtilsContext.PersonalFolder;
            }
        }
		
	}
}
