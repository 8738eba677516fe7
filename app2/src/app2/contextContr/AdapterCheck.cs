/*
 * Drives a RedasMeter over a serial port for three jobs: checking that the adapter answers on the
 * configured port before a measurement or service run, scanning every port to find it, and sending
 * one service command to each device address in a list. Every request goes through Redas.StartRF,
 * and its outcome comes back later through Result, which moves onto the UI thread of the stored
 * panel and dispatches in ZobrazResult by the command that finished. The fields detect, tempAL,
 * comPortsAL and contMeasureDelegate carry state from the request to that callback, so each entry
 * method sets them before it starts communication. A successful check is followed by an
 * ADAPTER_TIMEOUT_WRITE, and that result hands tempAL to the chosen continuation.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using app2.utils;
using System.IO.Ports;
using Redas.All.ClassLibrary.Comunication;
using app2.dataManipulation;
using storageUtils.Properties;


namespace app2.contextContr
{
    class AdapterCheck
    {
        // promenne mereni
        
        Panel panel;
        /// <summary>
        /// Address list shared with the caller; the service flow consumes it from the front, and it
        /// is what the continuation delegate receives.
        /// </summary>
        ArrayList tempAL;

        string comPort;
        /// <summary>
        /// Tells the DETECT branch of ZobrazResult whether a result belongs to a port scan (true)
        /// or to a check of the configured port (false).
        /// </summary>
        bool detect;
        bool processingFlag;

        /// <summary>
        /// Candidate port names during a scan; tried from the last entry backwards, and each
        /// failing entry is removed.
        /// </summary>
        ArrayList comPortsAL;

        RedasMeter Redas;
        /// <summary>
        /// Holds the latest result between Result on the reporting thread and ZobrazResult on the
        /// UI thread.
        /// </summary>
        RedasMeter.STR_RESULT str_result;
        /// <summary>
        /// Fixed to DETECT in the constructor and used for every startCommunication call, scan or
        /// check.
        /// </summary>
        RedasMeter.STR_PARAM str_param;
        RedasMeter.STR_PARAM str_paramService;

        public delegate void MeasureProcessing(string s);

        AppContext.ContMeasureDelegate contMeasureDelegateService;
        AppContext.ContMeasureDelegate contMeasureDelegateMeasure;
        /// <summary>
        /// Continuation run with tempAL once a check passes or the user chooses to continue: either
        /// the measurement start or performServiceCmd.
        /// </summary>
        AppContext.ContMeasureDelegate contMeasureDelegate;

        static AdapterCheck instance;

        System.Text.StringBuilder measureProgressSB;

        MeasureProcessing measureProcessingDel;

        public static AdapterCheck InstanceAC
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdapterCheck();
                }

                return instance;
            }
        }

        /// <summary>
        /// Runs once through InstanceAC, so Result is subscribed only once;
        /// ControllContext.InstanceCC must already be usable because two delegates bind to its
        /// methods here.
        /// </summary>
        private AdapterCheck() {
            Redas = new RedasMeter();
            Redas.ResultEvent += new RedasMeter.ResultDelegat(Result);

            str_param = new RedasMeter.STR_PARAM();

            str_param.command = RedasMeter.eCommand.DETECT;

            str_paramService = new RedasMeter.STR_PARAM();
            str_paramService.heslo = "DEVICE_PASSWORD_PLACEHOLDER";

            contMeasureDelegateService = new AppContext.ContMeasureDelegate(performServiceCmd);
            contMeasureDelegateMeasure = new AppContext.ContMeasureDelegate(ControllContext.InstanceCC.startMeasure);

            measureProcessingDel = new MeasureProcessing(ControllContext.InstanceCC.displayMeasureProcessing);

            detect = false;
        }

        public void initCheckAdapter(Panel p, ArrayList tempAL)
        {
            panel = p;
            this.tempAL = tempAL;
            comPort = AppContext.InstanceAC.CommPort;

            detect = false;

            // Checks the configured port; on success the chain goes on to the timeout write and
            // then to startMeasure.
            checkAdapter(contMeasureDelegateMeasure);

        }

        public void checkAdapter(AppContext.ContMeasureDelegate contMeasureDelegate) {
            this.contMeasureDelegate = contMeasureDelegate;

            detect =false;

            startCommunication(comPort);
        }


        public void detectAdapter(Panel p)
        {
            panel = p;
            detect = true;

            // Example: ports ["COM1","COM3"] try COM3 first; if it fails it is removed and COM1 is
            // tried; if that fails too, the not-found message is shown.
            comPortsAL = new ArrayList(SerialPort.GetPortNames());

            if (comPortsAL.Count > 0)
            {
               startCommunication((string) comPortsAL[comPortsAL.Count-1]);
            }
            else
            {
                // With no ports, nothing is started and no callback follows.
                MessageBox.Show(LangTags.NoPortsDetected);
            }
        }

        public void initTimoutCommAdaptSet(ArrayList tempAL)
        {
            this.tempAL = tempAL;
            contMeasureDelegate = contMeasureDelegateMeasure;            

            detect = false;

                // The reply lands in the ADAPTER_TIMEOUT_WRITE case, which calls the continuation
                // only while a measurement is in progress.
                setAdapterTimeout();
        }



        public void setAdapterTimeout() {
            // A refused start throws a plain Exception, so callers must catch it; inside
            // ZobrazResult it reaches the catch in Result.
            if (!Redas.StartRF(AppContext.InstanceAC.CommPort, RedasMeter.eCommand.ADAPTER_TIMEOUT_WRITE, AppContext.InstanceAC.TimeoutCommAdapter, false))
            {
                throw new Exception("Redas");
            }
        }


        //initial step of service command
        public void initServiceCmd(RedasMeter.eCommand redasCmd, Panel p, ArrayList addrAL)
        {
            panel = p;
            tempAL = addrAL;

            comPort = AppContext.InstanceAC.CommPort;

            str_paramService.command = redasCmd;

            // With the check on, the service run starts only after DETECT and the timeout write
            // succeed.
            if (AppContext.InstanceAC.CheckComPorts)
            {
                checkAdapter(contMeasureDelegateService);
            }
            else
            {
                // Without the port check the first address is sent at once.
                performServiceCmd(addrAL);
            }


        }
       

        // subsequent performing of service command on each address in list
        public void performServiceCmd(ArrayList al)
        {
            tempAL = al;
            // Requires a non-empty list whose first entry is a string key of AllDevicesAddr_HT;
            // removing it means the same list object shrinks by one per device as ZobrazResult
            // continues.
            str_paramService.adresa = (string)tempAL[0];
            tempAL.RemoveAt(0);

            AppContext.InstanceAC.DeviceNumberMeasuring = ((DeviceMO)ControllContext.InstanceCC.AllDevicesAddr_HT[str_paramService.adresa]).DeviceID;

            ControllContext.InstanceCC.markDeviceTempInit_addrDec(str_paramService.adresa);

            startCommunicationService();
        }




        private void evaluateParams()
        {
            evaluateParams(str_paramService.command);
        }

        /// <summary>
        /// Only TIME_SET fills param1, and it does so right before each send, so each device gets
        /// the time of its own request; the other commands leave the parameters unchanged.
        /// </summary>
        private void evaluateParams(RedasMeter.eCommand redasCmd)
        {
            switch (redasCmd)
            {
                case RedasMeter.eCommand.TIME_SET:
                    str_paramService.param1 = Utils.getCurrentTimeForTimeSetCmd();
                    break;
                case RedasMeter.eCommand.RESET:
                    break;
                case RedasMeter.eCommand.DEVICE_ADRESS_CHANGE:
                    break;
                default:
                    break;
            }
        }


        private void startCommunication(string comPort) {           
            if (!Redas.StartRF(comPort, str_param))
            {
                throw new Exception("Redas");
            }            
        }

        private void startCommunicationService() {

            // A progress message is shown before every device send.
            measureProcessingDel("probíhá komunikace");

            evaluateParams();

            // Overwrites adresa with its converted form; ZobrazResult assigns the next raw address
            // before calling again, so each address is converted once.
            str_paramService.adresa = Utils.getHexaVal_addr(str_paramService.adresa);

            if (!Redas.StartRF(comPort, str_paramService))
            {
                throw new Exception("Redas");
            }            
        }


        /// <summary>
        /// panel.Invoke runs ZobrazResult synchronously on the UI thread; any exception raised
        /// there, including a refused StartRF, is caught here and only re-enables the buttons.
        /// </summary>
        public void Result(RedasMeter.STR_RESULT data)
        {
            try
            {
                str_result = data;
                panel.Invoke(new System.EventHandler(ZobrazResult));
            }
            catch (Exception)
            {
                ControllContext.InstanceCC.enableButtons();

            }
        }
        public void ZobrazResult(object s, EventArgs e)
        {
            DialogResult dialResult;

            switch (str_result.command)
	        {
                case RedasMeter.eCommand.ADAPTER_TIMEOUT_WRITE:
                    if (ControllContext.InstanceCC.MeasureInProgress)
                    {
                        // Continuation runs only while a measurement is still in progress;
                        // otherwise the chain stops silently.
                        contMeasureDelegate(tempAL);
                    }
                    break;
                case RedasMeter.eCommand.DETECT:

                    if (detect)
                    {
                        if (str_result.result == true)
                        {
                            // On a successful scan the found port is the current last entry of
                            // comPortsAL, because failed ports have already been removed from the
                            // end.
                            AppContext.InstanceAC.CommPort = (string)comPortsAL[comPortsAL.Count - 1];
                            System.Windows.Forms.MessageBox.Show(LangTags.AdapterDetectedAndSetToPort + (string)comPortsAL[comPortsAL.Count - 1]);
                            
                            setAdapterTimeout();

                        }
                        else
                        {
                            // Drops the failed port from the end so the next-to-last name is
                            // tried.
                            comPortsAL.RemoveAt(comPortsAL.Count - 1);

                            if (comPortsAL.Count > 0)
                            {
                                startCommunication((string)comPortsAL[comPortsAL.Count - 1]);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(LangTags.AdapterNotFoundTryReconnectAndDetectOrSelectManually);
                            }
                        }

                    }
                    else
                    {

                        // Only a success while a measurement is in progress goes on to the timeout
                        // write; any other outcome shows the question dialog.
                        if (str_result.result == true&&ControllContext.InstanceCC.MeasureInProgress) {  
                            setAdapterTimeout();
                        }
                        else
                        {

                            dialResult = System.Windows.Forms.MessageBox.Show(LangTags.OnPort + "\"" + comPort + "\"" + LangTags.NotFoundAdapter + "."+LangTags.RecomendLaunchPortDetection+LangTags.IfKnowAdapterConnectedAutomaticDetectionMightTurnOff + "\r\n" + LangTags.WishToContinueReadingOnSelectedCOMPort, LangTags.PortDetection, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);


                            // Yes continues on the selected port without a confirmed adapter; No
                            // ends the run and restores the UI.
                            if (dialResult == DialogResult.Yes)
                            {
                                contMeasureDelegate(tempAL);
                            }
                            else if (dialResult == DialogResult.No)
                            {
                                ControllContext.InstanceCC.enableButtons();
                                ControllContext.InstanceCC.restoreState();
                            }
                        }
                    }


                    break;
                    //ostatni servisni prikazy
                case RedasMeter.eCommand.TIME_SET:
                case RedasMeter.eCommand.RESET:
                case RedasMeter.eCommand.DEVICE_ADRESS_CHANGE:
                    // Each device result is reported before deciding whether to go on.
                    ControllContext.InstanceCC.serviceSingleCmdResult(str_result.param_komunikace, str_result.command, str_result.result);
                    
                    // Continues while addresses remain and the measurement flag is set; clearing
                    // the flag stops the run after the current device. Example: with three
                    // addresses, performServiceCmd sends the first and this branch sends the other
                    // two.
                    if (tempAL.Count > 0&&ControllContext.InstanceCC.MeasureInProgress)
                    {
                        
                        str_paramService.adresa = (string)tempAL[0];
                        tempAL.RemoveAt(0);
                        
                        AppContext.InstanceAC.DeviceNumberMeasuring = ((DeviceMO)ControllContext.InstanceCC.AllDevicesAddr_HT[str_paramService.adresa]).DeviceID;

                        if (str_result.result == true)
                        {
                            // Records the outcome of the device just finished, labelled with
                            // AppContext's PastDeviceNumberMeasured, while the next device is
                            // being sent.
                            AppContext.InstanceAC.PastMeasureDone = new string[] { AppContext.InstanceAC.PastDeviceNumberMeasured + ": ", LangTags.CommandWasSuccessfulyDone };
                        }
                        else
                        {
                            AppContext.InstanceAC.PastMeasureDone = new string[] { AppContext.InstanceAC.PastDeviceNumberMeasured + ": ", LangTags.CommunicationWasNotSuccessful };
                        }
                        
                        startCommunicationService();
                    }
                    else
                    {
                        // End of a service run: progress state is cleared, results are saved and
                        // the UI is restored.
                        AppContext.InstanceAC.PastMeasureDone = null;
                        AppContext.InstanceAC.DeviceNumberMeasuring = null;
                        AppContext.InstanceAC.DeviceNumberMeasuring = null;

                        ControllContext.InstanceCC.saveMeasures();
                        ControllContext.InstanceCC.enableButtons();
                        ControllContext.InstanceCC.restoreState();
                    }
                    break;
                default:
                    // Any other finished command ends the run the same way.
                    AppContext.InstanceAC.PastMeasureDone = null;
                    AppContext.InstanceAC.DeviceNumberMeasuring = null;
                    AppContext.InstanceAC.DeviceNumberMeasuring = null;

                    ControllContext.InstanceCC.saveMeasures();
                    ControllContext.InstanceCC.enableButtons();
                    ControllContext.InstanceCC.restoreState();

                    break;
	        }

        }
    }
}
