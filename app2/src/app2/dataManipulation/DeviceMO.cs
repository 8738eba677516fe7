/*
 * Holds one meter's readings and status, with several stores that call sites must keep in step. A
 * device is built from an id and RF address, from a stored XML measure element, or from a binary
 * record. It is written back with store or serializeBinaryCustom. The status is kept twice, a real
 * value and a display value that pins a manual-manipulation result. Failed commands, error codes
 * and user-manipulation entries each have a current dictionary and a past dictionary. The current
 * ones track what is outstanding now, while the past ones keep everything ever recorded until
 * clearData. Aggregator inputs turn raw impulse readings into extra measure values.
 */
using System;
using System.Collections.Generic;
using app2.utils;
using System.Xml;
using Redas.All.ClassLibrary.Comunication;
using app2.contextContr;

namespace app2.dataManipulation
{

    //Popisuje data jednoho mericiho pristroje
    class DeviceMO
    {
        //cislo spotrebice
        private string deviceID;
        //novy nebo nahradni cislo spotrebice
        private string newDeviceID = "";
        //nazev ulice
        private string streetName = "";
        private string streetNum = "";
        //cislo bytu
        private string flatNum = "";

        /// <summary>
        /// Measured and MeasureType are plain strings passed through; the constructor sets
        /// MeasureType from its type argument.
        /// </summary>
        private string measured = "";
        private string measureType = "";
        //puvodni adresa pro radiove cteni
        private string addressRF = "";
        //novy/nahradni adresa pro radiove cteni
        private string newAddrRF = "";


        //poznamka typu precteni
        private string noteP="";
        private string readPlace="";
        //file name in which are MO saved
        private string fileName="";
        //date and time of last reading
        private System.DateTime dateTime;
        private string reserve1;
        private string reserve2;
        //typ spotrebice
        private string deviceType = "";
        //status precteni
        private MeasureStatus measureStatus = MeasureStatus.NotMeasured;

        //zda budu zobrazovat manipulace
        private bool manipulationCheckOn = true;

        /// <summary>
        /// Used only by createFromSerialized, which fills every field through
        /// deserializeBinaryCustom.
        /// </summary>
        private DeviceMO()
        {
        }
        /// <summary>
        /// The field order here must match deserializeBinaryCustom exactly, since the reader has no
        /// tags. BinaryWriter throws on null strings, so every written string field and
        /// measureValues must be non-null. noteP, readPlace, notCompletedNumber, the
        /// time-difference values and all error dictionaries are not part of the record.
        /// </summary>
        public void serializeBinaryCustom(System.IO.BinaryWriter bw)
        {
            bw.Write(deviceID);
            bw.Write(newDeviceID);

            bw.Write(streetName);
            bw.Write(streetNum);
            bw.Write(flatNum);

            bw.Write(measured);
            bw.Write(measureType);

            bw.Write(addressRF);
            bw.Write(newAddrRF);

            bw.Write(fileName);

            bw.Write(dateTime.Ticks);
            bw.Write(attemptsNumber);
            bw.Write(deviceType);
            // The status goes out as its integer value, so reordering the MeasureStatus enum
            // changes what old records read back as.
            bw.Write((int)measureStatus);

            // Values are written as a count followed by that many code/value pairs.
            bw.Write(measureValues.Count);
            foreach(string code in measureValues.Keys){
                bw.Write(code);
                bw.Write(measureValues[code]);
            }
        }
        public void deserializeBinaryCustom(System.IO.BinaryReader br)
        {
            deviceID = br.ReadString();
            newDeviceID = br.ReadString();

            streetName = br.ReadString();
            streetNum = br.ReadString();
            flatNum = br.ReadString();

            measured = br.ReadString();
            measureType = br.ReadString();

            addressRF = br.ReadString();
            newAddrRF = br.ReadString();

            fileName = br.ReadString();

            dateTime =new DateTime(br.ReadInt64());
            attemptsNumber = br.ReadUInt32();
            deviceType = br.ReadString();
            measureStatus =(MeasureStatus)br.ReadInt32();
            // The display status is reset to the real one, so a pinned manipulation status does
            // not survive a binary round trip.
            measureStatus_shadow = measureStatus;
            // A fresh dictionary replaces any earlier values; a repeated code in the record makes
            // Add throw.
            measureValues = new Dictionary<string, string>();

            int count = br.ReadInt32();
            for(int i=0; i<count; i++){
                measureValues.Add(br.ReadString(), br.ReadString());
            }

        }

