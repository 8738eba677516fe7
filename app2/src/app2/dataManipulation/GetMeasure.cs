/*
 * Runs meter readings over RF and optical links through two RedasMeter instances and turns their
 * asynchronous results into stored readings, service commands and progress text. measureContext
 * queues decimal device addresses and starts the first read through performMeasureRF. Each result
 * event is passed to ZobrazResult through mainPanel.Invoke. ZobrazResult saves a successful read,
 * starts the service block for that device, and only after that block replies moves on to the next
 * queued address via measureContinueAfterErr. A failed command first triggers a CommAdapterTime
 * request on the second RedasMeter, whose reply re-handles the stored result with setTmout set,
 * and failed addresses can be re-queued up to RepeatMeasure times before measures are saved.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using app2.contextContr;
using Redas.All.ClassLibrary.Comunication;
using app2.utils;
using storageUtils;
using storageUtils.Properties;

namespace app2.dataManipulation
{
	/// <summary>
    /// Orchestrates the meter reading process
	/// </summary>
	internal class GetMeasure
	{
        /// <summary>
        /// Exact line that ShowMessageLine treats as the start of the meter data block;
        /// saveMeasureFinished only needs a line to start with it.
        /// </summary>
        const string START_MEASURE = "/?!<CR><LF>";
        /// <summary>
        /// Exact line that ShowMessageLine treats as the end of the data block; in
        /// saveMeasureFinished, a line starting with it stops all further key parsing.
        /// </summary>
        const string END_MEASURE = "!<CR><LF><ETX><BCC>";
        /// <summary>
        /// Prefix removed from a parsed key in saveMeasureFinished before the key is stored.
        /// </summary>
        const string START_ERR_CODE = "<STX>";

		/// <summary>
		/// Splitting "key(value)" on these characters gives the key, the value and the text after
		/// ')'; callers use only the first two parts.
		/// </summary>
		public static char[] separatorInLine = new char[] { '(', ')' };

		/// <summary>
		/// saveMeasureFinished passes the value under this key as the second argument of
		/// processDateTime.
		/// </summary>
		const String KEY_TIME = "C.43";

		/// <summary>
		/// saveMeasureFinished passes the value under this key as the first argument of
		/// processDateTime.
		/// </summary>
		const String KEY_DATE = "C.44";

		const bool FAKE_READING = false;

		/// <summary>
		/// True between the START_MEASURE and END_MEASURE message lines, and only then does
		/// ShowMessageLine count lines for progress; it is reset before every read and service
		/// start.
		/// </summary>
		bool started;
		/// <summary>
		/// Hands the latest message line, or in startMeasure the exception text, over to
		/// ShowMessageLine.
		/// </summary>
		string singleLine;

        MainPanel mainPanel;

        /// <summary>
        /// Main meter connection; its message and result events drive the whole reading flow.
        /// </summary>
        RedasMeter Redas;
        /// <summary>
        /// Second connection, used only for the CommAdapterTime request that follows a failed
        /// command; its reply goes to Result_TMOUT.
        /// </summary>
        RedasMeter RedasTMOUT;
        /// <summary>
        /// Latest result from Redas, read by ZobrazResult, timeToBeSet and measureContinueAfterErr;
        /// the timeout reply does not replace it.
        /// </summary>
        RedasMeter.STR_RESULT str_result;
        /// <summary>
        /// Current read request; adresa holds a decimal address until performMeasureRF turns it
        /// into 8-digit hex.
        /// </summary>
        RedasMeter.STR_PARAM str_param;
		DateTime dateTimeTemp;
		TimeSpan timeSpanTemp;
		String dateTimeTempStr;

        ControllContext controllContext;

        /// <summary>
        /// Command list passed to StartRF for a read; it holds the current request only for the
        /// duration of the StartRF call.
        /// </summary>
        ArrayList readCommandAL;
        ArrayList serviceCommandAL;
        /// <summary>
        /// Read parameters use no_open false and no_close true, the opposite of the service
        /// parameters used by continueServiceBlocks, so a read and the service block after it form
        /// one open and close pair.
        /// </summary>
        RedasMeter.STR_PARAM readInitParam;
        RedasMeter.STR_PARAM serviceInitParam;

        /// <summary>
        /// Queue of addresses still to be read; the entry at index 0 is removed after its read has
        /// been started.
        /// </summary>
        ArrayList addrValidated_AL;
        /// <summary>
        /// Addresses whose read failed again after the timeout reply, stored as UInt32 values
        /// parsed from the hex address; they are re-queued for repeat rounds.
        /// </summary>
        ArrayList measureFailed_AL;
        /// <summary>
        /// Count of addresses in the last FindAllMeters result; validateDevicesFound then sets it
        /// to the number that passed validation.
        /// </summary>
        int devicesFound;
		
		public delegate void MeasureEnd(String s);
        public delegate void MeasureProcessing(String s);

        /// <summary>
        /// Repeat rounds left for failed addresses; measureContext resets it from RepeatMeasure and
        /// each repeat round lowers it by one. Because it is static, all instances share it.
        /// </summary>
        static int repeatToGo;
        MeasureProcessing measureProcessingDel;
        /// <summary>
        /// Message lines counted since the last progress mark.
        /// </summary>
        int linesSoFar;
        /// <summary>
        /// Progress text made of "X" marks; measureContext creates it, so ShowMessageLine depends
        /// on measureContext having run first.
        /// </summary>
        StringBuilder measureProgressSB;
        /// <summary>
        /// Pair of an address and the original ID to attach to that device's reading; when both
        /// entries are null, no original ID is passed.
        /// </summary>
        String[] addrOriginalID;
        /// <summary>
        /// Queue size when measureContext starts, passed to the repeat dialog.
        /// </summary>
        int totalNumToMeasure;

        /// <summary>
        /// Set by setOriginalID so the next measureContext keeps the stored pair instead of
        /// overwriting it; that call clears the flag again.
        /// </summary>
        bool manualRfSet;

        /// <summary>
        /// Service command templates read from AppContext in setServiceCommandBlock; each is added
        /// to a service block only if the device's command mapping contains its command.
        /// </summary>
        RedasMeter.STR_PARAM paramTime;
        RedasMeter.STR_PARAM paramClrmx;
        RedasMeter.STR_PARAM paramClrTam;

        static DateTime start;
        static int startTC;

        /// <summary>
        /// True once START_MEASURE has been seen for the current command; a timed-out read is
        /// marked not completed only if its data had begun.
        /// </summary>
        bool hasReadingBegun;
        /// <summary>
        /// True while ZobrazResult re-handles a result after the CommAdapterTime reply. Result
        /// clears it, so each fresh failure gets exactly one timeout round before it counts.
        /// </summary>
        bool setTmout;

        string messageText = string.Empty;


		/// <summary>
		/// Wires the Redas message and result events and the RedasTMOUT result event, then prepares
		/// the read and service parameter blocks. Service templates are taken from
		/// AppContext.InstanceAC, so the application context must exist before construction.
		/// </summary>
		public GetMeasure(MainPanel mp, ControllContext cc)
        {
            mainPanel = mp;
            addrOriginalID = new string[2];
            linesSoFar = 0;

			addrValidated_AL = new ArrayList();
            measureFailed_AL = new ArrayList();
			devicesFound = 0;
            controllContext = cc;
			
			Redas = new RedasMeter();
			Redas.MessageEvent += new RedasMeter.StringDelegat( String_Message );
			Redas.ResultEvent += new RedasMeter.ResultDelegat( Result );

            RedasTMOUT = new RedasMeter();
            RedasTMOUT.ResultEvent += new RedasMeter.ResultDelegat(Result_TMOUT);

			started = false;

            setReadCommandBlock();
            setServiceCommandBlock();
            // Progress texts from ShowMessageLine and startServiceMeasure go to
            // ControllContext.displayMeasureProcessing.
            measureProcessingDel = new MeasureProcessing(controllContext.displayMeasureProcessing);
        }

        void setReadCommandBlock()
        {
            readCommandAL = new ArrayList();

            readInitParam = new RedasMeter.STR_PARAM();	
            readInitParam.command = RedasMeter.eCommand.DC_ReadAct;
			readInitParam.heslo = "<meter-password>";
            readInitParam.str_device.no_open = false;
            readInitParam.str_device.no_close = true;
        }

        void setServiceCommandBlock()
        {
            serviceCommandAL = new ArrayList();

            paramTime = AppContext.InstanceAC.ParamTime;
            paramClrmx = AppContext.InstanceAC.ParamClrmx;
            paramClrTam = AppContext.InstanceAC.ParamClrTam;

            serviceInitParam = new RedasMeter.STR_PARAM();	
            serviceInitParam.heslo = "<meter-password>";
            serviceInitParam.command = RedasMeter.eCommand.DC_ReadAct;
            serviceInitParam.str_device.no_open = true;
            serviceInitParam.str_device.no_close = false;
        }
        
        /// <summary>
        /// Called after a successful read. It aims the service block at the device that just
        /// answered and asks for a time set only when timeToBeSet finds its clock outside
        /// tolerance; noDevOpen true keeps the link the read left open.
        /// </summary>
        void continueServiceBlocks(String addrRF, DateTime measuredDT)
        {
            serviceInitParam.adresa = addrRF;
            startServiceMeasure(true, false, timeToBeSet(measuredDT));
        }

        /// <summary>
        /// Builds and starts the service block for serviceInitParam.adresa. A false return from
        /// StartRF is turned into an exception, and results come back through Result with the
        /// service command types.
        /// </summary>
        public void startServiceMeasure(bool noDevOpen, bool noDevClose, bool setTime)
        {
            serviceCommandAL.Clear();
            // Resetting these flags makes ShowMessageLine and the timeout path treat the service
            // run as a new command.
            hasReadingBegun = false;
            started = false;

            serviceInitParam.str_device.no_open = noDevOpen;
            serviceInitParam.str_device.no_close = noDevClose;

            // Only commands listed in this device mapping are added below, so an unsupported
            // command is silently left out.
            RedasMeter.eCommand[] cmsAr = ControllContext.InstanceCC.checkAndUpdateDeviceCommandMapping(serviceInitParam.adresa);
            if (AppContext.InstanceAC.SettingTimeMaxSet.Tmout)
            {
                if (setTime)
                {
                    // The time set is inserted at index 0 so it runs before any clear command
                    // appended below.
                    if (Array.IndexOf<RedasMeter.eCommand>(cmsAr, paramTime.command) > -1)
                    {
                        // The time value is taken when the command is built, not when the reading
                        // was made.
                        paramTime.param1 = Utils.getCurrentTimeForTimeSetCmd();
                        serviceCommandAL.Insert(0, paramTime);
                    }
                }
            }

			// The paramClrmx command needs both AllowMaxResetCMD and the Clrmx setting.
			if ( AppContext.InstanceAC.AllowMaxResetCMD && AppContext.InstanceAC.SettingTimeMaxSet.Clrmx )
			{
                if (Array.IndexOf<RedasMeter.eCommand>(cmsAr, paramClrmx.command) > -1)
                {
                    serviceCommandAL.Add(paramClrmx);
                }
			}

			if ( AppContext.InstanceAC.SettingTimeMaxSet.ClrRemRitn )
			{
                if (Array.IndexOf<RedasMeter.eCommand>(cmsAr, paramClrTam.command) > -1)
                {
                    serviceCommandAL.Add(paramClrTam);
                }
			}

            // With no service command selected, a lone HelloRF is sent; its result reaches
            // serviceSingleCmdResult through the HelloRF case in ZobrazResult.
            if (serviceCommandAL.Count == 0)
            {
                if (!Redas.StartRF(AppContext.InstanceAC.CommPort, RedasMeter.eCommand.HelloRF, serviceInitParam.adresa, false))
                {
                    throw new Exception("Redas");
                }
            }
            else
            {
                measureProcessingDel.Invoke( LangTags.ServiceCmds + "...");
                for (int i = 0; i < serviceCommandAL.Count; i++ )
                    ControllContext.InstanceCC.MainPanel.infoWindowAdd("service command " + i + ": " + ((RedasMeter.STR_PARAM)serviceCommandAL[i]).command);
                // The list goes out with serviceInitParam, whose no_close is false here when
                // called from continueServiceBlocks, so this block ends the link.
                if ( !Redas.StartRF(AppContext.InstanceAC.CommPort, serviceCommandAL , serviceInitParam) )
                {
                    throw new Exception("Redas");
                }
            }
        }

        /// <summary>
        /// <b>deprecated</b> in favor of <i>startServiceMeasure</i> whose mapping table is more flexible.
        /// </summary>
        public void startServiceMeasure_deprecated(bool noDevOpen, bool noDevClose, bool setTime)
        {
            // Same flow as startServiceMeasure, but commands are chosen by device type checks
            // instead of the command mapping.
            serviceCommandAL.Clear();
            hasReadingBegun = false;
            started = false;

            serviceInitParam.str_device.no_open = noDevOpen;
            serviceInitParam.str_device.no_close = noDevClose;

            if (AppContext.InstanceAC.SettingTimeMaxSet.Tmout)
            {
                if (setTime)
                {
                    // The list was just cleared, so this Contains check always passes.
                    if (!serviceCommandAL.Contains(paramTime))
                    {
                        paramTime.param1 = Utils.getCurrentTimeForTimeSetCmd();
                        serviceCommandAL.Insert(0, paramTime);
                    }
                }
            }

            // paramClrmx is skipped for RTN and RITN devices, and paramClrTam below is added only
            // for RITN devices.
            if (!ControllContext.InstanceCC.isTypeRTN(serviceInitParam.adresa) && !ControllContext.InstanceCC.isTypeRITN(serviceInitParam.adresa) &&
                    !serviceCommandAL.Contains(paramClrmx))
            {
                if (AppContext.InstanceAC.SettingTimeMaxSet.Clrmx.Equals("1") && AppContext.InstanceAC.AllowMaxResetCMD)
                {
                    serviceCommandAL.Add(paramClrmx);
                }
            }

            if (ControllContext.InstanceCC.isTypeRITN(serviceInitParam.adresa))
            {
                if (AppContext.InstanceAC.SettingTimeMaxSet.ClrRemRitn)
                {
                    serviceCommandAL.Add(paramClrTam);
                }
            }
			
            if (serviceCommandAL.Count == 0)
            {
                if (!Redas.StartRF(AppContext.InstanceAC.CommPort, RedasMeter.eCommand.HelloRF, serviceInitParam.adresa, false))
                {
                    throw new Exception("Redas");
                }
            }
            else
            {
                if (!Redas.StartRF(AppContext.InstanceAC.CommPort, serviceCommandAL , serviceInitParam) )
                {
                    throw new Exception("Redas");
                }
            }
        }


        /// <summary>
        /// non-blank dateTimeTemp and difference between this date and PC date should be the same
        /// with a tolerance of <i>AppContext.InstanceAC.SettingTimeMaxSet.ActualVal</i>
        /// </summary>
        /// <param name="dateTimeTemp">>value read from device</param>
        /// <returns>true if device should have its time corrected</returns>
        bool timeToBeSet(DateTime dateTimeTemp)
        {
            DateTime blankDate = DateTime.MinValue;

			// saveMeasureFinished returns MinValue when no date and time were read, so such a
			// reading never triggers a time set.
			if ( blankDate.Equals( dateTimeTemp ) )
			{
				return false;
			}

			// Positive when the device clock is ahead of the PC.
			timeSpanTemp = dateTimeTemp.Subtract( DateTime.Now );
			// With a set tolerance of 2 and a warning limit of 60 minutes, a 30-minute gap returns
			// true, a 1-minute gap returns false and a 90-minute gap goes to the warning branch.
			if ( Math.Abs(timeSpanTemp.TotalMinutes) < AppContext.InstanceAC.SettingTimeMaxSet.ActualVal )
			{
				return false;
			}

			if ( Math.Abs(timeSpanTemp.TotalMinutes) > AppContext.InstanceAC.SettingTimeWarning.ActualVal )
			{
                // The device key is the decimal form of the hex communication address, so
                // "000000FF" becomes "255". A device with a large gap is flagged with the
                // difference in whole minutes and its time is not set.
                if (ControllContext.InstanceCC.AllDevicesAddr_HT.Contains(Convert.ToUInt32(str_result.param_komunikace, 16).ToString()))
                {
                    ((DeviceMO)ControllContext.InstanceCC.AllDevicesAddr_HT[Convert.ToUInt32(str_result.param_komunikace, 16).ToString()]).
                                        TimeGreatDifference = true;
                    ((DeviceMO)ControllContext.InstanceCC.AllDevicesAddr_HT[Convert.ToUInt32(str_result.param_komunikace, 16).ToString()]).
                                        TimeGreatDifferenceVal = Convert.ToInt32(timeSpanTemp.TotalMinutes);

                }

				FileUtilsLib.logMeasureApp("GM.timeToBeSet 3, rozdil casu " + timeSpanTemp.TotalMinutes );
				return false;
			}

			FileUtilsLib.logMeasureApp("GM.timeToBeSet, END, rozdil casu " + timeSpanTemp.TotalMinutes );
			return true;
		}


		/// <summary>
		/// Each "key(value)" line is added to the table. Lines without '(' are skipped, and a
		/// repeated key makes Hashtable.Add throw ArgumentException, which ends the read.
		/// </summary>
		public static void readFile(System.Collections.Hashtable hashTableMO, string absPath)
		{
            using (StreamReader lineReader = new StreamReader(absPath))
            {
            String line;
            while ((line = lineReader.ReadLine()) != null)
            {
				parseAndSave(hashTableMO, line );
            }
            lineReader.Close();
            }
		}

		/// <summary>
		/// Same parsing into a Dictionary; a repeated key also throws from Add.
		/// </summary>
		public static void readFile(Dictionary<string, string> hashTableMO, string absPath)
		{
            using (StreamReader lineReader = new StreamReader(absPath))
            {
            String line;
            String[] lineSplit;
            while ((line = lineReader.ReadLine()) != null)
            {
                lineSplit = line.Split(separatorInLine);
				if ( lineSplit.Length > 1 )
				{
					hashTableMO.Add(lineSplit[0], lineSplit[1]);
				}
            }
            lineReader.Close();
            }
		}		
		
		static void parseAndSave(System.Collections.Hashtable hashTableMO, string singleLine)
		{
			String[] singleLineArr = singleLine.Split( separatorInLine );
			if ( singleLineArr.Length > 1 )
			{
				hashTableMO.Add(singleLineArr[0], singleLineArr[1] );
			}
		}
		
		public static void getAvailableMeasure( string port, int speed ) 
        {
		}

		/// <summary>
		/// Starts the optical link on "com0" at 1200 and always returns null. When the start fails,
		/// the exception text is shown through ShowMessageLine.
		/// </summary>
		public System.Collections.Hashtable startMeasure()
		{

			try
			{
				if (!Redas.StartOpto("com0",1200))
				throw new Exception("Redas");

			}
			catch (Exception ex)	{
					singleLine = ex.Message;
					mainPanel.Invoke( new EventHandler( this.ShowMessageLine ) );	}
			return null;
		}

		/// <summary>
		/// Called from the RedasMeter side. The line is shown only while Redas.thread is set, and
		/// any exception, including one from Invoke, is swallowed.
		/// </summary>
		public void String_Message( string data )
		{
			try
			{
				singleLine = data;
				if (Redas.thread != null)
				{
					mainPanel.Invoke( new EventHandler( this.ShowMessageLine ));
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Matches the open and error message prefixes and exact START_MEASURE and END_MEASURE
		/// lines; any other line inside the data block counts toward progress.
		/// </summary>
		public void ShowMessageLine(object s, EventArgs e)
		{
            if (singleLine.StartsWith("@<open"))
            {
                measureProcessingDel.Invoke(LangTags.InitConnection + "...");
            }
            else if (singleLine.StartsWith("@<Error"))
            {
                measureProcessingDel.Invoke(LangTags.NotConnected);
            }
            else if (singleLine.StartsWith("Chybovou"))
            {
            }
			else if ( singleLine.Equals(START_MEASURE) )
			{
                started = true;
                hasReadingBegun = true;
			}
			else if ( singleLine.Equals(END_MEASURE) )
			{
				started = false;
                measureProcessingDel.Invoke("Ukládání...");
			}
			else if ( started )
			{
                // With MeasureLinesCount 10, the 11th line resets the count and adds one "X", so a
                // mark appears every 11 lines.
                linesSoFar++;
                if (linesSoFar > AppContext.InstanceAC.MeasureLinesCount) 
                {
                    linesSoFar = 0;
                    measureProgressSB.Append("X");
                    measureProcessingDel.Invoke(measureProgressSB.ToString());
                    return;
                }
                measureProcessingDel.Invoke(measureProgressSB.ToString());
			}
		}
		
		/// <summary>
		/// Stores the first address of the list with the original ID and sets manualRfSet, so the
		/// next measureContext uses this pair.
		/// </summary>
		public void setOriginalID(ArrayList al, string originalID)
		{
			addrOriginalID[0] = (String) al[0];
			addrOriginalID[1] = originalID;
			manualRfSet = true;
		}

        /// <summary>
        /// Loads a stored reading from FAKE_ODECTY/&lt;address&gt;.txt, two directory levels above
        /// the working directory, and passes it through saveMeasureFinished as if the meter had
        /// sent it. It then restores the UI state.
        /// </summary>
        private void PerformSingleFakeReading(ArrayList al)
        {
            String finalStr = al[0].ToString();
            String upperPath = Directory.GetParent("..").FullName;
            String adresf = upperPath + Path.DirectorySeparatorChar + "FAKE_ODECTY" + Path.DirectorySeparatorChar + finalStr + ".txt";
            ArrayList result = new ArrayList();
            StreamReader sr = new StreamReader(adresf);
            try
            {
                String tempStr;
                while ((tempStr = sr.ReadLine()) != null)
                {
                    result.Add(tempStr);
                }
            }
            finally { sr.Dispose(); }

            saveMeasureFinished(result, getHexaVal(finalStr));
            controllContext.restoreState();
            mainPanel.enableButtons();
        }

		/// <summary>
		/// Starts a reading run over the given decimal addresses. The first command goes out here,
		/// and the rest of the run follows from result events.
		/// </summary>
		public void measureContext(ArrayList al, String originalID)
		{
			// An originalID given here applies to the first address of the list, unless
			// setOriginalID has already set the pair for this run.
			if ( ! manualRfSet )
			{
				if ( String.IsNullOrEmpty( originalID ) )
				{
				 	addrOriginalID[0] = null;
				 	addrOriginalID[1] = null;
				}
				else
				{
					addrOriginalID[0] = (String) al[0];
					addrOriginalID[1] = originalID;
				}
			}
			manualRfSet = false;
            linesSoFar = 0;
            measureProgressSB = new StringBuilder();

			repeatToGo = AppContext.InstanceAC.RepeatMeasure;
			// The queue is the caller's own list object, so removing entries also removes them
			// from the caller's list.
			addrValidated_AL = al;

            totalNumToMeasure = addrValidated_AL.Count;


			measureFailed_AL.Clear();

			mainPanel.infoWindowAdd( "(" + LangTags.Reading + ") " + LangTags.DevicesCountForReading + ": " + al.Count );

			if ( addrValidated_AL.Count > 0 )
			{
				str_param = new RedasMeter.STR_PARAM();
                // With short commands enabled and at least 5 devices, DC_SetShortCmd is sent first
                // without an address. All queued addresses are then read with DC_ReadActShortCmd,
                // starting from the DC_SetShortCmd case in ZobrazResult.
                if ((bool)AppContext.InstanceAC.ShortCmdOn && (addrValidated_AL.Count >= 5))
                {
                    str_param.command = RedasMeter.eCommand.DC_SetShortCmd;
                }
                else
                {
                    str_param.command = RedasMeter.eCommand.DC_ReadActPass;
                    str_param.adresa = addrValidated_AL[0].ToString();
                    AppContext.InstanceAC.DeviceNumberMeasuring = controllContext.getIdFromAddr(addrValidated_AL[0].ToString());
                    // Otherwise the first address is read right away with DC_ReadActPass and taken
                    // off the queue.
                    addrValidated_AL.RemoveAt(0);
                }
                
				startMeasureRF();
			}
		}
		
        public void startMeasureRF()
		{
            performMeasureRF();
		}

		/// <summary>
		/// Sends str_param: read commands go out as a command list with readInitParam, and any
		/// other command goes out on its own. A false return from StartRF becomes an exception.
		/// </summary>
		void performMeasureRF()
        {	
			hasReadingBegun = false;
			started = false;

			// DC_SetShortCmd has no address, so the conversion is skipped.
			if ( !String.IsNullOrEmpty( str_param.adresa ) )
			{
				// A decimal "255" becomes "000000FF".
				str_param.adresa = getHexaVal(str_param.adresa );
			}
			if (str_param.command == RedasMeter.eCommand.DC_ReadActShortCmd || str_param.command == RedasMeter.eCommand.DC_ReadActPass )
			{
				 // The read command is appended for the duration of this call and removed again
				 // right after StartRF, so readCommandAL does not grow across devices; readInitParam
				 // takes over the command of that last entry.
				 readCommandAL.Insert(readCommandAL.Count,  str_param );
				 readInitParam.adresa = str_param.adresa;
				// sopen is set only for the short-command read.
				if ( str_param.command == RedasMeter.eCommand.DC_ReadActShortCmd )
					readInitParam.sopen = true;
				else
					readInitParam.sopen = false;
				FileUtilsLib.logMeasureApp("MS:: C:" + str_param.command + ", A: removed, arrayV: " + addrValidated_AL.Count + ", arrayF:" + measureFailed_AL.Count );
 
				// The list holds only the entry just added, so the init block carries the current
				// read command.
				readInitParam.command = ((RedasMeter.STR_PARAM)readCommandAL[readCommandAL.Count - 1]).command;
                // The device is marked as in progress here, and measureContinueAfterErr marks it
                // done by its communication address.
                ControllContext.InstanceCC.markDeviceTempInit(readInitParam.adresa);

				if (!Redas.StartRF(AppContext.InstanceAC.CommPort, readCommandAL, readInitParam))
				{
					// The entry is removed on failure as well, so a later read does not resend
					// this request.
					readCommandAL.Remove(str_param);
					throw new Exception("Redas");
				}
					
				readCommandAL.Remove(str_param);
            }
            else
            {
				if (!Redas.StartRF(AppContext.InstanceAC.CommPort, str_param ))
					throw new Exception("Redas");
			}
        }

		/// <summary>
		/// Called on the Redas thread. It stores the result and handles it through ZobrazResult on
		/// the panel's thread. Clearing setTmout gives this result its own timeout round.
		/// </summary>
		public void Result( RedasMeter.STR_RESULT data )
		{
			try
			{
                setTmout = false;
				str_result = data;
				mainPanel.Invoke( new EventHandler( this.ZobrazResult ) );
			}
			catch (Exception ex)
			{
					// If Invoke of ZobrazResult throws, the queue still moves on through
					// ResultErr.
					mainPanel.Invoke( new EventHandler( this.ResultErr ) );
			}
		}

		/// <summary>
		/// Routes one result by command type. Cases that return wait for a later result, and every
		/// break or caught exception continues the queue through measureContinueAfterErr.
		/// </summary>
		public void ZobrazResult(object s, EventArgs e)
		{
            if (measureProgressSB != null && measureProgressSB.Length > 0)
            {
                // Keeps only the last character of the progress text, so "XXX" becomes "X".
                measureProgressSB.Remove(0, measureProgressSB.Length - 1);
            }
            linesSoFar = 0;
			try
			{
				switch ( str_result.command )
				{
					case RedasMeter.eCommand.FindAllMeters:
						if ( str_result.ResultData.Count > 0 )
						{
							addrValidated_AL.Clear();
                            devicesFound = str_result.ResultData.Count;

                            mainPanel.infoWindowAdd( LangTags.DevicesCountFound + ": " + devicesFound);
							// Fills addrValidated_AL from ResultData, which the Clear above has
							// emptied.
							validateDevicesFound();

                            if (addrValidated_AL.Count > 0)
                            {
                                AppContext.InstanceAC.DeviceNumberMeasuring = controllContext.getIdFromAddr(addrValidated_AL[0].ToString());

                                mainPanel.infoWindowAdd("disco: 1.ho " + addrValidated_AL[0] + " z " + devicesFound);
                                str_param.command = RedasMeter.eCommand.DC_ReadActShortCmd;

                                str_param.adresa = (String)addrValidated_AL[0];

								// The first validated address is sent as a short-command read,
								// then taken off the queue once StartRF has returned.
								performMeasureRF();
								addrValidated_AL.RemoveAt(0);
                            }
                            else
                            {

                                // No found device needs reading, so the run ends here without
                                // measureContinueAfterErr or saveMeasures.
                                controllContext.restoreState();
                                mainPanel.enableButtons();
                                AppContext.InstanceAC.PastMeasureDone = null;
                                AppContext.InstanceAC.DeviceNumberMeasuring = null;
                            }
						} else {
							validateDevicesFound();
							mainPanel.infoWindowAdd( LangTags.NoDeviceFound + " ");
							controllContext.restoreState();
		                    mainPanel.enableButtons();
						}
						break;
					case RedasMeter.eCommand.DC_ReadActPass:
					case RedasMeter.eCommand.DC_ReadActShortCmd:
						if ( str_result.result )
						{
				 			// Returning here holds the next device back until the service block
				 			// replies (DC_SetTime, DC_ClearMax, DC_ClearTamper or HelloRF); that
				 			// reply then reaches measureContinueAfterErr.
				 			dateTimeTemp = saveMeasureFinished(str_result.ResultData, str_result.param_komunikace);
                            continueServiceBlocks(str_result.param_komunikace, dateTimeTemp);
                            return;
						} else {
                            // A failure counts only on the second pass, after the CommAdapterTime
                            // reply. The first failure only requests that reply and returns.
                            if (setTmout)
                            {
                                // str_param.adresa is hex here, so "000000FF" is stored as 255,
                                // which later turns back into the same address through ToString
                                // and getHexaVal.
                                measureFailed_AL.Add(Convert.ToUInt32(str_param.adresa, 16));
                                FileUtilsLib.logMeasureApp("\r\n" + "measure err, s_read: " + str_result.intLastResultError + "; param: removed");
                                if (hasReadingBegun)
                                    ControllContext.InstanceCC.setStatusNotCompleted(str_result.param_komunikace);
                                hasReadingBegun = false;
                            }
                            else
                            {
                                setCommAdaptTmout();
                                return;
                            }

                            // Reached only on the timeout path, because the other branch returns.
                            ControllContext.InstanceCC.incrementDeviceReadAttemptByRFAddr(str_result.param_komunikace);
						}
						break;
                    // The queue still starts with the first address, which measureContinueAfterErr
                    // now reads with DC_ReadActShortCmd.
                    case RedasMeter.eCommand.DC_SetShortCmd:
                        str_param.command = RedasMeter.eCommand.DC_ReadActShortCmd;
                        break;
                    case RedasMeter.eCommand.DC_SetTime:
                    case RedasMeter.eCommand.DC_ClearMax:
                    case RedasMeter.eCommand.DC_ClearTamper:
                        // A failed service command also gets one CommAdapterTime round before its
                        // result is reported.
                        if (!str_result.result && !setTmout)
                        {
                            setCommAdaptTmout();
                            return;
                        }
                        controllContext.serviceCmdResult(serviceCommandAL, str_result.param_komunikace, str_result.command, str_result.result);
                        break;
                    // These results only continue the queue.
                    case RedasMeter.eCommand.CommAdapterTime:
                    case RedasMeter.eCommand.FindMeter:
                        break;
                    case RedasMeter.eCommand.HelloRF:
                        controllContext.serviceSingleCmdResult(str_result.param_komunikace, str_result.command, str_result.result);
                        break;
					
					// Any other command returns without moving the queue.
					default:
						return;
				}
				
			}
			catch ( NullReferenceException ex)
			{
				// Both handlers only log, then fall through to measureContinueAfterErr so the run
				// keeps going.
				FileUtilsLib.logMeasureApp("GM.result: " + ex.Message + "\r\n" + ex.StackTrace);
			}
			catch ( Exception ex)
			{
				FileUtilsLib.logMeasureApp("GM.result: " + ex.Message + "\r\n" + ex.StackTrace);
			}

			measureContinueAfterErr();
		}

		public void ResultErr(object s, EventArgs e)
		{
			measureContinueAfterErr();
		}

		/// <summary>
		/// Marks the last device done, then either starts the next queued address, starts a repeat
		/// round for failed addresses, or ends the run and saves measures.
		/// </summary>
		void measureContinueAfterErr()
		{
            if (!String.IsNullOrEmpty(str_result.param_komunikace))
                ControllContext.InstanceCC.markDeviceTempDone(str_result.param_komunikace);
			// Once MeasureInProgress is false, no further queued address is started, and the else
			// branch ends the run.
			if ( addrValidated_AL.Count > 0 && controllContext.MeasureInProgress )
            {
                AppContext.InstanceAC.DeviceNumberMeasuring = controllContext.getIdFromAddr(addrValidated_AL[0].ToString());

                if ( str_result.command == RedasMeter.eCommand.DC_ReadActPass || str_result.command == RedasMeter.eCommand.DC_ReadActShortCmd)
				{
                    // Status text for the previous device is set only after a read and only when
                    // PastDeviceNumberMeasured is set.
                    if (!String.IsNullOrEmpty(AppContext.InstanceAC.PastDeviceNumberMeasured))
                    {
                        if (str_result.result)
                        {
                            AppContext.InstanceAC.PastMeasureDone = new String[] 
                                { AppContext.InstanceAC.PastDeviceNumberMeasured + ": ", LangTags.SuccRead };
                        }
                        else
                        {
                            FileUtilsLib.logMeasureApp("\r\n" + "measure err, continue: " + str_result.intLastResultError + "; param: removed");
                            AppContext.InstanceAC.PastMeasureDone = new String[] 
                                { AppContext.InstanceAC.PastDeviceNumberMeasured + ": ", "odečet se nezdařil"};
                        }

                    }
				}
				
				// str_param.command keeps its last value, so a run started with short commands
				// stays in short-command mode.
				str_param.adresa = addrValidated_AL[0].ToString();

				performMeasureRF();
 				addrValidated_AL.RemoveAt(0);
				
			}
			else
			{
				FileUtilsLib.logMeasureApp("M all done:: to go:" + repeatToGo + ", array F:" + measureFailed_AL.Count );

                //repeat if some failed
                if (measureFailed_AL.Count > 0 && repeatToGo > 0 && controllContext.MeasureInProgress &&
                    ControllContext.InstanceCC.repeatMeasureDialog(repeatToGo, measureFailed_AL, totalNumToMeasure))
                {
                    // A repeat round needs failed addresses, rounds left, a run still in progress
                    // and the user's confirmation in repeatMeasureDialog.
                    repeatToGo--;
                    // Failed entries are UInt32 values, and ToString gives the decimal form that
                    // performMeasureRF expects.
                    addrValidated_AL = new ArrayList(measureFailed_AL);
                    measureFailed_AL.Clear();
                    // Repeat rounds always use DC_ReadActPass, even after a short-command run.
                    str_param.command = RedasMeter.eCommand.DC_ReadActPass;
                    str_param.adresa = addrValidated_AL[0].ToString();

                    AppContext.InstanceAC.DeviceNumberMeasuring = controllContext.getIdFromAddr(addrValidated_AL[0].ToString());

                    performMeasureRF();
                    addrValidated_AL.RemoveAt(0);
                }
                else
                {
                    addrValidated_AL.Clear();
				    measureFailed_AL.Clear();

                    mainPanel.enableButtons();
                    // Measures are saved only when the run ends here.
                    ControllContext.InstanceCC.saveMeasures();

                    AppContext.InstanceAC.PastMeasureDone = null;
                    AppContext.InstanceAC.DeviceNumberMeasuring = null;
                }
			}
		}

		/// <summary>
		/// Keeps the found addresses that are keys in AllDevicesAddr_HT and whose Measured value
		/// equals "nezmereno", and reports every other address. An exception while checking one
		/// entry is reported as a rejected address, and the loop goes on.
		/// </summary>
		void validateDevicesFound()
		{
            Hashtable ht = controllContext.AllDevicesAddr_HT;
			
			String tempKey;
			// The loop runs to devicesFound, so devicesFound has to match the ResultData count
			// before the call.
			for ( int i = 0; i < devicesFound; i++ )
			{
				tempKey = (string)str_result.ResultData[i];
				try {
					if (ht.Contains(tempKey))
					{
							if ( ((DeviceMO)ht[tempKey]).Measured.Equals("nezmereno" ) )
							{
								addrValidated_AL.Add(tempKey);
							}
							else
							{
								mainPanel.infoWindowAdd( LangTags.DeviceWasAlreadyRead + ", " + LangTags.Address + ": " + tempKey);
							}
					}
					else
					{
						mainPanel.infoWindowAdd(LangTags.ValidationRejected + tempKey);
					}
				}
				catch {
				mainPanel.infoWindowAdd( LangTags.AddressValidationRejected +tempKey );
				}
			}

			mainPanel.infoWindowAdd(LangTags.DeviceCountToBeRead + ": " + addrValidated_AL.Count);
			foreach ( string a in addrValidated_AL )
			{
				mainPanel.infoWindowAdd(a);
			}

			// devicesFound now counts only the addresses queued for reading.
			devicesFound = addrValidated_AL.Count;
		}
		
		/// <summary>
		/// Parses the raw lines of one read into a key-value map and hands it to ControllContext
		/// with the device address and optional original ID. It returns the device date and time,
		/// or MinValue when that cannot be done.
		/// </summary>
		DateTime saveMeasureFinished(ArrayList result_AL, string paramComm)
		{
			Dictionary<String, String> outData_HT = new Dictionary<String, String>();
			String[] singleLineArr;

			// startMeasure turns on after the START_MEASURE line, so that line itself is never
			// parsed.
			bool startMeasure = false;
			// endMeasure turns off at the first line starting with END_MEASURE, and it is checked
			// before parsing, so that line and all later lines are skipped.
			bool endMeasure = true;
			// Only the first line starting with "/" after the start that yields a non-empty
			// address sets the device address.
			bool addrFound = true;
			String deviceAddress = null;

            FileUtils.storeCrudeData(result_AL);

			foreach (String sLine in result_AL)
			{
                if (sLine.StartsWith(END_MEASURE))
                {
                    endMeasure = false;
                }
				if (startMeasure)
				{
					if (endMeasure)
					{
						if (addrFound && sLine.StartsWith("/"))
						{
							// The address is the text between '/' and the first '<'.
							String addr = sLine.Split(new char[] { '/', '<' })[1];
							deviceAddress = addr;
							if (!string.IsNullOrEmpty(addr))
							{
								addrFound = false;
							}
						}

						singleLineArr = sLine.Split(separatorInLine);
						if (singleLineArr.Length > 1 && singleLineArr[0].Length > 0)
						{
                            // A key that starts with START_ERR_CODE is stored without it.
                            if (singleLineArr[0].StartsWith(START_ERR_CODE))
                                singleLineArr[0] = singleLineArr[0].Replace(START_ERR_CODE, "");
							// Dictionary.Add throws on a repeated key, so a second "C.51" is
							// stored under "C.59".
							if ( outData_HT.ContainsKey(singleLineArr[0]) && singleLineArr[0].Trim().Equals("C.51" ) )
							{
								singleLineArr[0] = "C.59";
							}							
							outData_HT.Add(singleLineArr[0], singleLineArr[1]);
						}
					}
				}
				if (sLine.StartsWith(START_MEASURE))
				{
					startMeasure = true;
				}
			}

			// With no address line, nothing is stored, and the user is told the data comes from an
			// unknown device.
			if ( ! String.IsNullOrEmpty(deviceAddress) )
			{
				if ( String.IsNullOrEmpty(addrOriginalID[0]) && String.IsNullOrEmpty(addrOriginalID[1]) )
				{
					controllContext.setPerformedMeasure(outData_HT, deviceAddress, null, paramComm) ;
				}
				else
				{
					// The original ID is attached only if its address, in hex, matches the device
					// that answered. The pair is cleared either way, so it applies to one reading
					// at most.
					if ( getHexaVal(addrOriginalID[0]).Equals( paramComm ) )
					{
						controllContext.setPerformedMeasure(outData_HT, deviceAddress, addrOriginalID[1], paramComm );
					}
					else
					{
						controllContext.setPerformedMeasure(outData_HT, deviceAddress, null, paramComm );
					}
					addrOriginalID[0] = null;
					addrOriginalID[1] = null;
				}

                if (outData_HT.ContainsKey(KEY_DATE) && outData_HT.ContainsKey(KEY_TIME))
                {
                    return Utils.Instance.processDateTime(outData_HT[KEY_DATE], outData_HT[KEY_TIME]);
                }
                // Without both keys, the user is told the date and time can't be checked, and
                // MinValue is returned so no time set follows.
                MessageBox.Show(LangTags.NoDateTimeInReadingAndNotPossibleToCheckDateTime);
			}
			else
			{
                mainPanel.infoWindowAdd(LangTags.ReadDataIsFromUknownDevice);
                MessageBox.Show(LangTags.ReadDataIsFromUknownDevice);
			}

            return DateTime.MinValue;
		}


		/// <summary>
		/// Convert meter int addres to hexadecimals
		/// </summary>
		/// <param name="intStr"></param>
		/// <returns></returns>
		String getHexaVal(string intStr)
		{
			try
			{
				// Valid input runs from 0 to 4294967295. Negative, non-numeric or larger input
				// throws, is logged and shown, and is rethrown as a new exception.
				UInt32 numValue = UInt32.Parse(intStr);
				// 255 gives "FF", which is padded to "000000FF"; hex output never exceeds 8
				// digits, so the Substring only removes padding.
				string finalStr = numValue.ToString("X");
	
				finalStr = "00000000" + finalStr;
				finalStr = finalStr.Substring(finalStr.Length - 8);
				return finalStr;
			}
			catch (Exception ex)
			{
                mainPanel.infoWindowSet("chybny format adresy: " + intStr);
				FileUtilsLib.logMeasureApp(ex.Message + " st:" + ex.StackTrace);
				throw new Exception("špatný formát adresy, kontaktujte dodavatele");
			}
		}

        /// <summary>
        /// This might not be default command, but it replies in ~2s,
        /// whereas HelloRF doesn't reply for a long time
        /// </summary>
        void setCommAdaptTmout()
        {
            // Both callers check that setTmout is false before calling, so on those paths only the
            // CommAdapterTime request below runs.
            if (setTmout)
            {
                ZobrazResult(null, null);
            }
            // The reply arrives at Result_TMOUT. A false return from StartRF becomes an exception,
            // which ZobrazResult catches and logs before continuing the queue.
            if (!RedasTMOUT.StartRF(AppContext.InstanceAC.CommPort, RedasMeter.eCommand.CommAdapterTime,
                                AppContext.InstanceAC.TimeoutCommAdapter, false))
            {
                throw new Exception("Redas");
            }
            
        }

        /// <summary>
        /// The data argument is ignored: ZobrazResult handles the stored str_result again with
        /// setTmout true, so the earlier failure now counts.
        /// </summary>
        public void Result_TMOUT(RedasMeter.STR_RESULT data )
		{
			try
			{
                setTmout = true;
			 	mainPanel.Invoke( new EventHandler( this.ZobrazResult ) );
			}
			catch (Exception ex)
			{
					// If Invoke of ZobrazResult throws, the queue still moves on through
					// ResultErr.
					mainPanel.Invoke( new EventHandler( this.ResultErr ) );
			}
		}
	}
}
