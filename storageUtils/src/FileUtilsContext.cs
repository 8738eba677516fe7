using System;
using System.IO;

namespace storageUtils
{
    /// <summary>
    /// Trieda obsahuje konstanty popisujuce adresarovu strukturu programu a data.
    /// Pouziva sa v triedach pre pracu so subormi. Z tychto metod sa cita kde hladat potrebne subory.
    /// </summary>
    public class FileUtilsContext
    {
        /// <summary>
        /// Meno suboru s importovanymi zaznamami Manage aplikacie.
        /// </summary>
        public const string IMPORTED_FILE_MANAGE_APP = "imports.dat";


        /// <summary>
        /// Pracovny priecinok
        /// </summary>
        private static string currentWorkingFolder;

        /// <summary>
        /// Pracovny datovy priecinok
        /// </summary>
        private static string currentDataFolder;


        /// <summary>
        /// Znak oddelovaca suborove cesty.
        /// </summary>
        private static char DS = Path.DirectorySeparatorChar;

        /// <summary>
        /// Vrati cestu do pracovneho prostredia pouzivatela
        /// Vacsinou C:\Users\user\Documents
        /// </summary>
        public static string PersonalFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        /// <summary>
        /// Priecinok, ktory slixy na ukladanie aplikacnych dat (vacsinou C:\Users\user\AppData\Roaming)
        /// </summary>
        public static string ApplicationDataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }

        }


        /// <summary>
        /// Vrati/nastavi pracovny priecinok, ktory obsahuje podpriecinky "MeasureApp", ... 
        /// Defaultne je domovsky priecinok v "Documents". V trede Context su pevne definovane konstanty s hodnotou mien podpriecinkov 
        /// v ktorych sa budu nachadszat programy(applikacie), ktore pouzivaju domovsku priecinkovu strukturu 
        /// v ktorej su obsiahnute priecinky applikacii, priecinok pre logovanie, priecinky pre api.
        /// </summary>
        public static string CurrentWorkingFolder
        {
            get
            {
                // A null or empty value falls back to HomeDir, so assigning an empty string
                // restores the default. The getter re-evaluates on every read, so every path built
                // on it follows a later change.
                return (string.IsNullOrEmpty(currentWorkingFolder)) ? HomeDir : currentWorkingFolder;
            }
            set
            {
                // Stored without normalizing, and callers join it with DS rather than
                // Path.Combine. A value ending in a separator therefore yields a doubled separator
                // in every derived path.
                currentWorkingFolder = value;
            }
        }

        /// <summary>
        /// Vrati/nastavi pracovny datovy priecinok, ktory obsahuje priecinok data,... 
        /// Defaultne je domovsky priecinok v "Documents".
        /// </summary>
        public static string CurrentDataFolder
        {
            get
            {
                // Same fallback as CurrentWorkingFolder, but kept separately, so data and program
                // folders can point to different roots.
                return (string.IsNullOrEmpty(currentDataFolder)) ? HomeDir : currentDataFolder;
            }
            set
            {
                currentDataFolder = value;
            }
        }


        /// <summary>
        /// Vrati cestu k priecinu domaceho priecnka programu VIPS.
        /// </summary>
        public static string HomeDir
        {
            get
            {
                return PersonalFolder + DS + Context.ROOT_FOLD;
            }
        }

        /// <summary>
        /// Vrati cestu k priecinku kde su ulozene aplikacne data VIPS programu.
        /// </summary>
        public static string AppWorkingDir
        {
            get
            {
                // Same "VIPA" name, but under the roaming profile, so it never coincides with
                // HomeDir.
                return ApplicationDataFolder + DS + Context.ROOT_FOLD;
            }
        }



        /// <summary>
        /// Priecinok pre pracovnu aplikaciu Meranie VIPS
        /// </summary>
        public static string MeasureWorkingFold
        {
            get
            {
                // Follows CurrentWorkingFolder, while MeasureDataFold follows CurrentDataFolder.
                // The two can diverge once either is set.
                return CurrentWorkingFolder + DS + Context.MEASURE_FOLD;
            }
        }

        /// <summary>
        /// Aplikacne data aplikacie meranie
        /// </summary>
        public static string MeasureDataFold
        {
            get
            {
                return CurrentDataFolder + DS + Context.MEASURE_FOLD;
            }
        }

        /// <summary>
        /// Meracie data
        /// </summary>
        public static string MeasureData
        {
            get
            {
                return MeasureDataFold + DS + Context.MEASURE_DATA;
            }
        }

        /// <summary>
        /// Meracie data — priecinok "ml" (machine learning)
        /// </summary>
        public static string MeasureDataMl
        {
            get
            {
                return MeasureData + DS + Context.MEASURE_DATA_ML;
            }
        }

        /// <summary>
        /// Uchovane priecinky s namermanymi datami v programe Meranie VIPS
        /// </summary>
        public static string MeasureDataMeasures
        {
            get
            {
                return MeasureData + DS + Context.MEASURE_DATA_MEASURES;
            }
        }

        /// <summary>
        /// Meracie data zmazane z programu
        /// </summary>
        public static string MeasureDataMeasuresTrash
        {
            get
            {
                // Example with defaults: ...\Documents\VIPA\measureApp\data\measures\trash.
                return MeasureDataMeasures + DS + Context.MEASURE_DATA_MEASURES_TRASH;
            }
        }

        /// <summary>
        /// Meacie data export
        /// </summary>
        public static string MeasureDataMeasuresExport
        {
            get
            {
                return MeasureDataMeasures + DS + Context.MEASURE_DATA_MEASURES_EXPORT;
            }
        }

        /// <summary>
        /// Meacie data export v novom
        /// </summary>
        public static string MeasureDataMeasuresExport_NEW
        {
            get
            {
                // Sits directly under CurrentDataFolder, not inside measureApp\data\measures. With
                // defaults this gives ...\VIPA\export_measureApp, a sibling of measureApp rather
                // than a child of it.
                return CurrentDataFolder + DS + Context.MEASURE_DATA_MEASURES_EXPORT_NEW;
            }
        }

        /// <summary>
        /// Meacie data zapamatane
        /// </summary>
        public static string MeasureDataMeasuresSave
        {
            get
            {
                return MeasureDataMeasures + DS + Context.MEASURE_DATA_MEASURES_SAVE;
            }
        }

      

        /// <summary>
        /// Priecinok pre servisne subory priecinok (file dependencies) danej application
        /// </summary>
        public static string MeasureService
        {
            get
            {
                // Service files hang off the working folder, so they move with
                // CurrentWorkingFolder and not with CurrentDataFolder.
                return MeasureWorkingFold + DS + Context.MEASURE_SERVICE;
            }
        }



        /// <summary>
        /// Priecinok pre servisne subory priecinok (file dependencies) danej application - image
        /// </summary>
        public static string MeasureServiceImg
        {
            get
            {
                return MeasureService + DS + Context.MEASURE_SERVICE_IMG;
            }
        }



        #region Factory domaca struktura

        /// <summary>
        /// Pracovny priecinok pre pracovnu aplikaciu Factory
        /// </summary>
        public static string FactoryFold
        {
            get
            {
                // Always rooted at HomeDir; neither CurrentWorkingFolder nor CurrentDataFolder
                // affects the Factory tree or anything derived from it.
                return HomeDir + DS + Context.FACTORY_FOLD;
            }
        }


        /// <summary>
        /// Priecinok pre servisne subory danej applikacie (file dependencies)
        /// </summary>
        public static string FactoryService
        {
            get
            {
                return FactoryFold + DS + Context.FACTORY_SERVICE;
            }
        }

        /// <summary>
        /// Aplikacne data aplikacie Factory
        /// </summary>
        public static string FactoryData
        {
            get
            {
                return FactoryFold + DS + Context.FACTORY_DATA;
            }
        }

        /// <summary>
        /// Aplikacne data aplikacie Factory. Export.
        /// </summary>
        public static string FactoryDataExport
        {
            get
            {
                return FactoryData + DS + Context.FACTORY_DATA_EXPORT;
            }
        }


        #endregion

        /// <summary>
        /// Addresses managing application
        /// </summary>

        public static string ManageFold
        {
            get
            {
                // Follows CurrentWorkingFolder, so ManageImported and ManageData move with it as
                // well.
                return CurrentWorkingFolder + DS + Context.MANAGE_FOLD;
            }

        }

        public static string ManageDocFold
        {
            get
            {
                // Always under HomeDir, whatever CurrentWorkingFolder holds. It returns the same
                // path as ManageFold only while no working folder has been set.
                return HomeDir + DS + Context.MANAGE_FOLD;
            }

        }


        public static string ManageImported
        {
            get
            {
                // Context.MANAGE_IMPORTED names a folder here. It differs from
                // IMPORTED_FILE_MANAGE_APP, which is a file name.
                return ManageFold + DS + Context.MANAGE_IMPORTED;
            }
        }

        public static string ManageData
        {
            get
            {
                // Both the Manage and Factory trees use a "data" subfolder, but under different
                // parents, so the two never collide.
                return ManageFold + DS + Context.MANAGE_DATA;
            }
        }

        /// <summary>
        /// Priecinok kde sa nachadzaju logy
        /// </summary>
        public static string LogFold
        {
            get
            {

                // Logs are always under HomeDir, so redirecting the working or data folder does
                // not move them.
                return HomeDir + DS + Context.LOG_FOLD;
            }
        }




      

    }
}