        public static DeviceMO createFromSerialized(System.IO.BinaryReader br)
        {
            DeviceMO devMO = new DeviceMO();
            devMO.deserializeBinaryCustom(br);
            return devMO;
        }
        ////////////
        //Properties
        public string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }
        public string NewDeviceID
        {
            get { return newDeviceID;}
        }
        public string StreetName
        {
            get { return streetName; }
            set { streetName = value; }
        }
        public string StreetNum
        {
            get { return streetNum; }
            set { streetNum = value; }
        }
        public string FlatNum
        {
            get { return flatNum; }
            set { flatNum = value; }
        }

        public string Measured
        {
            get { return measured; }
            set { measured = value; }
        }
        public string MeasureType
        {
            get { return measureType; }
            set { measureType = value; }
        }

        public string AddressRF
        {
            get { return addressRF; }
            set { addressRF = value; }
        }

        public string NewAddrRF
        {
            get { return newAddrRF; }
        }
        public System.DateTime DateTimeO
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        public string NoteP
        {
            get { return noteP; }
            set { noteP = value; }
        }
        public string ReadPlace
        {
            get { return readPlace; }
            set { readPlace = value; }
        }

        /// <summary>
        /// The display status. ErrUserManipValueOK set through the property goes only here and
        /// sticks until resetDisplyUserManipulation or clearData.
        /// </summary>
        MeasureStatus measureStatus_shadow = MeasureStatus.NotMeasured;
        public MeasureStatus MeasureStatus
        {
            // With manipulation checking on, callers see the display status, which may be the
            // pinned ErrUserManipValueOK. With checking off, they see the real status.
            get
            {
                if (manipulationCheckOn == false)
                {
                    return measureStatus;
                }
                else
                {
                    return measureStatus_shadow;
                }
            }
            // Example: setting ErrUserManipValueOK and then Measured leaves measureStatus as
            // Measured while measureStatus_shadow stays ErrUserManipValueOK. Without the pin, both
            // become Measured.
            set
            {
                if (value == MeasureStatus.ErrUserManipValueOK)
                {
                    measureStatus_shadow = value;
                }
                else
                {
                    if (measureStatus_shadow != MeasureStatus.ErrUserManipValueOK)
                    {
                        measureStatus_shadow = value;
                    }
                    measureStatus = value;
                }
            }
        }

        /// <summary>
        /// Returns the status that the MeasureStatus getter does not return for the current
        /// ManipulationCheckOn setting.
        /// </summary>
        public MeasureStatus getUnCleanMeasureStatus()
        {
            if (manipulationCheckOn == false)
            {
                return measureStatus_shadow;
            }
            else
            {
                return measureStatus;
            }
        }
        /// <summary>
        /// Drops a pinned ErrUserManipValueOK by copying the real status over the display status.
        /// </summary>
        public void resetDisplyUserManipulation()
        {
            measureStatus_shadow = measureStatus;
        }

        public bool ManipulationCheckOn
        {
            get { return manipulationCheckOn; }
            set { manipulationCheckOn = value; }
        }

        bool timeGreatDifference=false;
        int timeGreatDifferenceVal=0;
        public bool TimeGreatDifference
        {
            get { return timeGreatDifference; }
            set { timeGreatDifference = value; }
        }
        public int TimeGreatDifferenceVal
        {
            get { return timeGreatDifferenceVal; }
            set { timeGreatDifferenceVal = value; }
        }

        //Hodnoty vycteby
        private Dictionary<String, String> measureValues;
        public Dictionary<String, String> MeasureValues
        {
            get { return measureValues; }
            set { measureValues = value; }
        }
        uint attemptsNumber;
        public uint AttemptsNumber
        {
            get { return attemptsNumber; }
            set { attemptsNumber = value; }
        }

        //jak casto byl vystup nepln a prikaza nezavrsila
        uint notCompletedNumber;
        public uint NotCompletedNumber
        {
            get { return notCompletedNumber; }
            set { notCompletedNumber = value; }
        }

