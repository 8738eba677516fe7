// Stand-in for the RF adapter and meter communication library (a device that does not exist
// here). It simulates meters from files in the folder named by the environment variable
// RF_METERS_DIR: one file per meter named by its 8-hex-digit RF address (e.g. 0000ABCD) holding
// the meter's answer lines, and a file "ports" naming the serial port(s) the adapter answers on.
// Every Start call returns true and answers once, later, from a worker thread.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;

namespace Redas.All.ClassLibrary.Comunication
{
    public class RedasMeter
    {
        public enum eCommand
        {
            DETECT, ADAPTER_TIMEOUT_WRITE, TIME_SET, RESET, DEVICE_ADRESS_CHANGE, SetSilence, GetValues, SetTimeOut,
            CMD_GET_TIME, CMD_DISCONNECT, CommAdapterTime, DC_ReadAct, DC_ReadActPass, DC_ReadActShortCmd,
            DC_SetShortCmd, DC_SetTime, DC_ClearMax, DC_ClearTamper, FindAllMeters, FindMeter, HelloRF, rfinfo, rfparams,
            settim = DC_SetTime, clrmx = DC_ClearMax, clrtam = DC_ClearTamper, read = DC_ReadAct,
            fastread = DC_ReadActShortCmd, close = CMD_DISCONNECT, timeout = CommAdapterTime
        }

        public struct STR_DEVICE
        {
            public bool no_open;
            public bool no_close;
        }

        public struct STR_PARAM
        {
            public eCommand command;
            public string param1;
            public string heslo;
            public string adresa;
            public bool sopen;
            public STR_DEVICE str_device;
        }

        public struct STR_RESULT
        {
            public eCommand command;
            public bool result;
            public string param_komunikace;
            public ArrayList ResultData;
            public int intLastResultError;
        }

        public delegate void ResultDelegat(STR_RESULT data);
        public delegate void StringDelegat(string data);
        public event ResultDelegat ResultEvent;
        public event StringDelegat MessageEvent;
        public Thread thread;

        public const string ENV_DIR = "RF_METERS_DIR";
        static readonly eCommand[] ADAPTER_COMMANDS = { eCommand.DETECT, eCommand.ADAPTER_TIMEOUT_WRITE,
            eCommand.CommAdapterTime, eCommand.SetSilence, eCommand.GetValues, eCommand.SetTimeOut };
        static readonly eCommand[] READ_COMMANDS = { eCommand.DC_ReadAct, eCommand.DC_ReadActPass, eCommand.DC_ReadActShortCmd };

        public bool StartRF(string port, STR_PARAM param)
        {
            return StartRF(port, param.command, param.adresa, false);
        }

        public bool StartRF(string port, eCommand command, string param, bool unused)
        {
            return answer(() => execute(port, command, param));
        }

        public bool StartRF(string port, ArrayList commands, STR_PARAM init)
        {
            eCommand last = commands.Count > 0 ? ((STR_PARAM)commands[commands.Count - 1]).command : init.command;
            return answer(() => execute(port, last, init.adresa));
        }

        public bool StartOpto(string port, int speed)
        {
            return answer(() => new STR_RESULT { command = eCommand.DC_ReadAct, result = false, ResultData = new ArrayList() });
        }

        bool answer(Func<STR_RESULT> work)
        {
            thread = new Thread(() =>
            {
                Thread.Sleep(50);
                STR_RESULT r = work();
                if (r.result && Array.IndexOf(READ_COMMANDS, r.command) > -1)
                    foreach (string line in r.ResultData)
                        MessageEvent?.Invoke(line);
                ResultEvent?.Invoke(r);
            });
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        STR_RESULT execute(string port, eCommand command, string param)
        {
            STR_RESULT r = new STR_RESULT { command = command, ResultData = new ArrayList() };
            string dir = Environment.GetEnvironmentVariable(ENV_DIR) ?? "";
            if (Array.IndexOf(ADAPTER_COMMANDS, command) > -1)
            {
                string ports = Path.Combine(dir, "ports");
                r.result = File.Exists(ports) && File.ReadAllLines(ports).Any(l => string.Equals(l.Trim(), port, StringComparison.OrdinalIgnoreCase));
                return r;
            }
            if (command == eCommand.FindAllMeters)
            {
                foreach (string f in Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0])
                    if (uint.TryParse(Path.GetFileName(f), System.Globalization.NumberStyles.HexNumber, null, out uint a))
                        r.ResultData.Add(a.ToString());
                r.result = true;
                return r;
            }
            if (command == eCommand.DC_SetShortCmd)
            {
                r.result = true;
                return r;
            }
            r.param_komunikace = param;
            string meter = Path.Combine(dir, param ?? "");
            r.result = !string.IsNullOrEmpty(param) && File.Exists(meter);
            if (!r.result)
                r.intLastResultError = 1;
            else if (Array.IndexOf(READ_COMMANDS, command) > -1)
            {
                r.ResultData.Add("/?!<CR><LF>");
                r.ResultData.AddRange(File.ReadAllLines(meter).Where(l => l.Length > 0).ToArray());
                r.ResultData.Add("!<CR><LF><ETX><BCC>");
            }
            return r;
        }
    }
}
