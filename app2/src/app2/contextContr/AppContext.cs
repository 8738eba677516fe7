/*
 * Holds the process-wide state of a meter-reading application. It keeps code tables for each
 * device type as delimited strings, UI labels, colours, storage names and warning thresholds, and
 * it keeps the mutable session data: the selected address, the device being read, the screen
 * state, login hashes and export options. One instance is reached through InstanceAC, which
 * creates it on first access. Its constructor builds five SettingsData thresholds from
 * min/max/step/default arrays, prepares three service-command parameter records and rebuilds the
 * static STATUS_D text map. Several setters write the new value through
 * ControllContext.InstanceCC.Properties so it persists. StateCurrent and DeviceNumberMeasuring
 * move the old value into a "previous" field, so the order of assignments matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using app2.dataManipulation.binary;
using EmailUtilsMy;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using app2.dataManipulation;
using storageUtils;
using static Redas.All.ClassLibrary.Comunication.RedasMeter;
using storageUtils.Properties;
using LangTags = storageUtils.Properties.LangTags;


namespace app2.contextContr
{
    /// <summary>
    /// Mixes compile-time constants, static fields read once when the type initialises, and
    /// instance state of the singleton; the nested SettingsData and ExportSettingItem types wrap
    /// single configurable values.
    /// </summary>
    class AppContext
    {

        /// <summary>
        /// Inclusive range for a timeout count held as uint; 0 and 255 fall outside it.
        /// </summary>
        public const uint TIMEOUT_MAX = 254;
        public const uint TIMEOUT_MIN = 1;
        /// <summary>
        /// Button identifiers. Each pairs with an IMG_ file name further down, for example UP_BT
        /// with IMG_GO_UP.
        /// </summary>
        public const string DOWN_BT = "goDown";
        public const string UP_BT = "goUp";
        public const string FILLED_BT = "filled";
        public const string NOT_FILLED_BT = "notFilled";
        public const string RECORD_BT = "record";
        public const string RECORD_STOP_BT = "recordStop";
        public const string EXPORT_BT = "export";

        /// <summary>
        /// Records are separated by ':' and fields by ';'. The first field is the device type key
        /// and the rest are value codes for that type. Spacing around the separators differs
        /// between records, so matching a code needs trimmed fields. Some keys carry a version
        /// suffix and others do not.
        /// </summary>
        public const String COMPLETE_MEASURE_CODES =
            "RED4WM010; C.1; F.F; 0.0; C.1; 1.8.1; 1.8.2; 1.8.0; 1.8.99.0; 1.8.99.1; 1.8.99.2; 1.8.99.3; 1.8.99.4; 1.8.99.5; 1.8.99.6; 1.8.99.7; 1.8.99.8; 1.8.99.9; 1.8.99.10; 1.8.99.11; 1.8.99.12; 1.8.99.13; 1.8.99.14; 1.8.99.15; 1.8.99.16; 1.8.99.17; 1.8.99.18; 0.9.2; 0.3.2; 0.C.1; 0.2.1; C.8.1; C.8.2; C.8.0; C.3.8; C.3.9; 1.6.5; 1.6.0; 0.6.0; C.42; C.43; C.44; C.47; C.49; C.50" +
            " :RED4WM050; C.1; F.F; 0.0; C.1; 1.8.1; 1.8.2; 1.8.0; 1.8.99.0; 1.8.99.1; 1.8.99.2; 1.8.99.3; 1.8.99.4; 1.8.99.5; 1.8.99.6; 1.8.99.7; 1.8.99.8; 1.8.99.9; 1.8.99.10; 1.8.99.11; 1.8.99.12; 1.8.99.13; 1.8.99.14; 1.8.99.15; 1.8.99.16; 1.8.99.17; 1.8.99.18; 0.9.2; 0.3.2; 0.C.1; 0.2.1; C.8.1; C.8.2; C.8.0; C.3.8; C.3.9; 1.6.5; 1.6.0; 0.6.0; C.42; C.43; C.44; C.47; C.49; C.50" +
            " :VIP4RTN010; 0.2.1; F.F; C.1; 0.2.1; 6.8.1; 6.8.2; 6.8.3; 6.8.4; 6.8.5; 6.8.99.0; 6.8.99.1; 6.8.99.2; 6.8.99.3; 6.8.99.4; 6.8.99.5; 6.8.99.6; 6.8.99.7; 6.8.99.8; 6.8.99.9; 6.8.99.10; 6.8.99.11; 6.8.99.12; 6.8.99.13; 6.8.99.14; 6.8.99.15; 6.8.99.16; 6.8.99.17; 6.8.99.18; C.45; C.45.1; C.45.2; C.45.3; C.46; C.46.1; C.46.2; C.51; C.43; C.44; C.52; C.47; C.49; C.42; C.50" +
            " :RED4RITN050.c10_001 ; C.1 ; F.F ; C.1 ; 0.2.1 ; 6.8.1 ; 6.8.4 ; 6.8.3 ; 6.8.5 ; 6.8.7 ; 6.8.99.0 ; 6.8.99.1 ; 6.8.99.2 ; 6.8.99.3 ; 6.8.99.4 ; 6.8.99.5 ; 6.8.99.6 ; 6.8.99.7 ; 6.8.99.8 ; 6.8.99.9 ; 6.8.99.10 ; 6.8.99.11 ; 6.8.99.12 ; 6.8.99.13 ; 6.8.99.14 ; 6.8.99.15 ; 6.8.99.16 ; 6.8.99.17 ; 6.8.99.18 ; C.8.1 ; C.8.3 ; C.8.5 ; C.8.7 ; C.45 ; C.45.1 ; C.46 ; C.51 ; C.43 ; C.44 ; C.47 ; C.49 ; C.42 ; C.50 ; C.59 ; C.77" +
            " :RED4RITN050.c11_001 ; C.1 ; F.F ; C.1 ; 0.2.1 ; 6.8.1 ; 6.8.2 ; 6.8.3 ; 6.8.5 ; 6.8.6 ; 6.8.99.0 ; 6.8.99.1 ; 6.8.99.2 ; 6.8.99.3 ; 6.8.99.4 ; 6.8.99.5 ; 6.8.99.6 ; 6.8.99.7 ; 6.8.99.8 ; 6.8.99.9 ; 6.8.99.10 ; 6.8.99.11 ; 6.8.99.12 ; 6.8.99.13 ; 6.8.99.14 ; 6.8.99.15 ; 6.8.99.16 ; 6.8.99.17 ; 6.8.99.18 ; C.8.1 ; C.8.2 ; C.8.3 ; C.8.5 ; C.8.6 ; C.8.7 ; C.45 ; C.45.1 ; C.46 ; C.51 ; C.43 ; C.44 ; C.47 ; C.49 ; C.42 ; C.50 ; C.59 ; C.77" +
            ":EFL4WM020.v20_001 ; C.1 ; F.F  ; 0.0 ; C.1 ; 1.8.1 ; 1.8.2 ; 1.8.0 ; 1.8.99.0 ; 1.8.99.1; 1.8.99.2; 1.8.99.3; 1.8.99.4; 1.8.99.5; 1.8.99.6; 1.8.99.7; 1.8.99.8; 1.8.99.9; 1.8.99.10; 1.8.99.11; 1.8.99.12; 1.8.99.13; 1.8.99.14; 1.8.99.15; 1.8.99.16; 1.8.99.17; 1.8.99.18; 0.9.2 ; 0.3.2 ; 0.C.1 ; 0.2.1 ; C.8.1 ; C.8.2 ; C.8.0 ; C.3.8 ; C.3.9 ; 1.6.5 ; 1.6.0 ; 0.6.0 ; C.42 ; C.43 ; C.44 ; C.47 ; C.49 ; C.50 ; C.77" +
            ":ECM4WM020.v20_001 ; C.1 ; F.F  ; 0.0 ; C.1 ; 1.8.1 ; 1.8.2 ; 1.8.0 ; 1.8.99.0 ; 1.8.99.1; 1.8.99.2; 1.8.99.3; 1.8.99.4; 1.8.99.5; 1.8.99.6; 1.8.99.7; 1.8.99.8; 1.8.99.9; 1.8.99.10; 1.8.99.11; 1.8.99.12; 1.8.99.13; 1.8.99.14; 1.8.99.15; 1.8.99.16; 1.8.99.17; 1.8.99.18; 0.9.2 ; 0.3.2 ; 0.C.1 ; 0.2.1 ; C.8.1 ; C.8.2 ; C.8.0 ; C.3.8 ; C.3.9 ; 1.6.5 ; 1.6.0 ; 0.6.0 ; C.42 ; C.43 ; C.44 ; C.47 ; C.49 ; C.50 ; C.77" +
            ":VIP4IC004.v10_001 ; C.1 ; F.F ; 9.8.1 ; 9.8.1.1 ; 9.8.1.2 ; 9.8.2.1 ; 9.8.2.2 ; 9.8.3.1 ; 9.8.3.2 ; 9.8.4.1 ; 9.8.4.2 ; 9.8.2 ; 9.8.3 ; 9.8.4 ; 9.8.99.0 ; 9.8.99.1 ; 9.8.99.2 ; 9.8.99.3 ; 9.8.99.4 ; 9.8.99.5 ; 9.8.99.6 ; C.8.11 ; C.8.21 ; C.8.31 ; C.8.41 ; C.8.12 ; C.8.22 ; C.8.32 ; C.8.42 ; 0.8.0 ; 0.2.1 ; C.41 ; C.43 ; C.44 ; C.47 ; C.45 ; C.49 ; C.50 ; C.51 ; C.59 ; C.77";
        /// <summary>
        /// Same ':' record and ';' field layout as the code table: a device type key, then the
        /// names of commands that go with that type. Some fields hold two spaces after the
        /// separator, so these fields need trimming too.
        /// </summary>
        public const string DEVICE_COMMANDS_LIST = "RED4WM010.v20_001; setim; clrmx:VIP4RTN010.v20_004; setim:VIP4RTN010.v30_005; setim:RED4RITN050.c10_001;  setim; clrtam:"
            + "RED4RITN050.c11_001;  setim; clrtam:RED4WM050.v10_001; setim; clrmx:RED4WM050.v20_002; setim; clrmx:"
            + "EFL4WM020.v20_001; setim; clrmx:ECM4WM020.v20_001; setim; clrmx:RED4WM010; setim; clrmx:VIP4IC004.v10_001; setim; clrmx";


        /// <summary>
        /// Property keys under which the SettingsData objects built in the constructor persist
        /// their current value.
        /// </summary>
        public const string CODE_TIME_MAX_MINUTES = "timeMaxMinutesDifference_actual";
        public const string CODE_TIME_WARNING = "timeWarning_actual";
        public const string CODE_BACK_FLOW = "backFlow_actual";
        public const string CODE_CONSUMPTION_DIFF = "consumpDiffNum_actual";
        public const string CODE_WMREMOVED = "wmRemoved_actual";

        /// <summary>
        /// Same code as CODE_ID_COMMON and CODE_ID_WATER.
        /// </summary>
        public static string VALUE_CODE_VYROBNI_CISLO = "C.1";
        public static string VALUE_CODE_KAPALINA_TARIF1 = "1.8.0";
        public static string VALUE_CODE_KAPALINA_TARIF2 = "2.8.1";

        /// <summary>
        /// Property keys for the three shared command flags in SettingsData; each is stored as "1"
        /// or "0".
        /// </summary>
        public const string CODE_CLRMX = "clrmx_cmd_actual";
        public const string CODE_CLRREMRITN = "clrRemRitn_cmd_actual";
        public const string CODE_TMOUT = "tmout_cmd_actual";
        public const string CODE_SHORT_CMD_ON = "shortCmdOn";
        public const string CODE_HIDE_UNITS_IN_EXPORT = "hideUnitsInExport";
        public const string CODE_RESTRICT_FAILED_READINGS = "restrictFailedReadings";
        public const string CODE_SAVE_UNSUCCESSFUL_READINGS = "saveUnsuccessfulReadings";
        /// <summary>
        /// Property key for the export-icon choices; ExportIconSettingsList's setter writes the
        /// list's ToString result under it.
        /// </summary>
        public const string CODE_EXPORTS_FOR_ICON = "exportsForIcon";
        /// <summary>
        /// Seven characters, each '0' or '1', the same symbols ExportSettingItem.ToString produces
        /// for an unchecked or checked box.
        /// </summary>
        public const string DEFULT_EXPORTS_FOR_ICON = "0010000";
        /// <summary>
        /// Minimum count used as the threshold for the quick-measure path.
        /// </summary>
        public const int COUNT_MIN_FOR_QUICK_MEASURE = 5;

        /// <summary>
        /// Separator string used inside state texts that combine a device count with a total.
        /// </summary>
        public const string STATE_APP_DEV_COUNT_SEPARATOR = "_all_";

        /// <summary>
        /// Passwords placed in the heslo field of the service-command records: the star value for
        /// time setting and maximum clearing, DEFAULT_PASS_1 for clrtam.
        /// </summary>
        public const string DEFAULT_PASS_STAR = "*";
        public const string DEFAULT_PASS_1 = "PASWORDTTY";
        public const string DEFAULT_PASS_2 = "PASWORDTTY2";

        /// <summary>
        /// Two-character value that the TimeoutCommAdapter setter falls back to whenever it rejects
        /// an input.
        /// </summary>
        public const string TIMEOUT_COMM_ADAPTER_DEFAULT = "1A";

        public const string IMG_GO_UP = "go_up.png";
        public const string IMG_GO_DOWN = "go_down.png";
        public const string IMG_RECORD = "rec.png";
        public const string IMG_RECORD_STOP = "recStop.png";
        public const string IMG_FILLED = "filled.png";
        public const string IMG_NOT_FILLED = "notFilled.png";
        public const string IMG_EXPORT = "save-2-48.png";
        /// <summary>
        /// Composite format for String.Format. The escaped h, m and s are literal letters, so a
        /// time of 14:05:09 starts as "14h05m09s", followed by "__" and the date as
        /// day_month_four-digit-year.
        /// </summary>
        public const string PARSE_DATE_TIME = "{0:HH\\hmm\\mss\\s__dd_MM_yyyy}";
        /// <summary>
        /// Device-side format: day, month, two-digit year, hour, minute and second, each two digits
        /// and separated by spaces.
        /// </summary>
        public const string PARSE_DATE_TIME_DEVICE = "{0:dd MM yy HH mm ss}";

        /// <summary>
        /// Static fields initialised from LangTags take their text once, when AppContext's type is
        /// first initialised. They keep that text afterwards.
        /// </summary>
        public static string FILL_FLAST_EMPTY = LangTags.No;
        public static string FILL_FLAST_HALF = LangTags.Partly;
        public static string FILL_FLAST_OK = LangTags.Yes;
        public static string MEASURE_STATE = "measured";
        public static string BOTTON_INFO_LIST_NOT = LangTags.PlannedReadingsListNotLoaded;
        public static string BOTTON_INFO_LIST_DOWNLOADED = LangTags.ReadingPlannigListLoadedSucc;
        public static string BOTTON_INFO_REC_START = LangTags.ReadingHasBegun;
        public static string BOTTON_INFO_REC_STOP = LangTags.ReadingHasBeenFinished;
        public static String BOTTON_INFO_STREET = LangTags.Street + ": ";
        public static String BOTTON_INFO_ST_NUM = LangTags.StreetNum + ": ";
        public static String BOTTON_INFO_FL_NUM = LangTags.FlatNum + ": ";
        public static String BOTTON_INFO_DEVICE = LangTags.DeviceId + ": ";
        public static string BOTTON_INFO_ERR_SELECT = LangTags.HaveToSelectItem;
        public static string BOTTON_INFO_MM_SAVED = LangTags.ValuesWereSaved;
        public static string BOTTON_INFO_MM_CANCELED = LangTags.ManualReadingCanceled;


        /// <summary>
        /// Base names of storage files. The folder names and the other file names follow further
        /// down.
        /// </summary>
        public const string STORAGE_FILE_NEW_MEASURES = "noveOdecty";
        public const string STORAGE_FILE_ALL_MEASURES_COMPLETE = "vsechnyOdecty";

        /// <summary>
        /// A property rather than a field, so the LangTags labels are concatenated again on every
        /// read. After the device key, each record alternates a value code with its display label,
        /// for example "C.1; &lt;factory number label&gt;".
        /// </summary>
        public static string EXPORT_REDUCED_CODES
        {
            get
            {
                // The VIP4IC004 record ends with "C.43" paired with the sensor-removed label. Its
                // pairs are not the same as in the other water-meter records.
                return "RED4WM010; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.Consumption + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.TotalTimeReading + "; C.3.8; " + LangTags.TotalTimeSensorRemoved + "; C.3.9; " + LangTags.TotalTimeMagneticFieldInfluence +
                    " :RED4WM050; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.Consumption + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.TotalTimeReading + "; C.3.8; " + LangTags.TotalTimeSensorRemoved + "; C.3.9; " + LangTags.TotalTimeMagneticFieldInfluence +
                    " :VIP4RTN010; 0.2.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReading +
                    " :RED4RITN050.c10_001; C.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReadingWarm + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.ReadingTime +
                    " :RED4RITN050.c11_001; C.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReadingWarm + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.ReadingTime +
                    " :EFL4WM020.v20_001; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.Consumption + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.TotalTimeReading + "; C.3.8; " + LangTags.TotalTimeSensorRemoved + "; C.3.9; " + LangTags.TotalTimeMagneticFieldInfluence +
                    " :ECM4WM020.v20_001; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.Consumption + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.TotalTimeReading + "; C.3.8; " + LangTags.TotalTimeSensorRemoved + "; C.3.9; " + LangTags.TotalTimeMagneticFieldInfluence +
                    " :VIP4IC004.v10_001; C.1; " + LangTags.FactoryNumber + "; C.44; " + LangTags.ReadingDate + "; C.43; " + LangTags.TotalTimeSensorRemoved;
            }
        }

        /// <summary>
        /// Same ':' and ';' layout with one code/label pair per device type. It lists the value
        /// that manual entry asks for.
        /// </summary>
        public static string MANUAL_MEASURE_CODES
        {
            get
            {
                // Includes a record keyed by the DEVICE_TYPE_UNKNOWN value. Spacing after the ':'
                // differs from record to record.
                return "RED4WM010;  1.8.0; " + LangTags.Consumption +
                    "  :RED4WM050;  1.8.0; " + LangTags.Consumption +
                    "  :VIP4RTN010; 6.8.5; " + LangTags.Consumption +
                    "  :RED4RITN050.c10_001; 6.8.5; " + LangTags.CurrentReading +
                    " :RED4RITN050.c11_001; 6.8.5; " + LangTags.CurrentReading +
                    " :?????; X.Y.Z; " + LangTags.Consumption +
                    "  :EFL4WM020.v20_001;  1.8.0; " + LangTags.Consumption +
                    "  :ECM4WM020.v20_001;  1.8.0; " + LangTags.Consumption;
            }
        }

        /// <summary>
        /// Code/label pairs shown as main values. The last record uses plain text labels (input1 to
        /// input4) instead of LangTags and has spaces before some separators.
        /// </summary>
        public static string MAIN_VALUES_CODES
        {
            get
            {
                return "RED4WM010; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.TotalAmount +
                    " :RED4WM050; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.TotalAmount +
                    " :VIP4RTN010; 0.2.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReading + "; 6.8.1; " + LangTags.PastReading +
                    " :RED4RITN050.c10_001; C.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReading + "; 6.8.1; " + LangTags.PastReading +
                    " :RED4RITN050.c11_001; C.1; " + LangTags.FactoryNumber + "; 6.8.5; " + LangTags.CurrentReading + "; 6.8.1; " + LangTags.PastReading +
                    " :EFL4WM020.v20_001; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.TotalAmount +
                    " :ECM4WM020.v20_001; C.1; " + LangTags.FactoryNumber + "; 1.8.0; " + LangTags.TotalAmount +
                    " :VIP4IC004.v10_001; C.1; " + LangTags.FactoryNumber + "; 9.8.1.1 ; input1; 9.8.2.1 ; input2 ; 9.8.3.1 ; input3 ; 9.8.4.1 ; input4";
            }
        }

        /// <summary>
        /// Returns the current LangTags text on each read instead of a copy captured at type
        /// initialisation.
        /// </summary>
        public static string BAD_PASSWD_OR_FILE
        {
            get
            {
                return LangTags.WrongPasswordOrFile;
            }
        }

        public static string MANUAL_MEASURE
        {
            get
            {
                return LangTags.ManualReading;
            }
        }

        /// <summary>
        /// Flat lists of codes with no device key; one list serves the water-meter types and the
        /// other the RTN-style types.
        /// </summary>
        public static string[] CODES_TO_EXPORT_WATER =
        {
            "F.F", "0.0", "C.1", "0.1", "1.8.1", "1.8.2", "1.8.0", "2.8.1", "2.8.2", "2.8.0",
            "0.9.2", "0.9.3", "0.3.2", "0.C.1", "0.2.0", "0.2.1", "0.2.4", "0.C.2", "C.8.1", "C.8.2",
            "C.8.0", "C.9.1", "C.9.2", "C.9.0", "C.50", "C.3.8", "C.3.9", "1.6.5", "1.6.0", "0.9.0", "0.6.0", "0.6.1",
            "C.41", "C.43", "C.44", "C.45", "C.46", "C.47", "C.48", "C.49", "C.50"
        };
        /// <summary>
        /// Holds codes that also occur in the COMPLETE_MEASURE_CODES records of the VIP4RTN010
        /// type.
        /// </summary>
        public static string[] CODES_TO_EXPORT_RTN = { "F.F", "C.1", "0.2.1", "6.8.1", "6.8.2", "6.8.3", "6.8.4", "6.8.5", "6.8.99.0",
                                                         "C.45", "C.45.1", "C.45.2", "C.45.3", "C.46", "C.46.1", "C.46.2", "C.51",
                                                        "C.43", "C.44", "C.52", "C.47", "C.49", "C.42", "C.50"};

        /// <summary>
        /// Error-code table in the same record layout. Each device key maps to the error code F.F
        /// with the value 0.
        /// </summary>
        public static string ERR_MEASURE_CODES = "RED4WM010;  F.F; 0 :RED4WM050;  F.F; 0 :VIP4RTN010; F.F; 0 :RED4RITN050.c10_001; F.F; 0 :RED4RITN050.c11_001; F.F; 0 :EFL4WM020.v20_001;  F.F; 0 :ECM4WM020.v20_001;  F.F; 0 :VIP4IC004.v10_001;  F.F; 0 ";

        /// <summary>
        /// Static field shared by every AppContext instance. RepeatMeasure reads and writes it
        /// through the instance.
        /// </summary>
        public static int repeatMeasure = 2;
        /// <summary>
        /// Folder names used when building storage paths under the application's storage location.
        /// </summary>
        public static string STORAGE_BRALENOR_FOLDER = "Bralenor";
        public static string STORAGE_MEASURE_LIST_FOLDER = "ml";
        public static string STORAGE_MEASURES_FOLDER = "odmery";
        public static string STORAGE_MEASURES_TRASH_FOLDER = "trash";
        public static string STORAGE_MEASURES_EXPORT_FOLDER = "exporty";
        public static string STORAGE_IMAGES_FOLDER = "img";
        public static string STORAGE_SERVIS_FOLDER = "servis";
        /// <summary>
        /// File base names for the admin serialised state, the reduced export and the service
        /// export.
        /// </summary>
        public const string STORAGE_FILE_BINARY_SERIALIZED = "spravcovska";
        public const string STORAGE_FILE_REDUCED_MEASURES = "redukovana";
        public const string STORAGE_FILE_ALL_SERVICE = "servisni";
        /// <summary>
        /// Device type key used when a device's type is not known. MANUAL_MEASURE_CODES has a
        /// record under this key.
        /// </summary>
        public const string DEVICE_TYPE_UNKNOWN = "?????";
        /// <summary>
        /// Divided by 10 with integer division to give the initial measureLinesCount: 43 / 10 = 4.
        /// </summary>
        public static int DEFAULT_LINES_COUNT = 43;
        public const string DEVICE_MEASURE_MANUAL = "Manual";

        /// <summary>
        /// Strings compared with or shown for status results. STRING_ALL is localised, while "ok"
        /// and "fail" are fixed.
        /// </summary>
        public static string STRING_ALL = LangTags.All;
        public static string STRING_OK = "ok";
        public static string STRING_FAIL = "fail";

        /// <summary>
        /// User messages for export and restore results, captured from LangTags at type
        /// initialisation.
        /// </summary>
        public static string SAY_SIMPLE_EXPORT_OK = LangTags.DataSavingSuccessful;
        public static string SAY_EXPORT_ALL_OK = LangTags.AllReadingsSavingSuccessful;
        public static string SAY_EXPORTOVEREMAIL_ALL_OK = LangTags.SendingAllReadingsOverEmailSuccessful;
        public static string SAY_EXPORT_SERVICE_OK = LangTags.SavingServiceDataSuccessful;
        public static string SAY_EXPORT_MANAGE_APP_OK = LangTags.SavingDataForManageAppSuccessful;
        public static string SAY_COMPLEX_EXPORT_OK = LangTags.SavingComplexDataSuccessful;
        public static string SAY_EXPORT_FAIL = LangTags.SavingDataFail;
        public static string SAY_EXPORTOVEREMAIL_ALL_FAIL = LangTags.SendingAllReadingsOverEmailFail;
        public static string SAY_NOT_IMPLEMENTED = LangTags.FunctionIsNotYetImplemented;
        public static string SAY_DATARESTORE_FAIL_PASSWORD = LangTags.FailToReadRestoringData +
                                                            LangTags.ToRestorePasswordHasToMatchRestoringData;

        /// <summary>
        /// File name of the planned-readings list.
        /// </summary>
        public static string DATA_MEASURE_LIST1 = "measure_list2.xml";

        /// <summary>
        /// Row colours by reading outcome. FromArgb with three arguments is red, green, blue, so
        /// 255,100,80 is a light red, and ATTEMPTED at 255,120,100 is a paler shade of it.
        /// </summary>
        public static Color COLOR_MEASURE_EMPTY = Color.FromArgb(255, 100, 80);
        public static Color COLOR_MEASURE_DONE = Color.SpringGreen;
        public static Color COLOR_MEASURE_HALF = Color.Yellow;
        public static Color COLOR_MEASURE_MANUAL = Color.Chartreuse;
        public static Color COLOR_MEASURE_ERROK = Color.Orange;
        public static Color COLOR_MEASURE_ERR_MANIPULATION_OK = Color.Violet;
        public static Color COLOR_MEASURE_EXPORT = Color.LimeGreen;
        public static Color COLOR_MEASURE_ATTEMPTED = Color.FromArgb(255, 120, 100);


        /// <summary>
        /// Labels for the manual-entry fields and their buttons.
        /// </summary>
        public static string HAND_MEASURE_TARIF1 = LangTags.Tarif1;
        public static string HAND_MEASURE_TARIF2 = LangTags.Tarif2;
        public static string HAND_MEASURE_TARIF3 = LangTags.Something;
        public static string SAVE_BT = LangTags.SaveValues;



        public static string STR_CANCEL = LangTags.Cancel;

        /// <summary>
        /// Callback that receives a list of measurement results as an untyped ArrayList.
        /// </summary>
        public delegate void ContMeasureDelegate(ArrayList al);

        /// <summary>
        /// Backing field for InstanceAC. It stays null until the first access.
        /// </summary>
        private static AppContext instance = null;

        /// <summary>
        /// Default port name. Each instance copies it into commPort when the instance is created,
        /// so later changes to COMM_PORT do not reach an existing instance.
        /// </summary>
        public static string COMM_PORT = "com0";

        public string commPort = COMM_PORT;

        /// <summary>
        /// Creates the instance on first access and returns that same object afterwards. There is
        /// no locking here, so the first access is expected from a single thread.
        /// </summary>
        public static AppContext InstanceAC
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppContext();
                }
                return instance;
            }
        }


        //**************** MEMBERS *****************
        private double timeMaxMinutesDifference;
        /// <summary>
        /// The next three fields are not read by any member shown here. The live thresholds are
        /// held in the SettingsData objects.
        /// </summary>
        private double timeWarningMinutesDifference;
        private float backFlow;
        private float consumptionDiff;



        /// <summary>
        /// Saved state files. getNewestSavedState treats element 0 as the newest, so whoever fills
        /// the list must sort it newest first.
        /// </summary>
        List<FileInfo> savedStateL = null;
        String timeoutCommAdapter;
        /// <summary>
        /// Lookup tables filled from outside, keyed by device type. The string[][] forms hold
        /// code/label pairs split out of the delimited tables above.
        /// </summary>
        Hashtable deviceIdHT;
        Dictionary<string, string[]> deviceCodesD;
        Dictionary<string, string[][]> deviceReducedCodesD;
        Dictionary<string, string[][]> manualMeasureCodesD;
        Dictionary<string, string[][]> errMeasureCodesD;
        Dictionary<string, string[][]> mainValuesCodesD;
        /// <summary>
        /// Menu item whose Checked flag ShortCmdOn reports. It must be assigned before ShortCmdOn
        /// is read.
        /// </summary>
        MenuItem shortCmdOnMI;
        /// <summary>
        /// Culture-independent number format with '.' as the decimal separator, built in the
        /// constructor and returned by NFI.
        /// </summary>
        NumberFormatInfo nfi;
        String streetName = null;
        String streetNumber = null;
        String flatNumber = null;
        String lastName = null;
        String floorNumber = null;
        string deviceNumber = null;
        /// <summary>
        /// The device currently being read. Its setter moves the previous value into
        /// pastDeviceNumberMeasured.
        /// </summary>
        string deviceNumberMeasuring = null;
        string[] pastMeasureDone;
        string pastDeviceNumberMeasured = null;
        AddrMO addr_MO = null;
        Dictionary<string, string> measureDevice = null;
        bool treeViewEnabled = false;
        /// <summary>
        /// Current and previous screen state. The StateCurrent setter and setStateCurrent_noUpdate
        /// each decide differently when statePrev is overwritten.
        /// </summary>
        StateScreen stateCurrent;
        StateScreen statePrev;
        FileInfo saveStateFI = null;
        String saveStateBasePath;
        /// <summary>
        /// Starts at DEFAULT_LINES_COUNT / 10, which is 4. The constructor assigns the same value
        /// again.
        /// </summary>
        int measureLinesCount = (AppContext.DEFAULT_LINES_COUNT / 10);

        /// <summary>
        /// The plain login password is kept alongside its SHA-1 and MD5 hashes, and the
        /// LOGIN_PASSWORD setter recomputes both hashes.
        /// </summary>
        String loginUsername;
        String loginPassword;
        byte[] defaultLoginUserHash;
        byte[] defaultLoginPassHash;

        byte[] passwdMD5Crypt = null;
        byte[] passwdSHA1Hash = null;
        byte[] defaultCryptPassHash;

        /// <summary>
        /// Default login credentials as plain static strings.
        /// </summary>
        public static string DEFAULT_USERNAME = "k";
        public static string DEFAULT_PASSWORD = "k";

        public static bool IS_MELBELIO = false;
        public static bool IS_MELROVIK = false;

        /// <summary>
        /// Path or name of the loaded planned-readings file, set through FileML.
        /// </summary>
        String fileML = null;


        /// <summary>
        /// Prepared parameter records for the three service commands, filled by initServiceCmds and
        /// read through ParamTime, ParamClrmx and ParamClrTam.
        /// </summary>
        private STR_PARAM paramTime;
        private STR_PARAM paramClrmx;
        private STR_PARAM paramClrTam;


        /// <summary>
        /// Wraps one numeric setting within an inclusive range. A value assigned through ActualVal
        /// falls back to the default when out of range and is persisted under propertyKey. It also
        /// carries three command flags that are static, so every SettingsData instance shares them.
        /// </summary>
        public class SettingsData
        {
            private float min;
            private float max;
            private float step;
            private float defVal;
            private float actualVal;
            private String propertyKey;

            /// <summary>
            /// vals must hold at least four elements in the order min, max, step, default. A fifth
            /// element is used as the starting value only if it lies within [min, max]. For
            /// example, {1, 20, 1, 10} gives min 1, max 20, step 1 and value 10, and {1, 20, 1, 10,
            /// 25} also starts at 10 because 25 is out of range.
            /// </summary>
            public SettingsData(float[] vals, String propertyKey)
            {
                this.propertyKey = propertyKey;
                min = vals[0];
                max = vals[1];
                step = vals[2];
                defVal = vals[3];
                // Fewer than four elements throws IndexOutOfRangeException on the assignments
                // above, before this check runs.
                if (vals.Length == 5 && validateVal(vals[4]))
                {
                    actualVal = vals[4];
                }
                else
                {
                    actualVal = vals[3];
                }

            }

            /// <summary>
            /// Both bounds are inclusive, so min and max themselves are valid. Step is not checked:
            /// 2.5 passes for a 1..20 setting with step 1.
            /// </summary>
            public bool validateVal(float val)
            {
                if (val >= min && val <= max)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Changes only the in-memory value. Unlike the ActualVal setter, it does not write to
            /// the properties store.
            /// </summary>
            public void restoreDefault()
            {
                this.actualVal = defVal;
            }

            public float ActualVal
            {
                get { return actualVal; }
                set
                {
                   // An out-of-range value is replaced by the default rather than clamped. With
                   // range 100..10000 and default 1000, assigning 20000 stores 1000, not 10000.
                   this.actualVal = validateVal(value)?value:defVal;
                   // Persists the resulting value, not the requested one, as text from
                   // float.ToString, which formats with the current culture.
                   ControllContext.InstanceCC.Properties.setProperty(propertyKey, actualVal.ToString());                
                }
            }

            public float Min
            {
                get
                {
                    return min;
                }
            }

            public float Max
            {
                get
                {
                    return max;
                }
            }

            public float DefVal
            {
                get
                {
                    return defVal;
                }
            }
            public float Step
            {
                get
                {
                    return step;
                }
            }

            // static commands bifore measure    
            static BoolObjectMy clrmx = new BoolObjectMy(false);
            /// <summary>
            /// Static flags, so an instance's Clrmx, Tmout and ClrRemRitn all read and write the
            /// same three objects shared by every SettingsData.
            /// </summary>
            static BoolObjectMy tmout = new BoolObjectMy(false);
            static BoolObjectMy clrRemRitn = new BoolObjectMy(false);

            /// <summary>
            /// Returns the shared flag object itself, so a holder of it sees later changes made
            /// through the Clrmx property.
            /// </summary>
            public BoolObjectMy getClrmxObject()
            {
                return clrmx;
            }

            /// <summary>
            /// The setter updates the shared flag and then persists "1" or "0" under CODE_CLRMX.
            /// Tmout and ClrRemRitn below follow the same pattern with their own keys.
            /// </summary>
            public Boolean Clrmx
            {
                get
                {
                    return clrmx.getBool();
                }
                set
                {
                    clrmx.setBool(value);
                    // Written on every assignment, even when the value does not change.
                    ControllContext.InstanceCC.Properties.setProperty(CODE_CLRMX, value ? "1" : "0");
                }
            }

            public BoolObjectMy getTmoutObject()
            {
                return tmout;
            }

            public Boolean Tmout
            {
                get
                {
                    return tmout.getBool();
                }
                set
                {
                    tmout.setBool(value);
                    ControllContext.InstanceCC.Properties.setProperty(CODE_TMOUT, value ? "1" : "0");
                }
            }

            public BoolObjectMy getClrRemRitnObject()
            {
                return clrRemRitn;
            }

            
            public Boolean ClrRemRitn
            {
                get
                {
                    return clrRemRitn.getBool();
                }
                set
                {
                    clrRemRitn.setBool(value);
                    ControllContext.InstanceCC.Properties.setProperty(CODE_CLRREMRITN, value ? "1" : "0");
                }
            }

        }

        // Delegate holding export function
        public delegate bool ExportDataDelegate(StateHolderMy stateHolderMy);

        /// <summary>
        /// One export option shown as a check box: it owns the CheckBox, its label and the export
        /// function to run when the box is checked.
        /// </summary>
        public class ExportSettingItem
        {
            public string Message {get; set; }
            /// <summary>
            /// Created in the constructor, so isOn and ToString can rely on it being non-null.
            /// </summary>
            private CheckBox checkbox;
            
            private ExportDataDelegate exportDataDelegate;

            /// <summary>
            /// The message becomes both the Message property and the check box text. The initial
            /// checked state comes from checkboxChecked.
            /// </summary>
            public ExportSettingItem(ExportDataDelegate exportDataDelegate, String message, bool checkboxChecked)
            {
                this.Message = message;
                this.exportDataDelegate = exportDataDelegate;
                this.checkbox = new CheckBox();
                checkbox.Checked = checkboxChecked;
                checkbox.Text = message;

            }

            /// <summary>
            /// Reads the live check box, so it reflects the user's current choice, not the
            /// constructor argument.
            /// </summary>
            public bool isOn()
            {
                return checkbox.Checked;
            }
            public CheckBox getCheckBox()
            {
                return this.checkbox;
            }
            public ExportDataDelegate getExportDelegate()
            {
                return exportDataDelegate;
            }



            /// <summary>
            /// Gives one character per item, "1" when checked and "0" otherwise; these are the
            /// symbols DEFULT_EXPORTS_FOR_ICON is made of.
            /// </summary>
            public override String ToString()
            {
                if (!checkbox.Checked)
                {
                    return "0";
                } else
                {
                    return "1";
                }
            }
        }

        /// <summary>
        /// Instance defaults: COM port checking on and saving of unsuccessful readings on.
        /// Assigning these fields directly does not persist anything; only the
        /// SaveUnsuccessfulReadings setter does.
        /// </summary>
        bool checkComPorts = true;
        bool saveUnsuccessfulReadings = true;

        /// <summary>
        /// Predicate that decides whether a device status qualifies for an export, given the target
        /// status and a list of single statuses to match.
        /// </summary>
        public delegate bool ValidateDeviceStatusToExport(MeasureStatus deviceStatus, 
            MeasureStatus statusExport, List<MeasureStatus> statusExportSingleStatusesMatchL);

        /// <summary>
        /// Signature of a specific exporter: all devices, the status to export, statuses excluded
        /// as not read, a file type name and the state holder.
        /// </summary>
        public delegate bool ExportSpecificDelegate(Hashtable allDevicesDMO_HT, MeasureStatus measureStatus,
            List<MeasureStatus> statusNotReadToExportL, String fileTypeName, StateHolderMy stateHolderMy);
        /// <summary>
        /// Validator that returns a string for a given input string.
        /// </summary>
        public delegate String ValidateStringValue(String val);
        /// <summary>
        /// Threshold settings built in the constructor, one per WARN_ array.
        /// </summary>
        private SettingsData settingTimeMaxSet, settingTimeWarning, settingBackFlow, settingConsumpDiff, settingRitnRem;

        /// <summary>
        /// These two start false. Their setters persist to the properties store; field
        /// initialisation does not.
        /// </summary>
        private bool hideUnitsInExport;
        private bool restrictFailedReadings;
        /// <summary>
        /// Email destination. Its setter may enable the email controls stored in EmailGuiElements.
        /// </summary>
        private EmailUtilsMy.DestinationEmailInfo destinationEmailInfo;
        /// <summary>
        /// The checked state of the export-icon options, persisted as a string through
        /// ExportIconSettingsList.
        /// </summary>
        private ListMyToString<ExportSettingItem> exportIconSettingsList;

        /// <summary>
        /// Slot 0 must hold a Control and slot 1 a MenuItem; the DestinationEmailInfo setter casts
        /// them to those types.
        /// </summary>
        public object[] EmailGuiElements = new object[2];

        /// <summary>
        /// Each array is {min, max, step, default} for SettingsData. For example, {100, 2400, 100,
        /// 1200} allows 100 to 2400 in steps of 100 and starts at 1200.
        /// </summary>
        public static readonly float[] WARN_TIME_MAX_MINUTES_DIFFERENCE = { 1, 20, 1, 10 };
        public static readonly float[] WARN_TIME_WARNING_MINUTES_DIFFERENCE = { 100, 2400, 100, 1200 };
        public static readonly float[] WARN_BACK_FLOW = { 100, 10000, 100, 1000 };
        public static readonly float[] WARN_CONSUMPTION_DIFF = { 100, 10000, 100, 1000 };
        public static readonly float[] WARN_WM_REMOVED_TIME = { 1, 50, 1, 20 };
        /// <summary>
        /// Digits 1 to 9, for use with IndexOfAny to test whether a value string holds any non-zero
        /// digit: "000.000" gives -1 and "000.010" gives 5.
        /// </summary>
        public static readonly char[] FILTER_NON_ZERO = {'1', '2', '3', '4', '5', '6', '7', '8', '9'};
        /// <summary>
        /// Display label for each device command value. Only the nine commands listed have an
        /// entry, and a lookup of any other command throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<eCommand, string> RedasCmdDesc = new Dictionary<eCommand, string>()
        {
            {eCommand.clrmx, LangTags.MaximumZeroing},
            {eCommand.settim, LangTags.TimeSetting},
            {eCommand.read, LangTags.Reading},
            {eCommand.fastread, LangTags.SpeedReading},
            {eCommand.rfinfo, LangTags.FindRFAdapterVersion},
            {eCommand.rfparams, LangTags.FindRFAdapterSetting},
            {eCommand.close, LangTags.ChannelClosing},
            {eCommand.timeout, LangTags.TimeoutSetting},
            {eCommand.clrtam, LangTags.IndicatorRemovalZeroing}
        }; 

        /// <summary>
        /// Per device type key: {value code, float threshold, message}. Every entry here uses the
        /// same code, threshold and message.
        /// </summary>
        public static readonly Dictionary<String, Object[]> ERR_BATTERY_LOW = new Dictionary<String, Object[]>
            {
                {"RED4WM010", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"RED4WM050", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"VIP4RTN010", new Object[] {"C.47", 2.5f, LangTags.BatteryLowVoltage}},
                {"RED4RITN050.c10_001", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"RED4RITN050.c11_001", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"EFL4WM020.v20_001", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"ECM4WM020.v20_001", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}},
                {"VIP4IC004.v10_001", new Object[] {"C.47", 2.5f,  LangTags.BatteryLowVoltage}}
            };

        /// <summary>
        /// Per device type key: {code prefix, int, int, float threshold, message}. The prefix
        /// matches the 1.8.99.x codes listed for these types in COMPLETE_MEASURE_CODES.
        /// </summary>
        public static readonly Dictionary<String, Object[]> ERR_USER_MAX_CONSUMPT_DIFF = new Dictionary<String, Object[]>
            {
                {"RED4WM010", new Object[] {"1.8.99.", 1,18, 10.0f,  LangTags.ConsumptionChangeTooBig}},
                {"RED4WM050", new Object[] {"1.8.99.", 1,18, 10.0f, LangTags.ConsumptionChangeTooBig}},
                {"EFL4WM020.v20_001", new Object[] {"1.8.99.", 1,18, 10.0f, LangTags.ConsumptionChangeTooBig}},
                {"ECM4WM020.v20_001", new Object[] {"1.8.99.", 1,18, 10.0f, LangTags.ConsumptionChangeTooBig}}
            };
        /// <summary>
        /// Per device type key: {value code, float threshold, message}, for the four water-meter
        /// types only.
        /// </summary>
        public static readonly Dictionary<String, Object[]> ERR_USER_BACK_FLOW = new Dictionary<String, Object[]>
            {
                {"RED4WM010", new Object[] {"1.8.2", 10.0f,  LangTags.BackFlow}},
                {"RED4WM050", new Object[] {"1.8.2", 10.0f,  LangTags.BackFlow}},
                {"EFL4WM020.v20_001", new Object[] {"1.8.2", 10.0f, LangTags.BackFlow}},
                {"ECM4WM020.v20_001", new Object[] {"1.8.2", 10.0f, LangTags.BackFlow}}
            };

        /// <summary>
        /// Same {code, float, message} layout, keyed on code C.3.8 for the same four types.
        /// </summary>
        public static readonly Dictionary<String, Object[]> ERR_USER_WM_REMOVED_TIME = new Dictionary<String, Object[]>
            {
                {"RED4WM010", new Object[] {"C.3.8", 10.0f,  LangTags.ElectronicSealingBroken}},
                {"RED4WM050", new Object[] {"C.3.8", 10.0f,  LangTags.ElectronicSealingBroken}},
                {"EFL4WM020.v20_001", new Object[] {"C.3.8", 10.0f, LangTags.ElectronicSealingBroken}},
                {"ECM4WM020.v20_001", new Object[] {"C.3.8", 10.0f, LangTags.ElectronicSealingBroken}}
            };
        /// <summary>
        /// Per device type key, a map from a value code to the message to use for that code.
        /// </summary>
        public static readonly Dictionary<String, Dictionary<String, String>> ERR_USER_CHECK_NON_ZERO = new
            Dictionary<String, Dictionary<String, String>>
            {
                {"RED4WM010", new Dictionary<String, String>{{"C.3.9", LangTags.TimeMagneticFieldInfluence}}},
                {"RED4WM050", new Dictionary<string, string> {{"C.3.9", LangTags.TimeMagneticFieldInfluence}}},
                {"EFL4WM020.v20_001", new Dictionary<string, string> {{"C.3.9", LangTags.TimeMagneticFieldInfluence}}},
                {"ECM4WM020.v20_001", new Dictionary<string, string> {{"C.3.9", LangTags.TimeMagneticFieldInfluence}}}
            };
        /// <summary>
        /// Per device type key: {value code, int, message}. Unlike the other tables, the second
        /// element is an int rather than a float, so a reader has to cast it to the right type.
        /// </summary>
        public static readonly Dictionary<String, Object[]> ERR_USER_RTN_DOWN_LOG_AND = new Dictionary<String, Object[]>
            {
                {"VIP4RTN010", new Object[] {"F.F", 8,  LangTags.IndicatorRemoval}},
                {"RED4RITN050.c10_001", new Object[] {"F.F", 8,  LangTags.IndicatorRemoval}},
                {"RED4RITN050.c11_001", new Object[] {"F.F", 8,  LangTags.IndicatorRemoval}}
            };

        /// <summary>
        /// The order matters. The settings come first; StateCurrent is assigned before the service
        /// commands; STATUS_D is rebuilt last, so every construction replaces the static map.
        /// </summary>
        public AppContext()
        {
            this.settingTimeMaxSet = new SettingsData(WARN_TIME_MAX_MINUTES_DIFFERENCE, CODE_TIME_MAX_MINUTES);
            this.settingTimeWarning = new SettingsData(WARN_TIME_WARNING_MINUTES_DIFFERENCE, CODE_TIME_WARNING);
            this.settingBackFlow = new SettingsData(WARN_BACK_FLOW, CODE_BACK_FLOW);
            this.settingConsumpDiff = new SettingsData(WARN_CONSUMPTION_DIFF, CODE_CONSUMPTION_DIFF);
            this.settingRitnRem = new SettingsData(WARN_WM_REMOVED_TIME, CODE_WMREMOVED);
            // All five settings start at their array defaults, because each WARN_ array has only
            // four elements.
            AllowMaxResetCMD = false;
            // Fixes '.' as the decimal separator whatever the user's culture is.
            nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            // Goes through the setter, so statePrev takes the enum's zero value that stateCurrent
            // held before.
            this.StateCurrent = StateScreen.NotDownloaded;
            streetName = null;
            streetNumber = null;
            flatNumber = null;
            lastName = null;
            addr_MO = null;
            measureDevice = null;
            // Assigns the static default again through the property.
            CommPort = COMM_PORT;
            // Integer division: 43 / 10 = 4.
            measureLinesCount = (AppContext.DEFAULT_LINES_COUNT / 10);
            // Builds the three command records returned by ParamTime, ParamClrmx and ParamClrTam.
            initServiceCmds();
            // STATUS_D is static, so this replaces the map seen by every caller of getStatusText.
            fillStatusHT();
        }

        /// <summary>
        /// Each record sets the command, the password field and the device open/close flags. Only
        /// the clrtam record uses a different password constant.
        /// </summary>
        private void initServiceCmds()
        {
            // The three records differ only in command and password; the device flags are the same
            // in all of them.
            paramTime = new STR_PARAM();
            paramTime.command = eCommand.settim;
            paramTime.heslo = DEFAULT_PASS_STAR;
            paramTime.str_device.no_open = true;
            paramTime.str_device.no_close = false;


            paramClrmx = new STR_PARAM();
            paramClrmx.command = eCommand.clrmx;
            paramClrmx.heslo = DEFAULT_PASS_STAR;
            paramClrmx.str_device.no_open = true;
            paramClrmx.str_device.no_close = false;

            paramClrTam = new STR_PARAM();
            paramClrTam.command = eCommand.clrtam;
            paramClrTam.heslo = DEFAULT_PASS_1;
            paramClrTam.str_device.no_open = true;
            paramClrTam.str_device.no_close = false;

        }


        /// <summary>
        /// Static map from a status to its short display text. It is null until the first
        /// AppContext is constructed.
        /// </summary>
        public static Dictionary<MeasureStatus, string> STATUS_D;

        /// <summary>
        /// Throws KeyNotFoundException for a status that fillStatusHT did not add, and
        /// NullReferenceException if called before any construction.
        /// </summary>
        public string getStatusText(MeasureStatus ms)
        {
            return STATUS_D[ms];
        }

        /// <summary>
        /// Creates a new dictionary each time, so the Add calls cannot hit a duplicate key left
        /// over from a previous run.
        /// </summary>
        private void fillStatusHT()
        {
            // Some texts combine localised tags, for example ErrValueOK becomes the "yes" text
            // followed by "(Err)".
            STATUS_D = new Dictionary<MeasureStatus, string>();
            STATUS_D.Add(MeasureStatus.NotDefined, LangTags.UnknownShrt);
            STATUS_D.Add(MeasureStatus.NotMeasured, LangTags.No);
            STATUS_D.Add(MeasureStatus.Ok, LangTags.Yes);
            STATUS_D.Add(MeasureStatus.ChangedRF, LangTags.NEqRF);
            STATUS_D.Add(MeasureStatus.ErrValueOK, LangTags.Yes + "(Err)");
            STATUS_D.Add(MeasureStatus.ErrUserManipValueOK, LangTags.Yes + "(" + LangTags.Influence + ")");
            STATUS_D.Add(MeasureStatus.Manual, LangTags.Manually);
            // These texts are fixed strings and do not change with the LangTags language.
            STATUS_D.Add(MeasureStatus.Error_conn, "Err(Spoj.)");
            STATUS_D.Add(MeasureStatus.Error_signal, "Err(" + LangTags.SignalSh + ")");
            STATUS_D.Add(MeasureStatus.Error_usr, "Err(" + LangTags.UserSh + ")");
            STATUS_D.Add(MeasureStatus.Error_dev, "Err(" + LangTags.DeviceSh + ")");
            STATUS_D.Add(MeasureStatus.Error_AddrId, "Err(ID!=RF)");
            STATUS_D.Add(MeasureStatus.Error_RfAddr, "Err(" + LangTags.RFAddress + ")");
            STATUS_D.Add(MeasureStatus.Exported, LangTags.Saved);
            STATUS_D.Add(MeasureStatus.ServiceCmdOK, LangTags.Serviceable + "(" + LangTags.Yes + ")");
            
            STATUS_D.Add(MeasureStatus.NotCompleted, LangTags.ConnectionNotFinishedSh);
            STATUS_D.Add(MeasureStatus.Attempted, LangTags.ConnectionNotEstablishedSh);
        }

        //**************** PROPERTIES *****************
        
        public string CommPort
        {
            // Plain pass-through. Whether the name is a valid port is not checked here.
            get
            {
                return commPort;
            }
            set
            {
                commPort = value;
            }
        }
        
        /// <summary>
        /// The selection fields below are cleared together by setSelectedObjectNull.
        /// </summary>
        public System.String StreetName
        {
            get
            {
                return streetName;
            }
            set
            {
                streetName = value;
            }
        }

        public System.String StreetNumber
        {
            get
            {
                return streetNumber;
            }
            set
            {
                streetNumber = value;
            }

        }

        public System.String FlatNumber
        {
            get
            {
                return flatNumber;
            }
            set
            {
                flatNumber = value;
            }

        }

        public System.String LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }

        }

        public System.String FloorNumber
        {
            get
            {
                return floorNumber;
            }
            set
            {
                floorNumber = value;
            }

        }

        /// <summary>
        /// DeviceNumber is not cleared by setSelectedObjectNull, unlike the address fields.
        /// </summary>
        public System.String DeviceNumber
        {
            get
            {
                return deviceNumber;
            }
            set
            {
                deviceNumber = value;
            }

        }

        /// <summary>
        /// The selected address object. It is null after construction and after
        /// setSelectedObjectNull.
        /// </summary>
        public AddrMO Addr_MO
        {
            get
            {
                return this.addr_MO;
            }
            set
            {
                addr_MO = value;
            }

        }

        /// <summary>
        /// Key/value pairs of the selected measuring device, replaced as a whole.
        /// </summary>
        public Dictionary<String, String> MeasureDevice
        {
            get
            {
                return this.measureDevice;
            }
            set
            {
                measureDevice = value;
            }

        }

        public bool TreeViewEnabled
        {
            get
            {
                return this.treeViewEnabled;
            }
            set
            {
                treeViewEnabled = value;
            }

        }

        /// <summary>
        /// An instance property over a static field, so an assignment through any instance changes
        /// the value for all of them.
        /// </summary>
        public int RepeatMeasure
        {
            get
            {
                return AppContext.repeatMeasure;
            }
            set
            {
                repeatMeasure = value;
            }

        }

        /// <summary>
        /// Starts at 4 (43 / 10) and takes any assigned value without a range check.
        /// </summary>
        public int MeasureLinesCount
        {
            get
            {
                return this.measureLinesCount;
            }
            set
            {
                measureLinesCount = value;
            }

        }

        /// <summary>
        /// The stored value is returned unchanged; nothing is resolved or checked.
        /// </summary>
        public String FileML
        {
            get
            {
                return this.fileML;
            }
            set
            {
                this.fileML = value;
            }

        }

        /// <summary>
        /// Device code tables, assigned from outside. They stay null until then.
        /// </summary>
        public Dictionary<String, String[]> DeviceCodesD
        {
            get
            {
                return this.deviceCodesD;
            }
            set
            {
                this.deviceCodesD = value;
            }

        }

        public Hashtable DeviceIdHT
        {
            get
            {
                return this.deviceIdHT;
            }
            set
            {
                deviceIdHT = value;
            }

        }

        public Dictionary<String, string[][]> DeviceReducedCodesD
        {
            get
            {

                return this.deviceReducedCodesD;
            }
            set
            {
                this.deviceReducedCodesD = value;
            }

        }

        public Dictionary<String, string[][]> ManualMeasureCodesD
        {
            get
            {

                return this.manualMeasureCodesD;
            }
            set
            {
                this.manualMeasureCodesD = value;
            }

        }

        public Dictionary<String, string[][]> ErrMeasureCodesD
        {
            get
            {

                return this.errMeasureCodesD;
            }
            set
            {
                this.errMeasureCodesD = value;
            }

        }
        public Dictionary<String, string[][]> MainValuesCodesD
        {
            get
            {

                return this.mainValuesCodesD;
            }
            set
            {
                this.mainValuesCodesD = value;
            }

        }

        /// <summary>
        /// Auto-property mapping a device type key to its commands. It is null until assigned.
        /// </summary>
        public Dictionary<string, eCommand[]> DeviceCommandMappingD
        {
            get; set;
        }

        /// <summary>
        /// Defaults to true through the field initialiser.
        /// </summary>
        public bool CheckComPorts
        {
            get
            {

                return this.checkComPorts;
            }
            set
            {
                this.checkComPorts = value;
            }

        }

        /// <summary>
        /// Typed as object so that any object can be assigned. Setting a non-MenuItem throws
        /// InvalidCastException.
        /// </summary>
        public Object ShortCmdOn
        {
            get
            {
                // Boxes the menu item's Checked state as a bool. It throws NullReferenceException
                // while no menu item has been assigned.
                return shortCmdOnMI.Checked;
            }
            set
            {
                // Stores a reference, so later checks and unchecks of the menu item show through
                // the getter.
                this.shortCmdOnMI = (MenuItem)value;
            }
        }

        /// <summary>
        /// Accepts only two-character values other than "FF" and "00". Any other value is logged
        /// and replaced by the default before it is stored.
        /// </summary>
        public String TimeoutCommAdapter
        {
            get
            {
                return timeoutCommAdapter;
            }
            set
            {
                // The comparisons ignore case, so "ff" is rejected like "FF". A length of 1 such
                // as "5" fails the first test. "0A" passes and is stored as given. A null value
                // throws on .Length.
                if (value.Length != 2 || String.Compare(value, "FF", true) == 0 || String.Compare(value, "00", true) == 0 || String.Compare(value, "0", true) == 0)
                {
                    FileUtilsLib.logMeasureApp("forbidden timeout value setting:" + value + ", default used instead");
                    // Overwrites the parameter, so the default is what gets stored on the next
                    // line.
                    value = TIMEOUT_COMM_ADAPTER_DEFAULT;
                }
                this.timeoutCommAdapter = value;
            }
        }

        /// <summary>
        /// The list is stored by reference, so a caller that changes it afterwards changes what
        /// getNewestSavedState sees.
        /// </summary>
        public List<FileInfo> SavedStateL
        {
            get
            {
                return this.savedStateL;
            }
            set
            {
                this.savedStateL = value;
            }
        }

        /// <summary>
        /// Returns element 0, or null when the list is null or empty. It does not compare file
        /// times itself.
        /// </summary>
        public FileInfo getNewestSavedState()
        {
            if (savedStateL != null && savedStateL.Count > 0)
            {
                return savedStateL[0];
            }
            return null;
        }

        /// <summary>
        /// Resets the selection to nothing chosen. DeviceNumber, DeviceNumberMeasuring and the
        /// past-measure fields are left as they are.
        /// </summary>
        public void setSelectedObjectNull()
        {
            streetName = null;
            streetNumber = null;
            flatNumber = null;
            lastName = null;
            floorNumber = null;
            addr_MO = null;
            measureDevice = null;
            // Also turns off the tree view enable flag.
            treeViewEnabled = false;

        }

        /// <summary>
        /// Each assignment moves the previous value into PastDeviceNumberMeasured. After setting
        /// "A" and then "B", the past value is "A" and the current one is "B".
        /// </summary>
        public string DeviceNumberMeasuring
        {
            get
            {
                return this.deviceNumberMeasuring;
            }
            set
            {
                // Must run before the field is overwritten, or the old value would be lost.
                pastDeviceNumberMeasured = deviceNumberMeasuring;
                this.deviceNumberMeasuring = value;
            }

        }
        /// <summary>
        /// Holds the array passed in, by reference.
        /// </summary>
        public String[] PastMeasureDone
        {
            get
            {
                return pastMeasureDone;
            }
            set
            {
                pastMeasureDone = value;
            }
        }

        /// <summary>
        /// Usually updated by the DeviceNumberMeasuring setter. This setter lets a caller overwrite
        /// it directly.
        /// </summary>
        public string PastDeviceNumberMeasured
        {
            get
            {
                return pastDeviceNumberMeasured;
            }
            set
            {
                this.pastDeviceNumberMeasured = value;
            }
        }



        /// <summary>
        /// Plain storage of the login user name. Nothing is hashed here.
        /// </summary>
        public String LOGIN_USERNAME
        {
            get
            {
                return this.loginUsername;
            }
            set
            {
                this.loginUsername = value;
            }
        }

        /// <summary>
        /// Assigning the password also recomputes the SHA-1 and MD5 hashes from it, so the two
        /// hashes always follow the last assigned password.
        /// </summary>
        public String LOGIN_PASSWORD
        {
            get
            {
                return this.loginPassword;
            }
            set
            {
                this.loginPassword = value;
                // Both hashes come from CryptoUtils. PasswdSHA1Hash returns the first, while
                // PasswdCrypt and PASSWD_MD5_CRYPT both return the second.
                passwdSHA1Hash = CryptoUtils.getSHA1Hash(this.loginPassword);
                passwdMD5Crypt = CryptoUtils.getMD5Hash(this.loginPassword);
            }
        }
        /// <summary>
        /// Current save-state file and its base folder, both stored as assigned.
        /// </summary>
        public FileInfo SaveStateFI
        {
            get
            {
                return this.saveStateFI;
            }
            set
            {
                saveStateFI = value;
            }

        }

        public String SaveStateBasePath
        {
            get
            {
                return saveStateBasePath;
            }
            set
            {
                this.saveStateBasePath = value;
            }
        }

        /// <summary>
        /// Returns the same MD5 field as PASSWD_MD5_CRYPT. It is null until LOGIN_PASSWORD has been
        /// set.
        /// </summary>
        public byte[] PasswdCrypt
        {
            get
            {
                return passwdMD5Crypt;
            }
        }

        /// <summary>
        /// SHA-1 hash of the last assigned password. It is null until then.
        /// </summary>
        public byte[] PasswdSHA1Hash
        {
            get
            {
                return passwdSHA1Hash;
            }
        }

        /// <summary>
        /// Returns the single shared instance built in the constructor, so changes a caller makes
        /// to it affect every other user of NFI.
        /// </summary>
        public NumberFormatInfo NFI
        {
            get
            {
                return nfi;
            }
        }

        /// <summary>
        /// Builds a new format object on every read, using ':' as the decimal separator, so 12.5
        /// formatted with "F1" becomes "12:5".
        /// </summary>
        public NumberFormatInfo NFI2
        {
            get
            {
                // A fresh object each time means that a caller changing it leaves other callers
                // unaffected.
                NumberFormatInfo nfibigD = new NumberFormatInfo();
                nfibigD.NumberDecimalSeparator = ":";
                return nfibigD;
            }
        }


        /// <summary>
        /// Read-only views of byte arrays that no member shown here assigns.
        /// </summary>
        public byte[] DEFAULT_LOGIN_USER_HASH
        {
            get { return defaultLoginUserHash; }
        }
        public byte[] DEFAULT_LOGIN_PASS_HASH
        {
            get { return defaultLoginPassHash; }
        }

        /// <summary>
        /// Alias for the same MD5 field as PasswdCrypt.
        /// </summary>
        public byte[] PASSWD_MD5_CRYPT
        {
            get { return passwdMD5Crypt; }
        }

        /// <summary>
        /// Setters replace the whole SettingsData object; the replacement's own range and default
        /// then apply.
        /// </summary>
        public SettingsData SettingTimeMaxSet
        {
            get { 
                return settingTimeMaxSet; }
            set { settingTimeMaxSet = value; }
        }

        public SettingsData SettingTimeWarning
        {
            get { return settingTimeWarning; }
            set { settingTimeWarning = value; }
        }

        public SettingsData SettingBackFlow
        {
            get { return settingBackFlow; }
            set { settingBackFlow = value; }
        }

        public SettingsData SettingConsumpDiff
        {
            get { return settingConsumpDiff; }
            set { settingConsumpDiff = value; }
        }

        public SettingsData SettingWmRemoved
        {
            get { return settingRitnRem; }
            set { settingRitnRem = value; }
        }

        /// <summary>
        /// The three prepared service-command records built by initServiceCmds.
        /// </summary>
        public STR_PARAM ParamTime
        {
            get { return paramTime; }
        }

        public STR_PARAM ParamClrmx
        {
            get { return paramClrmx; }
        }

        public STR_PARAM ParamClrTam
        {
            get { return paramClrTam; }
        }

        /// <summary>
        /// Auto-properties that hold a reference to a display state handler and the text of the
        /// last export report.
        /// </summary>
        public DisplayStateMyI DisplayStateMyI { get; set; }
        public String LastExportReport { get; set; }

        /// <summary>
        /// The setter stores the flag and persists "1" or "0" under its key. The next two
        /// properties do the same under their own keys.
        /// </summary>
        public bool HideUnitsInExport
        {
            get { return hideUnitsInExport; }
            set
            {
                this.hideUnitsInExport = value;
                // Written on every assignment, even when the value does not change.
                ControllContext.InstanceCC.Properties.setProperty(CODE_HIDE_UNITS_IN_EXPORT, value?"1":"0");
            }
        }
        
        public bool RestrictFailedReadings
        {
            get { return restrictFailedReadings; }
            set
            {
                this.restrictFailedReadings = value;
                ControllContext.InstanceCC.Properties.setProperty(CODE_RESTRICT_FAILED_READINGS, value?"1":"0");
            }
        }
        /// <summary>
        /// Its field starts true, while the other two flags start false.
        /// </summary>
        public bool SaveUnsuccessfulReadings
        {
            get { return saveUnsuccessfulReadings; }
            set
            {
                this.saveUnsuccessfulReadings = value;
                ControllContext.InstanceCC.Properties.setProperty(CODE_SAVE_UNSUCCESSFUL_READINGS, value?"1":"0");
            }
        }

        /// <summary>
        /// Stores the value and enables both email controls when it is active and filled. It never
        /// disables them, so an inactive value leaves them as they were.
        /// </summary>
        public DestinationEmailInfo DestinationEmailInfo
        {
            get { return destinationEmailInfo; }
            set
            {
                destinationEmailInfo = value;
                // A non-null active, filled value needs EmailGuiElements to hold a Control and a
                // MenuItem already; a null or wrong-type slot throws.
                if(value!=null) 
                    if (destinationEmailInfo.Active && destinationEmailInfo.Filled)
                    {
                        ((Control)EmailGuiElements[0]).Enabled = true;
                        ((MenuItem)EmailGuiElements[1]).Enabled = true;
                    }

            }
        }

        /// <summary>
        /// After storing the list, it persists the string form of the singleton's list. This
        /// matches value only when the setter is called on InstanceAC itself.
        /// </summary>
        public ListMyToString<ExportSettingItem> ExportIconSettingsList
        {
            get {return exportIconSettingsList; }
            set {
                this.exportIconSettingsList = value;
                // Goes through InstanceAC rather than this, so assigning on another instance
                // persists the singleton's list instead.
                ControllContext.InstanceCC.Properties.setProperty(AppContext.CODE_EXPORTS_FOR_ICON, AppContext.InstanceAC.ExportIconSettingsList.ToString());
            }
        }

        /// <summary>
        /// Encryption-related switches and the permission flag for the maximum-reset command. The
        /// constructor sets AllowMaxResetCMD to false.
        /// </summary>
        public MenuItem TurnEncryptionOffByMeasure { get; set; }
        public bool EncryptionOffByInputFile { get; set; }
        public bool AllowMaxResetCMD { get; set; }

        /// <summary>
        /// Every assignment moves the current state into StatePrev, even when the same state is
        /// assigned twice. Assigning A and then A again leaves StatePrev equal to A.
        /// </summary>
        public StateScreen StateCurrent
        {
            get { return stateCurrent; }
            set
            {
                // Must come before the overwrite, or the old state would be lost.
                this.statePrev = this.stateCurrent;
                this.stateCurrent = value;
            }
        }

        /// <summary>
        /// Can be set directly, which bypasses the move done by the two state setters.
        /// </summary>
        public StateScreen StatePrev
        {
            get { return statePrev; }
            set { statePrev = value; }
        }

        /// <summary>
        /// The list view item selected last, stored by reference.
        /// </summary>
        public ListViewItem LastSelectedItem { get; set; }

        /// <summary>
        /// Sets the current state but keeps StatePrev unchanged while the current state is one of
        /// the three InsideMeasure screens. Moving list → InsideMeasure_dev → InsideMeasure_detail
        /// therefore leaves StatePrev on the list screen, so a step back skips the inner measure
        /// screens.
        /// </summary>
        public void setStateCurrent_noUpdate(StateScreen ss)
        {
            // The three InsideMeasure cases break on purpose without touching statePrev; only the
            // default branch records the previous state.
            switch (this.stateCurrent)
            {
                case StateScreen.InsideMeasure_dev:
                    break;
                case StateScreen.InsideMeasure_mainVal:
                    break;
                case StateScreen.InsideMeasure_detail:
                    break;
                // Any state outside the measure screens is recorded as previous before it is
                // replaced.
                default:
                    this.statePrev = this.stateCurrent;
                    break;
            }
            // Assigns the field directly, so the StateCurrent setter's unconditional move is not
            // applied.
            stateCurrent = ss;
        }

        //***************************************GUI CONSTANTS
        public static bool MODE_IS_PDA = true;
        /// <summary>
        /// Static fonts created once at type initialisation and shared by all users.
        /// </summary>
        static public Font FONT1 = new Font("", 12, System.Drawing.FontStyle.Regular);
        static public Font FONT2 = new Font("", 14, System.Drawing.FontStyle.Regular);


        /// <summary>
        /// Id code per device family. The water and common ids are the same code, and the RTN id is
        /// the first code in the record that starts with 0.2.1.
        /// </summary>
        public static String CODE_ID_WATER = "C.1";
        public static String CODE_ID_RTN = "0.2.1";
        public static String CODE_ID_COMMON = "C.1";
        /// <summary>
        /// Error code that ERR_MEASURE_CODES and ERR_USER_RTN_DOWN_LOG_AND also use for every
        /// device type.
        /// </summary>
        public static String CODE_ERR_ALL = "F.F";


    }


}