        public string FileName{
             get { return fileName; }
             set { fileName = value; }
        }

        public void AttemptsNumberInc()
        {
            attemptsNumber++;
        }

        public void notCompletedNumberInc()
        {
            notCompletedNumber++;
        }

        public string DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        /// <summary>
        /// Commands that are failing now; created on the first add or remove.
        /// </summary>
        Dictionary<RedasMeter.eCommand, object> failCmdD;
        /// <summary>
        /// Looks only at the current set, not at failCmdD_past.
        /// </summary>
        public bool didFailCmd(RedasMeter.eCommand redasCmd)
        {
            if (failCmdD != null && failCmdD.ContainsKey(redasCmd))
            {
                return true;
            }
            return false;
        }

        /// <returns>true, pro volani addErrUserManipD</returns>
        public bool addToFailCmdD(RedasMeter.eCommand redasCmd, object o)
        {
            //chyba nesouvisejici s precteni nebo cmd ok a chceme add to set -> automaticky
            if (redasCmd == RedasMeter.eCommand.CMD_GET_TIME)
            {
                // CMD_GET_TIME is never recorded as a failure, in either dictionary.
                return false;
            }

            if (failCmdD == null)
            {
                failCmdD = new Dictionary<RedasMeter.eCommand, object>();
            }
            if (failCmdD_past == null)
            {
                failCmdD_past = new Dictionary<RedasMeter.eCommand, object>();
            }
            //nejdrive zapisu do past!!
            if (failCmdD_past.ContainsKey(redasCmd) == false)
            {
                failCmdD_past.Add(redasCmd, o);
            }

            // A repeat failure only replaces the stored object and returns false, so the caller
            // reacts once per command. The caller's action is calling addErrUserManip.
            if (failCmdD.ContainsKey(redasCmd))
            {
                failCmdD[redasCmd] = o;
                return false;
            }

            failCmdD.Add(redasCmd, o);
            return true;
        }
        public void clearFailCmdD()
        {
            if (failCmdD != null)
            {
                failCmdD.Clear();
            }
        }
        public void clearDictionary(System.Collections.IDictionary dict)
        {
            if (dict != null)
            {
                dict.Clear();
            }
        }

        /// <returns>true, pro volani remErrUserManipD</returns>
        public bool remFromFailCmdD(RedasMeter.eCommand redasCmd)
        {
            // A successful CMD_DISCONNECT also clears the time-difference flag.
            if(redasCmd == RedasMeter.eCommand.CMD_DISCONNECT)
            {
                timeGreatDifference = false;
            }
            if (failCmdD == null)
            {
                failCmdD = new Dictionary<RedasMeter.eCommand, object>();
            }

            // Returns true only when the command had been failing, and leaves failCmdD_past
            // unchanged.
            if (failCmdD.ContainsKey(redasCmd))
            {
                failCmdD.Remove(redasCmd);
                return true;
            }
            return false;
        }

        public Dictionary<RedasMeter.eCommand, object> FailCmdD
        {
            get { return failCmdD; }
        }

        #region errCodes
        Dictionary<String, String> errCodesD;
        public void addErrCodes(String errCodeStr)
        {
            addErrCodes(errCodeStr, null);
        }
        /// <summary>
        /// The past dictionary is created together with the current one, so both exist after any
        /// first call. desc may be null.
        /// </summary>
        public void addErrCodes(String errCodeStr, String desc)
        {
            if (errCodesD == null)
            {
                errCodesD = new Dictionary<string, string>();
                if (errCodesD_past == null)
                {
                    errCodesD_past = new Dictionary<string, string>();
                }
            }



            // In both dictionaries a repeated code takes the latest description, unlike
            // failCmdD_past, which keeps the first.
            if (errCodesD.ContainsKey(errCodeStr))
            {
                errCodesD[errCodeStr] = desc;
            }
            else
            {
            	errCodesD.Add(errCodeStr, desc);
            }

            if (errCodesD_past.ContainsKey(errCodeStr))
            {
                errCodesD_past[errCodeStr] = desc;
            }
            else
            {
            	errCodesD_past.Add(errCodeStr, desc);
            }
            
        }

