/*
 * Singleton around one RedasMeter, used to probe serial ports for the adapter, plus static parsing
 * and formatting helpers. detectComPortsConnected sends SetSilence to the first port, and each
 * result event is marshalled onto the main window's thread and handled in ZobrazResult.
 * ZobrazResult records OK or FAIL for that port, drops it from the queue and starts the next; once
 * the queue is empty it passes the results to ControllContext.comPortsChecked. comPortsToCheck,
 * comPortsResult and str_result are shared between these steps, and starting a new check replaces
 * them. The helpers parse device and human date-time strings, format RF addresses and timeouts as
 * hex, read the device count from save file names, send email and sort address entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Higuchi.Net.Smtp;
using Redas.All.ClassLibrary.Comunication;
using app2.contextContr;
using storageUtils;
using storageUtils.Properties;

namespace app2.utils
{
	class Utils
	{
		/// <summary>
		/// Built when the class is first used. The private constructor hooks both RedasMeter
		/// events, so every result comes through Result.
		/// </summary>
		public static Utils instance= new Utils();
		public const string PARSE_DATE_TIME_DEVICE = "dd.MM.yy;HH:mm:ss";
		private static readonly string parseDateTimeHuman= "dd.M.yyyy H:mm:ss";
		private static readonly string parseDateTimeHumanAlt= "dd.M.yy H:mm:ss";
		/// <summary>
		/// Tried in order by getTimeDateFromStr before the two-digit-year fallback.
		/// </summary>
		private static readonly string[] parseDateTimeHumanA=new string[] {
			"dd.M.yyyy H:mm:ss",// mono number format X-convert 
			"dd. M. yyyy H:mm:ss",// mono number format X-convert 
			"d.M.yy H:mm:ss",// number format X-convert changed numers of digits
			"d.M.yyyy H:mm:ss"// number format X-convert 
		};
		
		
		private Utils()
		{
			redasMeter= new RedasMeter();
			redasMeter.MessageEvent += new RedasMeter.StringDelegat(String_Message);
			redasMeter.ResultEvent += new RedasMeter.ResultDelegat(Result);
		}
		
		public static Utils Instance{
			get{ return Utils.instance;}
		}
		
		#region COM PORT detection
		RedasMeter redasMeter;
		RedasMeter.STR_RESULT	str_result;
		RedasMeter.STR_PARAM str_param;
					
		public void detectComPortsConnected(ArrayList al){
			// A null or empty list starts nothing, and comPortsChecked is never called back.
			if(al!=null && al.Count>0){
				comPortsToCheck= al;
				// Starts as a copy of the names. ZobrazResult replaces each name with OK or FAIL
				// in place, keeping positions aligned with the caller's list.
				comPortsResult= new ArrayList(al);
				str_param= new RedasMeter.STR_PARAM();
				str_param.command= RedasMeter.eCommand.SetSilence;
				communicate();
			}	
		}
		ArrayList comPortsToCheck;
		ArrayList comPortsResult;
		
		private void communicate(){
			// Only the head of the queue is probed; the next probe starts from ZobrazResult.
			redasMeter.StartRF(comPortsToCheck[0].ToString(), str_param);
		}
		

		void comPortsChecked(ArrayList resultAl) {
			ControllContext.InstanceCC.comPortsChecked(resultAl);
		}
		
		
		public void String_Message(string data)
		{
		}
		
		
		public void Result(RedasMeter.STR_RESULT data)
		{
			try{
				str_result= data;
				// Invoke runs ZobrazResult on the main window's thread and waits. Any exception,
				// e.g. when MainPanel isn't created yet, is swallowed and the check stops there.
				ControllContext.InstanceCC.MainPanel.Invoke(new EventHandler(ZobrazResult));
			}
			catch(Exception){}
		}
		
		
		
		
	#region Zobrazeni - zpracovani naměřených dat
	/// <summary>
	/// Metoda je volana, pokud satisfunkce komunikace je ok - vrati se vysledek a zobrazi se
	/// </summary>
		public void ZobrazResult(object s, EventArgs e) {
			try	{
				switch (str_result.command)	{
					case RedasMeter.eCommand.SetSilence:{
						// The head of comPortsToCheck is the port just tried; its position in
						// comPortsResult is overwritten with the outcome.
						int ind= comPortsResult.IndexOf(comPortsToCheck[0].ToString());
						if (str_result.result){
							comPortsResult[ind]=AppContext.STRING_OK;
						}else{
							comPortsResult[ind]=AppContext.STRING_FAIL;
						}
						// Dropping the head advances the queue; when it empties, the filled result
						// list goes to ControllContext.
						comPortsToCheck.RemoveAt(0);
						if(comPortsToCheck.Count>0){
							communicate();
						}else{
							comPortsChecked(comPortsResult);
						}
					}break;
					// GetValues and SetTimeOut results are handled exactly like SetSilence;
					// results of other commands are ignored here.
					case RedasMeter.eCommand.GetValues:
					case RedasMeter.eCommand.SetTimeOut:{
						int ind= comPortsResult.IndexOf(comPortsToCheck[0].ToString());
						if (str_result.result){
							comPortsResult[ind]=AppContext.STRING_OK;
						}else{
							comPortsResult[ind]=AppContext.STRING_FAIL;
						}
						comPortsToCheck.RemoveAt(0);
						if(comPortsToCheck.Count>0){
							communicate();
						}else{
							comPortsChecked(comPortsResult);
						}
					}break;
				}
			}
			catch(Exception){}
		}
		#endregion
		#endregion
		
		
		#region util funcitons
		/// <summary>
		/// z daneho datobasu s informaci o datu s casem jako string udelaj instanci DateTime
		/// </summary>
		/// <returns></returns>
		public DateTime processDateTime(string dateStr, string timeStr){
			// orezani primeho vysledku z mereni zdroji-zarizeni
			try{
				// orizni *01 na konci
				dateStr= dateStr.Split(new char[]{'*'})[0];
				// Everything from the first '*' is cut, and the first three characters of the time
				// are dropped. Date "01.02.03*01" and time "ABC12:34:56*01" give
				// "01.02.03;12:34:56", parsed as dd.MM.yy;HH:mm:ss. On failure it shows a message,
				// logs and returns DateTime.MinValue.
				timeStr = timeStr.Split(new char[]{'*'})[0].Substring(3);
				return DateTime.ParseExact(dateStr+";" +timeStr, Utils.PARSE_DATE_TIME_DEVICE, CultureInfo.InvariantCulture);
			}catch(Exception){
				MessageBox.Show(
					LangTags.CannotGetTimeFromDevice
				);
				FileUtilsLib.logMeasureApp("Utils.processDateTime 1, DATE-TIME possibly moded: "+dateStr+"-"+timeStr);
				return DateTime.MinValue;
			}
		}
		
		public static string getTimeDateToStr(DateTime dt){
			// Any failure gives "Err".
			try{return dt.ToString(parseDateTimeHuman);		
			}catch(Exception){
			return "Err";}
		}
		
		public static DateTime getTimeDateFromStr(string dtStr){
			// A string that no format fits gives new DateTime(0), which equals DateTime.MinValue.
			try{return DateTime.ParseExact(dtStr,Utils.parseDateTimeHumanA, null,  DateTimeStyles.None);
			}catch(Exception){
				try{return DateTime.ParseExact(dtStr, Utils.parseDateTimeHumanAlt, null);
				}catch(Exception){
					return new DateTime(0);
				}
			}
		}
		
		public static int getSecondsFrom_C38(string dtStr){
			int seconds=0;
			// Example: "01:02:03" → 3600 + 120 + 3 = 3723 seconds. Fewer than three parts, or
			// parts that aren't numbers, throw.
			string[] hms= dtStr.Split(new char[]{':'});
			seconds+= 3600* int.Parse(hms[0]);
			seconds+= 60* int.Parse(hms[1]);
			seconds+= int.Parse(hms[2]);
			
			return seconds;
		}
		
		/// <summary>
		/// vrati hodnotu v hexa pro device adresu - 4 cyfry na zacatku doplneny nulami
		/// </summary>
		/// <param name="intStr"></param>
		/// <returns></returns>
		public static string getHexaVal_addr(string intStr){
			try{
				uint iv= uint.Parse(intStr);
				// Example: "26" → "1A" → padded to eight digits "0000001A". Bad input is reported,
				// logged and rethrown as a new exception.
				string str= iv.ToString("X");
				str= "00000000"+str;
				str= str.Substring(str.Length-8);
				return str;
			}catch(Exception e){
				ControllContext.InstanceCC.addToInfoWindow(LangTags.WrongAddressFormat
						+": "+intStr);
				FileUtilsLib.logMeasureApp(e.Message+" st:"+e.StackTrace);
				throw new Exception("špatný formát adresy, kontaktujte dodavatele");
			}
		}
		
		/// <summary>
		/// vraci post-processed hex stringu
		/// </summary>
		/// <param name="hexStr"></param>
		/// <returns></returns>
		public static string validateTimeout(string hexStr){
			// Text that isn't hex throws here; a value outside TIMEOUT_MIN..TIMEOUT_MAX gives
			// null.
			ushort us= Convert.ToUInt16(hexStr, 16);
			if(us>AppContext.TIMEOUT_MAX || us<AppContext.TIMEOUT_MIN){
				return null;
			}
			// The result is uppercase and two digits: "a" → "0A". Three or more digits give null.
			hexStr= us.ToString("X");
			if(hexStr.Length==2){
				return hexStr;
			}else if(hexStr.Length==1){
				return "0"+hexStr;
			}else{
				return null;
			}
		}
		
		public static int getDevCount(string filePath){
			try{
				// The count is the text after the last separator in the name saveMeasures writes.
				// A missing separator or a non-number gives -1, which no list's count matches.
				string[] strs= Regex.Split(filePath, AppContext.STATE_APP_DEV_COUNT_SEPARATOR);
				return int.Parse(strs[strs.Length-1]);
			}catch(Exception){
				return -1;
			}
		}
		


		
		
		public static uint getUintFromStr(string uintStr){
			try{
				return uint.Parse(uintStr);
			}catch(Exception){
				// Text that doesn't parse as uint gives 65536.
				return 65536;
			}
		}

		
		public static int getPositiveIntFromStr(string uintStr){
			try{
				return int.Parse(uintStr);
			}catch(Exception){
				// Text that doesn't parse gives -1.
				return -1;
			}
		}
		
		public static void printWrongErrCode(string intro, string code, string value){
			MessageBox.Show(intro+"\r\n"+code+": "+value);
		}
		
		public static string getCurrentTimeForTimeSetCmd(){
			DateTime dt= DateTime.Now;
			TimeZone tz = TimeZone.CurrentTimeZone;
			// During daylight saving time an hour is taken off, so the device is sent standard
			// local time.
			if(tz.IsDaylightSavingTime(dt)){
				dt= dt.AddHours(-1);
			}
			return String.Format(AppContext.PARSE_DATE_TIME_DEVICE, dt);
		}
		
		#endregion
		
		
		#region EMAIL
		/// <summary>
		/// posilam emailem misto na disk - kvuli dymoli - na serveru je na to jiny program
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool sendEmail(byte[] data) {
			return EmailUtilsMy.EmailSend.Instance.sendEmail(AppContext.InstanceAC.DestinationEmailInfo, data);
		}
		
		/// <summary>
		/// posilam emailem misto na disk - kvuli dymoli - na serveru je na to jiny program
		/// </summary>
		/// <returns></returns>
		bool sendEmailRetrying(SmtpMessage sm, SmtpClient sc, int currentRecursionDepth) {
			try	{
				SendMailResult smt = sc.SendMail(sm);
				// A completed send that reports failure returns false without a retry; only
				// exceptions retry.
				return smt.SendSuccessful;
			}
			catch(Exception)	{
				// Up to three retries on exceptions; after that the send counts as failed.
				if(currentRecursionDepth<3){
					return sendEmailRetrying(sm, sc, currentRecursionDepth + 1);
				}
			}
			return false;
		}
		
		#endregion
		
		
		#region Ordering dictionary
		public static List<DictionaryEntry> sortAddressMODictionary(Hashtable allDevicesLocationHT){
			List<DictionaryEntry> entries = new List<DictionaryEntry>(allDevicesLocationHT.Count);
			foreach (DictionaryEntry kv in allDevicesLocationHT) {
				entries.Add(kv);
			}
			// Entries whose value isn't IComparable<AddrMO> compare as equal. List.Sort is
			// unstable, so equal entries may come out in any order.
			entries.Sort((x, y) => { IComparable<dataManipulation.AddrMO> comparable = x.Value as IComparable<dataManipulation.AddrMO>;
				if (comparable != null) {
					return comparable.CompareTo((dataManipulation.AddrMO)y.Value);
				}else {
					return 0;
				}}); 

			return entries;
		}
		#endregion
	}
}
