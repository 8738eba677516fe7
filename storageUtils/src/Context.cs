namespace storageUtils
{
    /// <summary>
    /// Trieda definuje nazvy priecinkov(podpriecinkov) v hlavnom domovskom priecinku VIPS.
    /// </summary>
    internal class Context
    {
        /// <summary>
        /// Root priecinok "VIPA" pre pracu VIPS programov.
        /// </summary>
        public const string ROOT_FOLD = "VIPA";



        /// <summary>
        /// Meno priecinka presdstavuje meracia aplikacia
        /// </summary>
        public const string MEASURE_FOLD = "measureApp";
        /// <summary>
        /// Meno priecinka, ktory obsahuje meracie data.
        /// </summary>
        public const string MEASURE_DATA = "data";
        /// <summary>
        /// Priecinok "ml" (machine learning)
        /// </summary>
        public const string MEASURE_DATA_ML = "ml";
        /// <summary>
        /// Meno priecinka, ktory obsahuje meracie data.
        /// </summary>
        public const string MEASURE_DATA_MEASURES = "measures";
        /// <summary>
        /// Meno priecinka, kde adresov priecinok obsahuje zmazane mracie data.
        /// </summary>
        public const string MEASURE_DATA_MEASURES_TRASH = "trash";
        /// <summary>
        /// Meno priecinka adresona export meracich dat.
        /// </summary>
        public const string MEASURE_DATA_MEASURES_EXPORT = "export";
        /// <summary>
        /// Meno priecinka adresona export meracich dat v novom
        /// </summary>
        public const string MEASURE_DATA_MEASURES_EXPORT_NEW = "export_measureApp";
        /// <summary>
        /// Meno priecinka so zapamatanymi meracimi datami.
        /// </summary>
        public const string MEASURE_DATA_MEASURES_SAVE = "save";
        /// <summary>
        /// Meno priecinka so servisnymi subormi meracej aplikacie.
        /// </summary>
        public const string MEASURE_SERVICE = "service";
        /// <summary>
        /// Meno priecinka, ktory obsahuje service subory, priecinky pre panel obrazky...
        /// </summary>
        public const string MEASURE_SERVICE_IMG = "img";
        #region Factory domaca struktura
        /// <summary>
        /// Priecinok presdstavuje servisnú faktory aplikáciu slúžiacu na definovanie priebehu technologickych postupov (receptur) programovania zariadení.
        /// </summary>
        public const string FACTORY_FOLD = "factoryApp";
        /// <summary>
        /// Meno pracovneho priecinka v priecinku "factoryApp", ktore obsahuje subory ako program, utility
        /// </summary>
        public const string FACTORY_SERVICE = "service";

        /// <summary>
        /// Meno priecinka, ktory obsahuje data.
        /// </summary>
        public const string FACTORY_DATA = "data";

        /// <summary>
        /// Meno priecinka, ktory obsahuje exportované data.
        /// </summary>
        public const string FACTORY_DATA_EXPORT = "export";
        #endregion
        /// <summary>
        /// Priecinok Manage appky
        /// </summary>
        public const string MANAGE_FOLD = "manageApp";
        /// <summary>
        /// Unencrypted files folder for firte user's check
        /// </summary>
        public const string MANAGE_IMPORTED = "imported";
        /// <summary>
        /// Meno priecinka, ktory obsahuje data.
        /// </summary>
        public const string MANAGE_DATA = "data";


        /// <summary>
        /// Priecinok s logmi
        /// </summary>
        public const string LOG_FOLD = "log";


        /// <summary>
        /// Subor presdstavuje logovaci zaznam v servisnej meracej aplikacii.
        /// </summary>
        public const string LOG_FILE_MEASURE_APP = "log_measure";
        /// <summary>
        /// Subor presdstavuje logovaci zaznm v managment aplikacii.
        /// </summary>
        public const string LOG_FILE_MANAGE_APP = "log_manage";
        /// <summary>
        /// Subor presdstavuje logovaci zaznm v factory aplikacii.
        /// </summary>
        public const string LOG_FILE_FACTORY_APP = "log_factory";

    }
}