        public Dictionary<String, String> ErrCodesD
        {
            get { return errCodesD; }
        }
        #endregion


        #region errUserManip
        Dictionary<String, String> errUserManipD;
        /// <summary>
        /// Same pairing as addErrCodes: the entry goes into both the current and the past
        /// dictionary, and the latest description wins in both.
        /// </summary>
        public void addErrUserManip(String val, String desc)
        {
            if (errUserManipD == null)
            {
                errUserManipD = new Dictionary<string, string>();
                if (errUserManipD_past == null)
                {
                    errUserManipD_past = new Dictionary<string, string>();
                }
            }
            if (errUserManipD.ContainsKey(val))
            {
                errUserManipD[val] = desc;
            }
            else
            {
                errUserManipD.Add(val, desc);
            }

            if (errUserManipD_past.ContainsKey(val))
            {
                errUserManipD_past[val] = desc;
            }
            else
            {
                errUserManipD_past.Add(val, desc);
            }
        }

        /// <summary>
        /// Removes only from the current dictionary; errUserManipD_past keeps the entry until
        /// clearData.
        /// </summary>
        public void remErrUserManip(String val)
        {
            if (errUserManipD != null)
            {
                if (errUserManipD.ContainsKey(val))
                {
                    errUserManipD.Remove(val);
                }
            }
        }
        public Dictionary<String, String> ErrUserManipD
        {
            get { return errUserManipD; }
        }
        #endregion

        #region past dictionaries

        /// <summary>
        /// These past-only adders keep the first value for a key and ignore later ones.
        /// </summary>
        public void addFailCmdD_past(RedasMeter.eCommand val, object o)
        {
            if (failCmdD_past == null)
            {
                failCmdD_past = new Dictionary<RedasMeter.eCommand, object>();
            }
            if (failCmdD_past.ContainsKey(val) == false)
            {
                failCmdD_past.Add(val, o);
            }
            
        }

        public void addErrCodesD_past(String val, String str)
        {
            if (errCodesD_past == null)
            {
                errCodesD_past = new Dictionary<string, string>();
            }
            if (errCodesD_past.ContainsKey(val) == false)
            {
                errCodesD_past.Add(val, str);
            }

        }
        public void addErrUserManipD_past(String val, String str)
        {
            if (errUserManipD_past == null)
            {
                errUserManipD_past = new Dictionary<string, string>();
            }            
            if (errUserManipD_past.ContainsKey(val) == false)
            {
                errUserManipD_past.Add(val, str);
            }

        }

        public Dictionary<RedasMeter.eCommand, object> FailCmdD_past
        {
            get { return failCmdD_past; }
        }

        public Dictionary<String, String> ErrCodesD_past
        {
            get { return errCodesD_past; }
        }

        public Dictionary<String, String> ErrUserManipD_past
        {
            get { return errUserManipD_past; }
        }

        #endregion

        /// <summary>
        /// Restores id, type, replacement values and readings from XML. The status stays at its
        /// NotMeasured default and the attempt count starts at zero.
        /// </summary>
        public DeviceMO(String xmlStr)
        {
            restore(xmlStr);
            attemptsNumber = 0;
        }

        Dictionary<RedasMeter.eCommand, object> failCmdD_past;
        Dictionary<String, String> errCodesD_past;
        Dictionary<String, String> errUserManipD_past;

        /// <summary>
        /// Checks that addressRF parses as a hex unsigned 64-bit number. A format or overflow error
        /// marks the device Error_RfAddr instead of failing construction. Leading zeros are then
        /// stripped for storage. Example: "00A1F" is valid and stored as "A1F", while "0G1" sets
        /// Error_RfAddr and is stored as "G1".
        /// </summary>
        public DeviceMO(String id, String addressRF, String type)
        {
            deviceID = id;
            measureValues = new Dictionary<String, String>();
            try
            {
                System.Convert.ToUInt64(addressRF, 16);
                // Set through the property while the display status is still NotMeasured, so both
                // copies take the value.
                MeasureStatus = MeasureStatus.NotMeasured;
            }
            catch (Exception)
            {
                MeasureStatus = MeasureStatus.Error_RfAddr;
            }
            this.addressRF = addressRF.TrimStart('0');
            this.MeasureType = type;
            measureStatus_shadow = measureStatus;
            attemptsNumber = 0;
        }

