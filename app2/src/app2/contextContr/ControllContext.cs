/*
 * Holds the singleton controller that loads settings and code tables from the config file, builds
 * the device tables from a parsed measure list, and drives a street, number, flat, device and
 * values drill-down in the main window. Methods that report on a reading take the device's RF
 * address in hex. That address is turned into the decimal key of AllDevicesAddr_HT to find the
 * DeviceMO, whose MeasureStatus is updated, stored through FileUtils and redrawn. The open level
 * and the chosen street, number, flat and device live in AppContext.InstanceAC. displayCurrent,
 * filterItem_Clicked, goUp and getDevicesAddrForLevel all share that state. The reading and
 * navigation methods use MainPanel and the tables, which stay null until launchMainPanel runs
 * after initControllContext. Both enums are compared by their numeric order, so reordering their
 * members changes which states count as levels or as read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using app2.contextContr;
using app2.customGui;
using app2.dataManipulation.binary;
using app2.loginProcess;
using Redas.All.ClassLibrary.Comunication;
using app2.dataManipulation;
using app2.utils;
using storageUtils;
using storageUtils.Properties;

namespace app2.contextContr
{
	/// <summary>
	/// Its Invoke has the same signature as Control.Invoke(Delegate), so a form can fulfil that
	/// member with the method it inherits.
	/// </summary>
	public interface DisplayStateMyI
	{
		object Invoke(Delegate method);
		void updateMy(StateHolderMy info);
		void setFinalReport(StateHolderMy info);
	}

	/// <summary>
	/// StreetNames through MeasureDetail are the drill-down levels in order. goUp steps back by
	/// subtracting one, and getDevicesAddrForLevel treats every member after MeasureDevices as a
	/// single-device level, so this order must be kept.
	/// </summary>
	internal enum StateScreen{
		NotDefined,
		NotDownloaded, // blue
		Downloaded,// friday
		Filter,// grey
		StreetNames,// medium yellow
		StreetNumbers, // cyan
		FlatNumbers,
		MeasureDevices, // red
		MeasureMain, // dark red,
		MeasureDetail, // brown
		InsideMeasure_dev,
		InsideMeasure_mainVal,
		InsideMeasure_detail,
	}
	
	/// <summary>
	/// The numeric order is used as a ranking. Values 0 to 4 (Ok through ErrUserManipValueOK) count
	/// as read in isReadOrExported, and serviceSingleCmdResult raises only statuses above them.
	/// Error_dev (7) and everything above it are the failed or not-yet-read states that
	/// setStatusNotCompleted may overwrite.
	/// </summary>
	enum MeasureStatus{
		Ok,
		Manual,
		ChangedRF,
		ErrValueOK,
		ErrUserManipValueOK,
		Exported, // after export
		ServiceCmdOK, // after serviceCommand
		Error_dev=7,
		Error_conn=8,
		Error_signal=9,
		Error_usr=10,
		Error_AddrId=11,
		Error_RfAddr=12,
		NotCompleted=14,// => value not read or communication stopped before, in this case measure is considered not passed
		Attempted=15, // proched be alespon jeden pokus o mereni
		NotDefined=17,
		NotMeasured=18,
	}
	
}

namespace app2.contextContr
{
	/// <summary>
	/// Main controller: settings, the login and main windows, the device tables of the loaded
	/// measure list and the reading flow between GetMeasure, AdapterCheck and the main window.
	/// </summary>
	class ControllContext
	{
		public const string CONFIG_FILE = "measureAppCfg.xml";
		/// <summary>
		/// Config keys read in initControllContext. The port and adapter timeout fall back to
		/// AppContext defaults when missing; the port-check key has no default.
		/// </summary>
		public const string CODE_COMM_PORT = "commPort";
		public const string CODE_TIMEOUT_COMM_ADAPTER = "timeoutCommAdapter";
		public const string CODE_CHECK_COM_PORTS = "checkComPorts";

		/// <summary>
		/// Created on the first read of InstanceCC and shared by every caller, including the result
		/// handler in Utils.
		/// </summary>
		static ControllContext instance;
		/// <summary>
		/// Created on the first startMeasure and dropped by launchMainPanel, so a newly opened list
		/// gets a GetMeasure bound to its new MainPanel.
		/// </summary>
		GetMeasure getMeasure;
		/// <summary>
		/// Device id whose row displayCurrent shows with "..." in the state column. The
		/// markDeviceTempInit methods set it and markDeviceTempDone clears it.
		/// </summary>
		string deviceInProgress;
		/// <summary>
		/// Port names in the order handed to Utils by checkComPorts; comPortsChecked pairs the i-th
		/// result with the i-th name here.
		/// </summary>
		ArrayList checkedPorts;

		public static ControllContext InstanceCC
		{
			get
			{
				if (instance == null)
				{
					instance = new ControllContext();
				}
				return instance;
			}
		}

		public AppProperties Properties { get; private set; }
		public LoginScreen LoginScreen { get; set; }
		public FileInfo MeasureListFI { get; set; }
		public MainPanel MainPanel { get; private set; }
		/// <summary>int id -> AddrMO, as parsed from the measure list</summary>
		public Hashtable AllAddrMO_HT { get; private set; }
		/// <summary>device id -> AddrMO holding the device</summary>
		public Hashtable AllDevicesLocationHT { get; private set; }
		/// <summary>device id -> DeviceMO</summary>
		public Hashtable AllDevicesDMO_HT { get; private set; }
		/// <summary>RF address as a decimal string -> DeviceMO</summary>
		public Hashtable AllDevicesAddr_HT { get; private set; }
		/// <summary>
		/// Set to true when startMeasure hands a list of addresses to GetMeasure.
		/// </summary>
		public bool MeasureInProgress { get; set; }

		/// <summary>
		/// Sets the storage folders from the program's own place (a folder named VIPA is used as
		/// the working folder) and makes the current directory the program's folder.
		/// </summary>
		public static void setCurrentWorkingDirectory()
		{
			FileUtilsLib.setWorkingHomeDir(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app2.exe"));
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>
		/// Reads measureAppCfg.xml (the one in the folder above the program's, made from the one
		/// beside the program when missing) into AppContext, and fills the code tables; makes the
		/// storage folders first.
		/// </summary>
		public void initControllContext()
		{
			FileUtilsLib.prepareCompleteStructure();
			DirectoryInfo exeDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			Properties = new AppProperties(new FileInfo(Path.Combine(exeDir.Parent.FullName, CONFIG_FILE)),
				new FileInfo(Path.Combine(exeDir.FullName, CONFIG_FILE)));
			AppContext ac = AppContext.InstanceAC;
			ac.CommPort = Properties.getProperty(CODE_COMM_PORT, AppContext.COMM_PORT);
			ac.TimeoutCommAdapter = Properties.getProperty(CODE_TIMEOUT_COMM_ADAPTER, AppContext.TIMEOUT_COMM_ADAPTER_DEFAULT);
			// Any value other than exactly "0" keeps the port check on.
			ac.CheckComPorts = !Properties.getProperty(CODE_CHECK_COM_PORTS).Equals("0");
			// Each warning setting starts from AppContext's built-in limits, and readSetting
			// appends the value stored in the config when it parses.
			ac.SettingTimeMaxSet = readSetting(AppContext.WARN_TIME_MAX_MINUTES_DIFFERENCE, AppContext.CODE_TIME_MAX_MINUTES);
			ac.SettingTimeWarning = readSetting(AppContext.WARN_TIME_WARNING_MINUTES_DIFFERENCE, AppContext.CODE_TIME_WARNING);
			ac.SettingBackFlow = readSetting(AppContext.WARN_BACK_FLOW, AppContext.CODE_BACK_FLOW);
			ac.SettingConsumpDiff = readSetting(AppContext.WARN_CONSUMPTION_DIFF, AppContext.CODE_CONSUMPTION_DIFF);
			ac.SettingWmRemoved = readSetting(AppContext.WARN_WM_REMOVED_TIME, AppContext.CODE_WMREMOVED);
			// These three flags and HideUnitsInExport are on only for the value "1"; anything
			// else, "true" included, leaves them off.
			ac.SettingTimeMaxSet.getClrmxObject().setBool(Properties.getProperty(AppContext.CODE_CLRMX).Equals("1"));
			ac.SettingTimeMaxSet.getTmoutObject().setBool(Properties.getProperty(AppContext.CODE_TMOUT).Equals("1"));
			ac.SettingTimeMaxSet.getClrRemRitnObject().setBool(Properties.getProperty(AppContext.CODE_CLRREMRITN).Equals("1"));
			ac.HideUnitsInExport = Properties.getProperty(AppContext.CODE_HIDE_UNITS_IN_EXPORT).Equals("1");

			// Maps a device type to its codes. For "WM; a; b :HM; c" splitCodes yields {WM, a, b}
			// and {HM, c}, stored as WM → {a, b} and HM → {c}. A type named twice keeps its last
			// list.
			ac.DeviceCodesD = new Dictionary<string, string[]>();
			foreach (string[] dev in splitCodes(AppContext.COMPLETE_MEASURE_CODES))
			{
				ac.DeviceCodesD[dev[0]] = dev.Skip(1).ToArray();
			}
			ac.DeviceReducedCodesD = pairCodes(AppContext.EXPORT_REDUCED_CODES);
			// The unknown-type key is present with a null value, so a lookup by that key succeeds
			// but yields null.
			ac.DeviceReducedCodesD[AppContext.DEVICE_TYPE_UNKNOWN] = null;
			ac.ManualMeasureCodesD = pairCodes(AppContext.MANUAL_MEASURE_CODES);
			ac.ErrMeasureCodesD = pairCodes(AppContext.ERR_MEASURE_CODES);
			ac.MainValuesCodesD = pairCodes(AppContext.MAIN_VALUES_CODES);
			// Command names are parsed as RedasMeter.eCommand members, case-sensitive. The name
			// "setim" is mapped to settim, and any other name that isn't a member makes Enum.Parse
			// throw out of initControllContext.
			ac.DeviceCommandMappingD = new Dictionary<string, RedasMeter.eCommand[]>();
			foreach (string[] dev in splitCodes(AppContext.DEVICE_COMMANDS_LIST))
			{
				ac.DeviceCommandMappingD[dev[0]] = dev.Skip(1).Select(c => c.Equals("setim") ? RedasMeter.eCommand.settim
					: (RedasMeter.eCommand)Enum.Parse(typeof(RedasMeter.eCommand), c)).ToArray();
			}
			// Runs last because the export entries read Properties. Their lambdas read
			// AllDevicesDMO_HT and AllAddrMO_HT only when run, so they see the tables that
			// launchMainPanel builds later.
			initExports();
		}

		/// <summary>
		/// The exports, each writing into the export folder; the ones chosen for the EXPORT
		/// button are marked in exportsForIcon.
		/// </summary>
		void initExports()
		{
			// The chosen string has one character per export in list order; a "1" at position i
			// ticks export i.
			string chosen = Properties.getProperty(AppContext.CODE_EXPORTS_FOR_ICON, AppContext.DEFULT_EXPORTS_FOR_ICON);
			// Seven entries in a fixed order, and that order is what the positions of the chosen
			// string refer to.
			ListMyToString<AppContext.ExportSettingItem> items = new ListMyToString<AppContext.ExportSettingItem>(7);
			items.Add(exportItem(LangTags.AllReadings, AppContext.SAY_SIMPLE_EXPORT_OK,
				sh => FileUtils.measuresSimpleToSingleFile(AllDevicesDMO_HT, MeasureStatus.Error_dev, null, AppContext.STORAGE_FILE_ALL_MEASURES_COMPLETE, sh)));
			items.Add(exportItem(LangTags.NewReadings, AppContext.SAY_SIMPLE_EXPORT_OK,
				sh => FileUtils.measuresSimpleToSingleFile(AllDevicesDMO_HT, MeasureStatus.Exported, null, AppContext.STORAGE_FILE_NEW_MEASURES, sh)));
			items.Add(exportItem(LangTags.AllReadings + " (" + LangTags.DeviceType + ")", AppContext.SAY_EXPORT_ALL_OK,
				sh => FileUtils.measuresSimpleToMultipleFile(AllDevicesDMO_HT, MeasureStatus.Error_dev, null, AppContext.STORAGE_FILE_ALL_MEASURES_COMPLETE, sh)));
			items.Add(exportItem(LangTags.LoadDataFileAndReducedExport, AppContext.SAY_SIMPLE_EXPORT_OK,
				sh => FileUtils.reducedMeasureToSingleFile(AllDevicesDMO_HT, AllAddrMO_HT)));
			items.Add(exportItem(LangTags.ExportServiceData, AppContext.SAY_EXPORT_SERVICE_OK,
				sh => FileUtils.measuresServiceToSingleFile(AllDevicesDMO_HT, AppContext.STORAGE_FILE_ALL_SERVICE)));
			items.Add(exportItem(LangTags.ExportDataForManageApp, AppContext.SAY_EXPORT_MANAGE_APP_OK,
				sh => FileUtils.exportBinaryManageApp(AllDevicesDMO_HT, AllAddrMO_HT, sh)));
			items.Add(exportItem(LangTags.ExportDataForAnalysis, AppContext.SAY_COMPLEX_EXPORT_OK, sh => FileUtils.CompleteDataForAnalysisToZip()));
			// Example: chosen "1010" ticks the first and third exports. Positions past the
			// string's end, here the fifth to seventh, stay unticked.
			for (int i = 0; i < items.Count; i++)
			{
				items[i].getCheckBox().Checked = i < chosen.Length && chosen[i] == '1';
			}
			AppContext.InstanceAC.ExportIconSettingsList = items;
			// The email export is kept apart from the list, so the chosen string never ticks it.
			EmailExport = exportItem(LangTags.ExportDataOverEmail, AppContext.SAY_EXPORTOVEREMAIL_ALL_OK,
				sh => FileUtils.measuresSimpleToZippedFileEmail(AllDevicesDMO_HT, MeasureStatus.Error_dev, null, AppContext.STORAGE_FILE_ALL_MEASURES_COMPLETE, sh));
		}

		public AppContext.ExportSettingItem EmailExport { get; private set; }

		/// <summary>An export whose outcome is added to the run's report.</summary>
		static AppContext.ExportSettingItem exportItem(string message, string okText, Func<StateHolderMy, bool> export)
		{
			// The wrapper blanks sh.Report so the export's own message can be told apart. It then
			// rebuilds the report as: earlier report, line break, ok or fail text, the export's
			// message. Example: earlier "A" and a true result leaving "x" give "A\r\n" + okText +
			// " x". With no earlier report and no message the result is just okText.
			return new AppContext.ExportSettingItem(sh =>
			{
				string before = sh.Report;
				sh.Report = null;
				bool ok = export(sh);
				sh.Report = (before == null ? "" : before + "\r\n") + (ok ? okText : AppContext.SAY_EXPORT_FAIL) + (sh.Report == null ? "" : " " + sh.Report);
				return ok;
			}, message, false);
		}

		AppContext.SettingsData readSetting(float[] limits, string key)
		{
			float stored;
			// Parsed with the invariant culture, so "2.5" is read and "2,5" is not; a missing key
			// (null) also fails TryParse.
			if (float.TryParse(Properties.getProperty(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out stored))
			{
				// The stored value becomes one extra last element: limits of two elements and a
				// stored "30" give three elements ending in 30. When parsing fails the limits go
				// in unchanged.
				return new AppContext.SettingsData(limits.Concat(new float[] { stored }).ToArray(), key);
			}
			return new AppContext.SettingsData(limits, key);
		}

		/// <summary>"TYPE; a; b :TYPE2; c" -> {TYPE, a, b}, {TYPE2, c}</summary>
		static IEnumerable<string[]> splitCodes(string codes)
		{
			// Split on ':' then ';', with every piece trimmed and empty pieces and empty segments
			// dropped. Example: ": ;WM; a;;" gives only {WM, a}.
			return codes.Split(':').Select(d => d.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray()).Where(d => d.Length > 0);
		}

		/// <summary>"TYPE; code; name; code2; name2" -> TYPE: {code, name}, {code2, name2}</summary>
		static Dictionary<string, string[][]> pairCodes(string codes)
		{
			Dictionary<string, string[][]> d = new Dictionary<string, string[][]>();
			foreach (string[] dev in splitCodes(codes))
			{
				List<string[]> pairs = new List<string[]>();
				// Elements after the type are taken two at a time, and an odd one left at the end
				// is dropped. Example: "WM; 1; A; 2" gives WM → {{1, A}}; a type with no pairs
				// maps to an empty array.
				for (int i = 1; i + 1 < dev.Length; i += 2)
				{
					pairs.Add(new string[] { dev[i], dev[i + 1] });
				}
				d[dev[0]] = pairs.ToArray();
			}
			return d;
		}

		/// <summary>
		/// Opens the main window for a validated measure list: its menu items exist before the
		/// list is parsed, the three device tables are built from the parse, a saved state of the
		/// same list is read back.
		/// </summary>
		public void launchMainPanel(XmlDocument mlDoc)
		{
			// A new window replaces any earlier one, and getMeasure is cleared so the next
			// startMeasure binds a fresh one to this window.
			MainPanel = new MainPanel();
			getMeasure = null;
			AllAddrMO_HT = ParseMeasureList.parseFileFromDoc(mlDoc);
			AllDevicesDMO_HT = ParseMeasureList.getDevicesDMO_HT();
			// Built by walking every address's DevicesHT keys; if one id is listed under two
			// addresses, the one enumerated last wins.
			AllDevicesLocationHT = new Hashtable();
			foreach (AddrMO amo in AllAddrMO_HT.Values)
			{
				foreach (string id in amo.DevicesHT.Keys)
				{
					AllDevicesLocationHT[id] = amo;
				}
			}
			// Comes after the device table exists and before the first display. It builds
			// AllDevicesAddr_HT at its end, so a saved state's readings and addresses show at
			// once.
			restoreSavedState();
			// Each newly opened list starts at the street level, whatever level the previous one
			// was left at.
			AppContext.InstanceAC.StateCurrent = StateScreen.StreetNames;
			displayCurrent();
			// Closing the main window ends the application.
			MainPanel.FormClosed += (s, e) => Application.Exit();
			MainPanel.Show();
		}

		void fillAddrTable()
		{
			AllDevicesAddr_HT = new Hashtable();
			foreach (DeviceMO dmo in AllDevicesDMO_HT.Values)
			{
				try
				{
					// Keys are the decimal form of the hex RF address, e.g. "1A" → "26". This is
					// the form getDevicesAddrForLevel returns and getIdFromAddr takes; a second
					// device with the same address replaces the first.
					AllDevicesAddr_HT[Convert.ToUInt32(dmo.AddressRF, 16).ToString()] = dmo;
				}
				catch (Exception)
				{
					// a device with a wrong RF address (Error_RfAddr) cannot be read over RF
				}
			}
		}

		/// <summary>
		/// Reads the newest saved state of this list back into the device table; one that can't
		/// be read is reported and the list starts fresh.
		/// </summary>
		void restoreSavedState()
		{
			FileUtils.getOldesMeasureSaveFI_alternative(AppContext.InstanceAC.LOGIN_USERNAME);
			FileInfo newest = AppContext.InstanceAC.getNewestSavedState();
			// The device count in the save's file name must equal the current list's count;
			// saveMeasures writes that count and Utils.getDevCount reads it. An unreadable name
			// gives -1 and never matches, so a save of a different list is skipped.
			if (newest != null && Utils.getDevCount(newest.Name) == AllDevicesDMO_HT.Count)
			{
				try
				{
					// Decrypted with AppContext's PASSWD_MD5_CRYPT as key. Any exception from
					// reading, decrypting or deserializing lands in the catch below and shows the
					// restore-failed message.
					byte[] data = SecurityLib_AES.CryptoUtils.decryptAES_raw(File.ReadAllBytes(newest.FullName), AppContext.InstanceAC.PASSWD_MD5_CRYPT);
					Hashtable restored = new Hashtable();
					using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
					{
						// Only the device table is taken from the save. The address and location
						// tables read alongside it go into throwaway Hashtables, so the current
						// list's tables are kept.
						new SerializeMethods_CustomBinary().deserialize(br, restored, new Hashtable(), new Hashtable());
					}
					foreach (DeviceMO dmo in restored.Values)
					{
						// Saved devices are matched by id. Ids not in the current list are
						// ignored, and devices absent from the save keep their fresh state.
						if (AllDevicesDMO_HT.Contains(dmo.DeviceID))
						{
							AllDevicesDMO_HT[dmo.DeviceID] = dmo;
						}
					}
					// Reruns the user-manipulation checks on the restored values.
					recheckAll();
				}
				catch (Exception)
				{
					MessageBox.Show(AppContext.SAY_DATARESTORE_FAIL_PASSWORD);
				}
			}
			// Runs in every case so the RF address table points at the DeviceMO objects now in
			// AllDevicesDMO_HT, whether restored or fresh.
			fillAddrTable();
		}

		/// <summary>
		/// Writes every device's state, encrypted with the password, as the newest save of this
		/// list; the three newest saves are kept.
		/// </summary>
		public void saveMeasures()
		{
			// Before launchMainPanel there is no table and nothing to save.
			if (AllDevicesDMO_HT == null)
			{
				return;
			}
			try
			{
				// The name is the prefix from FileUtils, the current time, the separator and the
				// device count. restoreSavedState reads that count back to match a save to its
				// list.
				string fileName = FileUtils.getOldesMeasureSaveFI_alternative(AppContext.InstanceAC.LOGIN_USERNAME)
					+ String.Format(AppContext.PARSE_DATE_TIME, DateTime.Now) + AppContext.STATE_APP_DEV_COUNT_SEPARATOR + AllDevicesDMO_HT.Count;
				SerializeMethods_CustomBinary serBin = new SerializeMethods_CustomBinary();
				using (MemoryStream ms = new MemoryStream())
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					// All three tables are written, though restoreSavedState takes back only the
					// devices.
					serBin.serialize(bw, AllDevicesDMO_HT, AllAddrMO_HT, AllDevicesLocationHT);
					// Flushed so every byte the writer buffered is in the stream before it is read
					// out.
					bw.Flush();
					File.WriteAllBytes(fileName, SecurityLib_AES.CryptoUtils.encryptAES_raw(serBin.getBytesFromStrem(ms), AppContext.InstanceAC.PASSWD_MD5_CRYPT));
				}
				FileUtils.getOldesMeasureSaveFI_alternative(AppContext.InstanceAC.LOGIN_USERNAME);
			}
			catch (Exception ex)
			{
				// A failed save is only logged; the user isn't told.
				FileUtilsLib.logMeasureApp("saveMeasures: " + ex.Message + "\r\nStackTrace: " + ex.StackTrace);
			}
		}

		public void setFrameTitle(string title)
		{
			MainPanel.Text = title;
		}

		/// <summary>
		/// The key of dict that names a device type: the type itself, or for a versioned type such
		/// as RED4WM010.v20_001 its base name; null when there is none.
		/// </summary>
		public string getIfModifiedID<T>(string type, Dictionary<string, T> dict)
		{
			// A null or empty type gives null, and an exact key wins over the base name. Only the
			// text before the first dot is tried, so "A.B.C" falls back to "A".
			if (string.IsNullOrEmpty(type))
			{
				return null;
			}
			if (dict.ContainsKey(type))
			{
				return type;
			}
			string baseType = type.Split('.')[0];
			return dict.ContainsKey(baseType) ? baseType : null;
		}

		public string getIdFromAddr(string addrDec)
		{
			// Takes the decimal key; an address not in the table gives null.
			DeviceMO dmo = (DeviceMO)AllDevicesAddr_HT[addrDec];
			return dmo == null ? null : dmo.DeviceID;
		}

		DeviceMO getDeviceByHexAddr(string addrHex)
		{
			// Converts the hex address to the table's decimal key, e.g. "0000001A" → "26". An
			// unknown address gives null; text that isn't hex throws.
			return (DeviceMO)AllDevicesAddr_HT[Convert.ToUInt32(addrHex, 16).ToString()];
		}

		static string getType(DeviceMO dmo)
		{
			// DeviceType, set by setPerformedMeasure or saveManualMeasure, is preferred. Before
			// that, the MeasureType from the list is used.
			return string.IsNullOrEmpty(dmo.DeviceType) ? dmo.MeasureType : dmo.DeviceType;
		}

		public bool isTypeRTN(string addrHex)
		{
			string type = getType(getDeviceByHexAddr(addrHex));
			// A type containing both RTN and RITN counts only as RITN.
			return type.Contains("RTN") && !type.Contains("RITN");
		}

		public bool isTypeRITN(string addrHex)
		{
			return getType(getDeviceByHexAddr(addrHex)).Contains("RITN");
		}

		/// <summary>The service commands the device's type allows; none for an unknown type.</summary>
		public RedasMeter.eCommand[] checkAndUpdateDeviceCommandMapping(string addrHex)
		{
			Dictionary<string, RedasMeter.eCommand[]> mapping = AppContext.InstanceAC.DeviceCommandMappingD;
			// A type with no entry, even after trying its base name, gets an empty array.
			string key = getIfModifiedID(getType(getDeviceByHexAddr(addrHex)), mapping);
			return key == null ? new RedasMeter.eCommand[0] : mapping[key];
		}

		#region reading
		/// <summary>Decimal RF addresses of the devices of the current level, or of its selected rows.</summary>
		public ArrayList getDevicesAddrForLevel(ListView lv)
		{
			AppContext ac = AppContext.InstanceAC;
			// Selected rows are matched by their first-column text: the street, street number,
			// flat number or device id that displayCurrent puts there for the level. With no row
			// selected, every row counts.
			List<string> sel = lv == null ? new List<string>() : lv.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToList();
			Func<string, bool> chosen = t => sel.Count == 0 || sel.Contains(t);
			IEnumerable<AddrMO> addrs = AllAddrMO_HT.Values.Cast<AddrMO>();
			IEnumerable<string> ids;
			// Example: at FlatNumbers with flats "3" and "5" selected, only those two flats of the
			// current street and number are taken.
			switch (ac.StateCurrent)
			{
				case StateScreen.StreetNames:
					addrs = addrs.Where(a => chosen(a.StreetName));
					break;
				case StateScreen.StreetNumbers:
					addrs = addrs.Where(a => a.StreetName == ac.StreetName && chosen(a.StreetNumber));
					break;
				case StateScreen.FlatNumbers:
					addrs = addrs.Where(a => a.StreetName == ac.StreetName && a.StreetNumber == ac.StreetNumber && chosen(a.FlatNumber));
					break;
				// The device levels and any other state start from no addresses; the branches
				// below then supply the ids.
				default:
					addrs = new AddrMO[0];
					break;
			}
			ids = addrs.SelectMany(a => a.DevicesHT.Keys.Cast<string>());
			// At the device list the selection picks device ids within the open flat. At any later
			// state (values, detail, the InsideMeasure ones) only the open device is read.
			if (ac.StateCurrent == StateScreen.MeasureDevices)
			{
				ids = ac.Addr_MO.DevicesHT.Keys.Cast<string>().Where(chosen);
			}
			else if (ac.StateCurrent > StateScreen.MeasureDevices)
			{
				ids = new string[] { ac.DeviceNumber };
			}
			ArrayList al = new ArrayList();
			// Devices missing from AllDevicesAddr_HT, whose RF address didn't convert, can't be
			// returned. The result holds decimal address keys in the table's order.
			foreach (DictionaryEntry de in AllDevicesAddr_HT)
			{
				if (ids.Contains(((DeviceMO)de.Value).DeviceID))
				{
					al.Add(de.Key);
				}
			}
			return al;
		}

		public void startMeasure(ArrayList addrDecAL)
		{
			MeasureInProgress = true;
			// The same GetMeasure is reused across calls until a new list is launched.
			if (getMeasure == null)
			{
				getMeasure = new GetMeasure(MainPanel, this);
			}
			getMeasure.measureContext(addrDecAL, null);
		}

		public void displayMeasureProcessing(string s)
		{
			MainPanel.setBottomInfo(AppContext.InstanceAC.DeviceNumberMeasuring + ": " + s);
		}

		public void markDeviceTempInit(string addrHex)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			// An address not in the table leaves no row marked.
			deviceInProgress = dmo == null ? null : dmo.DeviceID;
			displayCurrent();
		}

		public void markDeviceTempInit_addrDec(string addrDec)
		{
			deviceInProgress = getIdFromAddr(addrDec);
			displayCurrent();
		}

		public void markDeviceTempDone(string addrHex)
		{
			// The single in-progress mark is cleared whatever address is passed.
			deviceInProgress = null;
			displayCurrent();
		}

		public void incrementDeviceReadAttemptByRFAddr(string addrHex)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			dmo.AttemptsNumberInc();
			// Only a device never tried moves to Attempted; one already read or failed keeps its
			// status.
			if (dmo.MeasureStatus == MeasureStatus.NotMeasured)
			{
				dmo.MeasureStatus = MeasureStatus.Attempted;
			}
		}

		public void setStatusNotCompleted(string addrHex)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			dmo.notCompletedNumberInc();
			// Statuses from Error_dev (7) upward (the errors, NotCompleted, Attempted and the
			// not-measured states) become NotCompleted. Statuses 0 to 6 are kept, so an earlier
			// good reading isn't hidden by a later broken one.
			if (dmo.MeasureStatus >= MeasureStatus.Error_dev)
			{
				dmo.MeasureStatus = MeasureStatus.NotCompleted;
			}
		}

		/// <summary>
		/// Stores one answer on its device: the values, the type from the identification line,
		/// the status (Ok; ErrValueOK for a non-zero error code; Error_AddrId when the meter's
		/// production number is not the device id), the user-manipulation checks, and the file.
		/// </summary>
		public void setPerformedMeasure(Dictionary<string, string> values, string deviceType, string originalID, string addrHex)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			// An answer from an address not in the list is only reported, not stored.
			if (dmo == null)
			{
				addToInfoWindow(LangTags.ReadDataIsFromUknownDevice + ": " + addrHex);
				return;
			}
			dmo.MeasureValues = values;
			dmo.DeviceType = deviceType;
			dmo.DateTimeO = DateTime.Now;
			dmo.Measured = AppContext.MEASURE_STATE;
			dmo.AttemptsNumberInc();
			// The status is set in steps. Ok comes first, then ErrValueOK if any error-code field
			// holds a character from FILTER_NON_ZERO. Error_AddrId overrides both when the id
			// doesn't match.
			dmo.MeasureStatus = MeasureStatus.Ok;
			string errKey = getIfModifiedID(deviceType, AppContext.InstanceAC.ErrMeasureCodesD);
			if (errKey != null)
			{
				foreach (string[] err in AppContext.InstanceAC.ErrMeasureCodesD[errKey])
				{
					// Error fields missing from the answer count as no error, and the raw value is
					// kept on the device through addErrCodes.
					if (values.ContainsKey(err[0]) && values[err[0]].Trim().IndexOfAny(AppContext.FILTER_NON_ZERO) > -1)
					{
						dmo.addErrCodes(values[err[0]]);
						dmo.MeasureStatus = MeasureStatus.ErrValueOK;
					}
				}
			}
			// Plain RTN types are checked under CODE_ID_RTN and all other types under
			// CODE_ID_COMMON. The type tested is the one just set from the answer.
			string idCode = getType(dmo).Contains("RTN") && !getType(dmo).Contains("RITN") ? AppContext.CODE_ID_RTN : AppContext.CODE_ID_COMMON;
			string id = originalID ?? dmo.DeviceID;
			// Leading zeros and surrounding spaces are ignored: answer " 0012345" and id "012345"
			// both become "12345" and match. When originalID is given it is compared instead of
			// DeviceID, and a missing id field skips the check.
			if (values.ContainsKey(idCode) && !values[idCode].Trim().TrimStart('0').Equals(id.TrimStart('0')))
			{
				dmo.MeasureStatus = MeasureStatus.Error_AddrId;
			}
			try
			{
				// A failure here is only logged, so the reading is still checked and stored.
				dmo.calculateAggregatorInputs();
			}
			catch (Exception ex)
			{
				FileUtilsLib.logMeasureApp("aggregator inputs: " + ex.Message);
			}
			CheckErrs.InstaceChE.checkAndSetUserManErrs(dmo);
			// Stored last so the file holds the final status and check results.
			FileUtils.storeMeasure(dmo, MainPanel);
		}

		/// <summary>Outcome of the service commands sent after a reading.</summary>
		public void serviceCmdResult(ArrayList commands, string addrHex, RedasMeter.eCommand command, bool result)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			// The one result flag applies to every command in the list. Either all are cleared
			// from the failed-command record, or all are recorded as failed with the current time.
			foreach (RedasMeter.STR_PARAM p in commands)
			{
				if (result)
				{
					dmo.remFromFailCmdD(p.command);
				}
				else
				{
					dmo.addToFailCmdD(p.command, DateTime.Now);
				}
				addToInfoWindow(dmo.DeviceID + ": " + AppContext.RedasCmdDesc[p.command] + " - " + (result ? AppContext.STRING_OK : AppContext.STRING_FAIL));
			}
			// Stored once, after the whole list.
			FileUtils.storeMeasure(dmo, MainPanel);
		}

		/// <summary>Outcome of a single command (HelloRF after a reading, or a service command).</summary>
		public void serviceSingleCmdResult(string addrHex, RedasMeter.eCommand command, bool result)
		{
			DeviceMO dmo = getDeviceByHexAddr(addrHex);
			// HelloRF results change nothing: no status, no store, no message, and the in-progress
			// mark is left as is.
			if (command == RedasMeter.eCommand.HelloRF)
			{
				return;
			}
			// On success, statuses 0 to 4 (a reading) are kept; anything later, such as Attempted
			// or Exported, becomes ServiceCmdOK.
			if (result && dmo.MeasureStatus > MeasureStatus.ErrUserManipValueOK)
			{
				dmo.MeasureStatus = MeasureStatus.ServiceCmdOK;
			}
			addToInfoWindow(dmo.DeviceID + ": " + command + " - " + (result ? LangTags.CommandWasSuccessfulyDone : LangTags.CommunicationWasNotSuccessful));
			FileUtils.storeMeasure(dmo, MainPanel);
			// The mark is cleared last so the redraw shows the updated status.
			markDeviceTempDone(addrHex);
		}

		public bool repeatMeasureDialog(int repeatToGo, ArrayList measureFailed, int totalNumToMeasure)
		{
			// The "P1/" marker in the text becomes failed/total; for example, 3 failed of 10 gives
			// "3/10". Yes is the default button.
			return MessageBox.Show(LangTags.WishToRepeatReadingForNotReadDevicesQP3.Replace("P1/", measureFailed.Count + "/" + totalNumToMeasure),
				LangTags.Reading, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>Asks every serial port of the machine and the set port whether the adapter answers.</summary>
		public void checkComPorts()
		{
			checkedPorts = new ArrayList(System.IO.Ports.SerialPort.GetPortNames());
			// The set port is added only when the machine doesn't list it, so no name is probed
			// twice.
			if (!checkedPorts.Contains(AppContext.InstanceAC.CommPort))
			{
				checkedPorts.Add(AppContext.InstanceAC.CommPort);
			}
			// Utils removes each port from the list it is given as it goes. It therefore gets a
			// copy, leaving checkedPorts intact for comPortsChecked.
			Utils.Instance.detectComPortsConnected(new ArrayList(checkedPorts));
		}

		public void comPortsChecked(ArrayList resultAl)
		{
			// Utils returns one result per name at the same position, so index i pairs result i
			// with checkedPorts[i].
			for (int i = 0; i < resultAl.Count; i++)
			{
				addToInfoWindow(LangTags.Port + " " + checkedPorts[i] + ": " + resultAl[i]);
			}
		}
		#endregion

		public void enableButtons()
		{
			MainPanel.enableButtons();
		}

		public void restoreState()
		{
			displayCurrent();
		}

		public void recheckAll()
		{
			foreach (DeviceMO dmo in AllDevicesDMO_HT.Values)
			{
				// Devices with no values yet are skipped.
				if (dmo.MeasureValues.Count > 0)
				{
					CheckErrs.InstaceChE.checkAndSetUserManErrs(dmo);
				}
			}
		}

		public void addToInfoWindow(string s)
		{
			MainPanel.infoWindowAdd(s);
		}

		static bool isReadOrExported(DeviceMO dmo)
		{
			// By the enum order this means Ok, Manual, ChangedRF, ErrValueOK, ErrUserManipValueOK
			// or Exported. So once saveManualAddress sets ChangedRF, that device accepts neither a
			// manual reading nor another address change.
			return dmo.MeasureStatus <= MeasureStatus.ErrUserManipValueOK || dmo.MeasureStatus == MeasureStatus.Exported;
		}

		/// <summary>
		/// The codes and names a device's values are typed in with; null, after telling so, for a
		/// device already read or exported.
		/// </summary>
		public string[][] getManualMeasureCodes(string deviceID)
		{
			DeviceMO dmo = (DeviceMO)AllDevicesDMO_HT[deviceID];
			if (isReadOrExported(dmo))
			{
				MessageBox.Show(LangTags.NotPossibleManuallyReadAlreadyReadOrExportedDevice);
				return null;
			}
			return AppContext.InstanceAC.ManualMeasureCodesD[manualCodesKey(dmo)];
		}

		/// <summary>The type a device's manual codes are kept under; "?????" for a type not known.</summary>
		string manualCodesKey(DeviceMO dmo)
		{
			// Tries the exact type first, then its base name before the first dot, then the
			// unknown-type key.
			return getIfModifiedID(getType(dmo), AppContext.InstanceAC.ManualMeasureCodesD) ?? AppContext.DEVICE_TYPE_UNKNOWN;
		}

		/// <summary>Stores typed values on the device as a manual reading, checked and stored like a read one.</summary>
		public void saveManualMeasure(string deviceID, Dictionary<string, string> values)
		{
			DeviceMO dmo = (DeviceMO)AllDevicesDMO_HT[deviceID];
			dmo.MeasureValues = values;
			// A manual reading stores the type under its code-table key (base name or unknown
			// key), not the full type a read answer gives.
			dmo.DeviceType = manualCodesKey(dmo);
			dmo.DateTimeO = DateTime.Now;
			dmo.Measured = AppContext.MEASURE_STATE;
			// Unlike setPerformedMeasure, no attempt is counted and no error codes or id check are
			// applied.
			dmo.MeasureStatus = MeasureStatus.Manual;
			CheckErrs.InstaceChE.checkAndSetUserManErrs(dmo);
			FileUtils.storeMeasure(dmo, MainPanel);
			displayCurrent();
			MainPanel.setBottomInfo(AppContext.BOTTON_INFO_MM_SAVED);
		}

		/// <summary>
		/// Gives a device a new RF address typed as a decimal number; null when done, else the
		/// text to show.
		/// </summary>
		public string saveManualAddress(string newAddrDec, string deviceID)
		{
			DeviceMO dmo = (DeviceMO)AllDevicesDMO_HT[deviceID];
			if (isReadOrExported(dmo))
			{
				return LangTags.CannotChangeAddressOfAlreadyReadDevice;
			}
			uint addr;
			// Input is decimal. Text that uint.TryParse rejects, such as "-5", "abc" or a value
			// over 4294967295, gives WrongFormat.
			if (!uint.TryParse(newAddrDec, out addr))
			{
				return LangTags.WrongFormat;
			}
			// The old key is removed before AddressRF changes, because the key is derived from the
			// address. Example: typing "26" stores hex "1A" on the device and key "26" in the
			// table.
			AllDevicesAddr_HT.Remove(Convert.ToUInt32(dmo.AddressRF, 16).ToString());
			dmo.setNewAddress(addr.ToString("X"));
			dmo.AddressRF = addr.ToString("X");
			dmo.MeasureStatus = MeasureStatus.ChangedRF;
			AllDevicesAddr_HT[addr.ToString()] = dmo;
			displayCurrent();
			return null;
		}

		#region list navigation
		/// <summary>A row activated (double click, Enter): one level down.</summary>
		public void filterItem_Clicked(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			// Needs a selected row; only the first selected row is used.
			if (lv.SelectedItems.Count == 0)
			{
				MainPanel.setBottomInfo(AppContext.BOTTON_INFO_ERR_SELECT);
				return;
			}
			ListViewItem item = lv.SelectedItems[0];
			AppContext ac = AppContext.InstanceAC;
			switch (ac.StateCurrent)
			{
				case StateScreen.StreetNames:
					ac.StreetName = item.Text;
					ac.StateCurrent = StateScreen.StreetNumbers;
					break;
				case StateScreen.StreetNumbers:
					ac.StreetNumber = item.Text;
					ac.StateCurrent = StateScreen.FlatNumbers;
					break;
				case StateScreen.FlatNumbers:
					// The AddrMO comes from the row's Tag, set when displayCurrent built the flat
					// list.
					ac.Addr_MO = (AddrMO)item.Tag;
					ac.FlatNumber = ac.Addr_MO.FlatNumber;
					ac.LastName = ac.Addr_MO.LastName;
					ac.StateCurrent = StateScreen.MeasureDevices;
					break;
				case StateScreen.MeasureDevices:
					ac.DeviceNumber = item.Text;
					ac.StateCurrent = StateScreen.MeasureMain;
					break;
				// MeasureMain opens the detail view of the same device. MeasureDetail and other
				// states have no level below, so nothing is redrawn.
				case StateScreen.MeasureMain:
					ac.StateCurrent = StateScreen.MeasureDetail;
					break;
				default:
					return;
			}
			displayCurrent();
		}

		/// <summary>One level up.</summary>
		public void goUp()
		{
			AppContext ac = AppContext.InstanceAC;
			// StreetNames through MeasureDetail are consecutive members, so subtracting one goes
			// one level up, e.g. MeasureDetail → MeasureMain → MeasureDevices. At the street level
			// or outside that range nothing happens.
			if (ac.StateCurrent > StateScreen.StreetNames && ac.StateCurrent <= StateScreen.MeasureDetail)
			{
				ac.StateCurrent = ac.StateCurrent - 1;
				displayCurrent();
			}
		}

		public void SelectedIndexChanged_Event(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			// Set to null when the selection is cleared.
			AppContext.InstanceAC.LastSelectedItem = lv.SelectedItems.Count > 0 ? lv.SelectedItems[0] : null;
		}

		/// <summary>Shows the list of the current level and the bottom info line.</summary>
		public void displayCurrent()
		{
			// Before launchMainPanel there is nothing to show.
			if (MainPanel == null || AllAddrMO_HT == null)
			{
				return;
			}
			// Reading callbacks may arrive on another thread, so the redraw is queued on the
			// window's thread with BeginInvoke. This call returns before the redraw runs.
			if (MainPanel.InvokeRequired)
			{
				MainPanel.BeginInvoke(new MethodInvoker(displayCurrent));
				return;
			}
			AppContext ac = AppContext.InstanceAC;
			IEnumerable<AddrMO> addrs = AllAddrMO_HT.Values.Cast<AddrMO>();
			customGui.MyListView1 lv;
			string info;
			switch (ac.StateCurrent)
			{
				case StateScreen.StreetNumbers:
					lv = new customGui.MyListView1(LangTags.StreetNum, LangTags.FlatNum, 0, false);
					lv.setColumnWidth(200, 100);
					// Each street-number row shows how many addresses it has.
					foreach (IGrouping<string, AddrMO> g in addrs.Where(a => a.StreetName == ac.StreetName).GroupBy(a => a.StreetNumber).OrderBy(g => g.Key))
					{
						lv.AddData(g.Key, g.Count().ToString());
					}
					info = AppContext.BOTTON_INFO_STREET + ac.StreetName;
					break;
				case StateScreen.FlatNumbers:
					lv = new customGui.MyListView1(LangTags.FlatNum, LangTags.LastName, LangTags.Fill, 1, false);
					lv.setColumnWidth(80, 200, 80);
					foreach (AddrMO amo in addrs.Where(a => a.StreetName == ac.StreetName && a.StreetNumber == ac.StreetNumber).OrderBy(a => a.FlatNumber))
					{
						amo.updateFill();
						// No devices done shows as empty, all done as full, anything between as
						// half. An address with no devices at all counts as empty.
						bool full = amo.DevicesDone == amo.DevicesCountAll;
						ListViewItem lvi = lv.AddData(amo.FlatNumber, amo.LastName,
							amo.DevicesDone == 0 ? AppContext.FILL_FLAST_EMPTY : full ? AppContext.FILL_FLAST_OK : AppContext.FILL_FLAST_HALF);
						lvi.BackColor = amo.DevicesDone == 0 ? AppContext.COLOR_MEASURE_EMPTY : full ? AppContext.COLOR_MEASURE_DONE : AppContext.COLOR_MEASURE_HALF;
						// filterItem_Clicked reads the AddrMO back from this Tag.
						lvi.Tag = amo;
					}
					info = AppContext.BOTTON_INFO_STREET + ac.StreetName + ", " + AppContext.BOTTON_INFO_ST_NUM + ac.StreetNumber;
					break;
				case StateScreen.MeasureDevices:
					lv = new customGui.MyListView1(LangTags.DeviceId, LangTags.RFAddress, LangTags.Type, LangTags.State, 2, false);
					lv.setColumnWidth(90, 80, 120, 110);
					// Rows are sorted by device id as text, so "10" comes before "9".
					foreach (string id in ac.Addr_MO.DevicesHT.Keys.Cast<string>().OrderBy(i => i))
					{
						DeviceMO dmo = (DeviceMO)AllDevicesDMO_HT[id];
						ListViewItem lvi = lv.AddData(id, dmo.AddressRF, getType(dmo),
							id == deviceInProgress ? "..." : ac.getStatusText(dmo.MeasureStatus));
						lvi.BackColor = getStatusColor(dmo.MeasureStatus);
					}
					info = AppContext.BOTTON_INFO_FL_NUM + ac.FlatNumber + " " + ac.LastName;
					break;
				case StateScreen.MeasureMain:
				case StateScreen.MeasureDetail:
					lv = new customGui.MyListView1(LangTags.Name, LangTags.Value, 0, false);
					lv.setColumnWidth(200, 160);
					DeviceMO device = (DeviceMO)AllDevicesDMO_HT[ac.DeviceNumber];
					Dictionary<string, string> values = device.MeasureValues;
					// MeasureMain shows only the type's main values by name, blank when missing.
					// MeasureDetail, or a type with no main-value entry, lists every raw code and
					// value.
					string key = getIfModifiedID(getType(device), ac.MainValuesCodesD);
					if (ac.StateCurrent == StateScreen.MeasureMain && key != null)
					{
						foreach (string[] code in ac.MainValuesCodesD[key])
						{
							lv.AddData(code[1], values.ContainsKey(code[0]) ? values[code[0]] : "");
						}
					}
					else
					{
						foreach (KeyValuePair<string, string> kv in values)
						{
							lv.AddData(kv.Key, kv.Value);
						}
					}
					info = AppContext.BOTTON_INFO_DEVICE + ac.DeviceNumber;
					break;
				default:
					// Any other state, StreetNames and NotDefined included, shows the street list
					// and sets the state back to StreetNames via setStateCurrent_noUpdate.
					ac.setStateCurrent_noUpdate(StateScreen.StreetNames);
					lv = new customGui.MyListView1(LangTags.Street, LangTags.StreetNum, 0, false);
					lv.setColumnWidth(200, 100);
					foreach (IGrouping<string, AddrMO> g in addrs.GroupBy(a => a.StreetName).OrderBy(g => g.Key))
					{
						// Each street row shows its number of distinct street numbers.
						lv.AddData(g.Key, g.Select(a => a.StreetNumber).Distinct().Count().ToString());
					}
					info = AppContext.BOTTON_INFO_LIST_DOWNLOADED;
					break;
			}
			MainPanel.setList(lv);
			MainPanel.setBottomInfo(info);
		}

		static Color getStatusColor(MeasureStatus ms)
		{
			// Attempted and NotCompleted share a colour, as do ChangedRF and ServiceCmdOK. The
			// Error_ states, NotDefined and NotMeasured get the empty colour.
			switch (ms)
			{
				case MeasureStatus.Ok: return AppContext.COLOR_MEASURE_DONE;
				case MeasureStatus.Manual: return AppContext.COLOR_MEASURE_MANUAL;
				case MeasureStatus.ErrValueOK: return AppContext.COLOR_MEASURE_ERROK;
				case MeasureStatus.ErrUserManipValueOK: return AppContext.COLOR_MEASURE_ERR_MANIPULATION_OK;
				case MeasureStatus.Exported: return AppContext.COLOR_MEASURE_EXPORT;
				case MeasureStatus.Attempted:
				case MeasureStatus.NotCompleted: return AppContext.COLOR_MEASURE_ATTEMPTED;
				case MeasureStatus.ChangedRF:
				case MeasureStatus.ServiceCmdOK: return AppContext.COLOR_MEASURE_HALF;
				default: return AppContext.COLOR_MEASURE_EMPTY;
			}
		}
		#endregion
	}
}