        public DeviceMO(String id, String addressRF, String type, String typeP, String readPlace) : this(id, addressRF, type)
        {
            this.noteP = typeP;
            this.readPlace = readPlace;
        }

        public void setNewAddress(String newAddr)
        {
            this.newAddrRF = newAddr;
        }
        public void setNewID(String newID)
        {
            this.newDeviceID = newID;
        }

        //Ulozi data prectenych hodnot
        public XmlDocument store()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(this.store(doc));

            return doc;
        }

        /// <summary>
        /// Resets status, both counters, the failed-command and user-manipulation dictionaries with
        /// their past copies, and the file name. Measure values, addresses and error codes are
        /// kept.
        /// </summary>
        public void clearData()
        {
            measureStatus = MeasureStatus.NotMeasured;
            measureStatus_shadow = measureStatus;


            attemptsNumber = 0;
            notCompletedNumber = 0;
            clearDictionary(failCmdD);
            clearDictionary(failCmdD_past);

            clearDictionary(ErrUserManipD);
            clearDictionary(ErrUserManipD_past);

            FileName = "";
        }

        /// <summary>
        /// Writes id, replacement address and id, and device type, plus a values child with the
        /// reading time and one single_val per code. RF address, status and time-difference fields
        /// are not written.
        /// </summary>
        public XmlElement store(XmlDocument doc)
        {
            XmlElement meas = doc.CreateElement("measure");

            XmlAttribute id;
            id = doc.CreateAttribute("id");
            id.Value = deviceID;
            meas.Attributes.Append(id);

            id = doc.CreateAttribute("newAddrRF");
            id.Value = newAddrRF;
            meas.Attributes.Append(id);

            id = doc.CreateAttribute("newDeviceID");
            id.Value = newDeviceID;
            meas.Attributes.Append(id);

            id = doc.CreateAttribute("deviceType");
            // An empty or null type is written as AppContext.DEVICE_TYPE_UNKNOWN, so restore reads
            // that constant back rather than an empty string.
            id.Value = (deviceType == null || deviceType == "") ? AppContext.DEVICE_TYPE_UNKNOWN : deviceType;
            meas.Attributes.Append(id);

            XmlElement values = doc.CreateElement("values");
            meas.AppendChild(values);

            id = doc.CreateAttribute("date_time");
            // The time is written with DateTime.ToString in the current culture, and restore reads
            // it back through Utils.getTimeDateFromStr.
            id.Value = dateTime.ToString();
            values.Attributes.Append(id);

            XmlElement value;
            foreach (string code in measureValues.Keys)
            {
                value = doc.CreateElement("single_val");

                id = doc.CreateAttribute("code");
                id.Value = code;
                value.Attributes.Append(id);

                id = doc.CreateAttribute("val");
                id.Value = measureValues[code];
                value.Attributes.Append(id);

                values.AppendChild(value);
            }

            return meas;
        }

        /// <summary>
        /// Obnovi hodnoty daneho pristroje.
        /// </summary>
        public void restore(String docStr)
        {
            // Existing values are kept, and restored codes are only added alongside them.
            if (this.measureValues == null)
            {
                this.measureValues = new Dictionary<string, string>();
            }

            XmlDocument doc = new XmlDocument();
            // A null or empty string leaves the document empty, so no measure element is found and
            // only measureValues is ensured.
            if (String.IsNullOrEmpty(docStr) == false)
            {
                doc.LoadXml(docStr.Trim());
            }

            
            XmlNodeList measureNodeL = doc.GetElementsByTagName("measure");

            foreach (XmlNode measure in measureNodeL)
            {
                this.deviceID = ((XmlElement)measure).GetAttribute("id");
                this.deviceType = ((XmlElement)measure).GetAttribute("deviceType");
                this.newAddrRF = ((XmlElement)measure).GetAttribute("newAddrRF");
                this.newDeviceID = ((XmlElement)measure).GetAttribute("newDeviceID");

                string atVal;
                try
                {
                    // Optional attributes: a missing one is skipped and a non-integer one is
                    // ignored, so the field keeps its previous value.
                    if (String.IsNullOrEmpty(atVal = ((XmlElement)measure).GetAttribute("timeGreatDifferenceVal")) == false)
                        timeGreatDifferenceVal = Int32.Parse(atVal);
                }
                catch
                {
                }

                try
                {
                    // Any integer other than 0 sets the flag, e.g. "2" gives true.
                    if (String.IsNullOrEmpty(atVal = ((XmlElement)measure).GetAttribute("timeGreatDifference")) == false)
                        timeGreatDifference = ((Int32.Parse(atVal) == 0) ? false : true);
                }
                catch
                {
                }

                // values and single_val elements are looked up across the whole document, not only
                // under the current measure element.
                XmlNodeList valuesNodeL = doc.GetElementsByTagName("values");

                foreach (XmlNode values in valuesNodeL)
                {
                    this.dateTime = Utils.getTimeDateFromStr(((XmlElement)values).GetAttribute("date_time"));

                    XmlNodeList valueNodeL = doc.GetElementsByTagName("single_val");

                    foreach (XmlNode value in valueNodeL)
                    {

                        //adding code, val
                        //There can be possibility that there are 2 different value with the same code
                        //The second is not relevant
                        if (this.measureValues.ContainsKey(((XmlElement)value).GetAttribute("code")) == false)
                        {
                            this.measureValues.Add(((XmlElement)value).GetAttribute("code"), ((XmlElement)value).GetAttribute("val"));
                        }

                    }
                }
            }
        }


        #region aggregators
        /// <summary>
        /// Inner object aggregated value
        /// </summary>
        private class AggregatorPartInput
        {
            private string deviceID;
            private string deviceIDCode;
            private float offset;
            private float scale;
            private string newValCode;

            public AggregatorPartInput(string newValCode, string deviceID, string deviceIDCode, float offset, float scale)
            {
                this.newValCode = newValCode;
                this.deviceID = deviceID;
                this.deviceIDCode = deviceIDCode;
                this.offset = offset;
                this.scale = scale;
            }

            /// <summary>
            /// Returns value, that is get from impulses
            /// </summary>
            public float getValue(float impulse)
            {
                return impulse * scale + offset;
            }
            public string getNewValCode()
            {
                return newValCode;
            }
            public string getDeviceID()
            {
                return deviceID;
            }
            public string getDeviceIDCode()
            {
                return deviceIDCode;
            }
        }

        private Dictionary<string, AggregatorPartInput> aggregatedInputs;
        /// <summary>
        /// Keyed by the code of the source reading in measureValues; a repeated inputId makes
        /// Dictionary.Add throw.
        /// </summary>
        public void addInput(string inputId, string newValCode, string deviceID, string deviceIDCode, float offset, float scale)
        {
            if(aggregatedInputs == null)
            {
                aggregatedInputs = new Dictionary<string, AggregatorPartInput>();
            }
            aggregatedInputs.Add(inputId, new AggregatorPartInput(newValCode, deviceID, deviceIDCode, offset, scale));
        }

        /// <summary>
        /// Returns false and changes nothing when no inputs are configured. Each input's reading
        /// must exist, or the lookup throws. Neither target code may already be present, since Add
        /// throws on duplicates, so the method can run only once per set of readings.
        /// </summary>
        public bool calculateAggregatorInputs()
        {
            if(aggregatedInputs != null && aggregatedInputs.Count > 0)
            {
                AggregatorPartInput api;
                float impulses;
                float newVal;
                foreach(string id in aggregatedInputs.Keys)
                {
                    api = aggregatedInputs[id];
                    // Only the text before the first '*' is parsed, with the application's number
                    // format. Example: "120*imp" gives 120.
                    impulses = float.Parse(measureValues[id].Split('*')[0], AppContext.InstanceAC.NFI);
                    newVal = api.getValue(impulses);
                    measureValues.Add(api.getNewValCode(), "" + newVal);
                    // Also records which device the aggregated value belongs to, under the input's
                    // device-id code.
                    measureValues.Add(api.getDeviceIDCode(), api.getDeviceID());
                }

                return true;
            }
            return false;
        }

        #endregion
    }
}
