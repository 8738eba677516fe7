/*
 * Holds one address record: place, flat, occupant name and measure id, plus the devices at that
 * address. Each device id maps to a dictionary of code-to-value strings. Records come from the
 * public constructors, which start with no devices, or from createFromSerialized, which reads what
 * serializeBinaryCustom wrote, so those two methods must keep the same field order. CompareTo
 * sorts by city, street, house number and then last name. updateFill recounts finished devices and
 * sets the error flags by looking up each device in the shared context's device table.
 */
using System;
using System.Collections.Generic;
using System.IO;

using app2.utils;
using app2.contextContr;


namespace app2.dataManipulation
{
    class AddrMO: IComparable<AddrMO>
    {
        


        private String city;
        private String town;
        private String streetName;
        private String streetNumber;
        private String floorNumber;
        private String flatNumber;
        private String measureID;
        private String firstName;
        private String lastName;
        private String measured;
        private string checkClass = "";
        
        /// <summary>
        /// Keys are device ids. Each value is a Dictionary&lt;string, string&gt; of codes to
        /// values, which the casts in getDevice and serializeBinaryCustom rely on.
        /// </summary>
        private System.Collections.Hashtable devicesHT;

        private bool containsErr;
        private bool containUserManipErr;

        private String reserve1;
        private String reserve2;
        private FillMulti stateFill;

        /// <summary>
        /// Overwritten by updateFill with the count of finished devices, and also carried through
        /// serialization.
        /// </summary>
        private int devicesDone;
        /// <summary>
        /// Raised by addDevice and otherwise only set from the stream or the setter, so it can
        /// differ from the device table's size.
        /// </summary>
        private int devicesCountAll;

        /// <summary>
        /// Used only by createFromSerialized. devicesHT stays null until deserializeBinaryCustom
        /// sets it.
        /// </summary>
        private AddrMO()
        {

        }

        public static AddrMO createFromSerialized(System.IO.BinaryReader br)
        {
            
                AddrMO addr = new AddrMO();
                addr.deserializeBinaryCustom(br);

                return addr;
        }

        /// <summary>
        /// String.Compare is culture-sensitive and sorts a null before any non-null text. Street
        /// numbers are compared as the integers Utils.getPositiveIntFromStr returns, not as text.
        /// </summary>
        public int CompareTo(AddrMO obj)
        {
            int r =0;


            if((r =String.Compare(city, obj.City))!=0)
            {
                return r;
            }

            if((r =String.Compare(streetName, obj.StreetName))!=0)
            {

                return r;
            }

            int myNum = Utils.getPositiveIntFromStr(streetNumber);

            int itsNum = Utils.getPositiveIntFromStr(obj.StreetNumber);


            // An address without a positive house number is sorted after one with a number; two
            // without a number go on to the last name.
            if(myNum<1 && itsNum>=1)
            {
                return 1;
            }

            if(itsNum<1 && myNum>=1)
            {
                return -1;
            }

            if(myNum!=itsNum)
            {
                // If the numbers come back as 12 and 9, the result is 3, so the 9 address sorts
                // first.
                return myNum - itsNum;
          }

            // First names are not compared, so two records with the same city, street, number and
            // last name compare equal.
            if((r = String.Compare(lastName, obj.lastName))!=0)
            {
                return r;
            }

         
             

            return 0;
        }

        /// <summary>
        /// The layout is ten strings, devicesDone, devicesCountAll, then the device count, and for
        /// each device its id, value count and key/value pairs. measured, the error flags and
        /// stateFill are not written. Every string field must be non-null, because
        /// BinaryWriter.Write throws on a null string.
        /// </summary>
        public void serializeBinaryCustom(BinaryWriter bw)
        {

            bw.Write(city);
            bw.Write(town);
            bw.Write(streetName);
            bw.Write(streetNumber);
            bw.Write(floorNumber);
            bw.Write(flatNumber);
            bw.Write(measureID);
            bw.Write(firstName);
            bw.Write(lastName);
            bw.Write(checkClass);
            bw.Write(devicesDone);
            bw.Write(devicesCountAll);


            bw.Write(devicesHT.Count);

            // Hashtable enumeration order is not defined, so devices may be written in a different
            // order each time.
            foreach (String k in devicesHT.Keys)
            {
                bw.Write(k);

                Dictionary<string, string> valDic = (Dictionary<string, string>)devicesHT[k];

                bw.Write(valDic.Count);

                foreach(String k2 in valDic.Keys)
                {
                    bw.Write(k2);
                    bw.Write(valDic[k2]);
                }
            }

          


            
          
        }

        /// <summary>
        /// Starts a fresh device table, then reads fields in exactly the order
        /// serializeBinaryCustom writes them.
        /// </summary>
        public void deserializeBinaryCustom(BinaryReader br)
        {
             devicesHT = new System.Collections.Hashtable();

            city = br.ReadString();
            town = br.ReadString();
            streetName = br.ReadString();
            streetNumber = br.ReadString();
            floorNumber = br.ReadString();
            flatNumber = br.ReadString();
            measureID = br.ReadString();
            firstName = br.ReadString();
            lastName = br.ReadString();
            checkClass = br.ReadString();

            devicesDone = br.ReadInt32();
            devicesCountAll = br.ReadInt32();
            
            int kcount = br.ReadInt32();

            for (int i = 0; i < kcount; i++)
            {
                Dictionary<String, String> tempD = new Dictionary<String, String>();

                // A duplicate device id makes Hashtable.Add throw ArgumentException, which is not
                // caught here.
                devicesHT.Add(br.ReadString(), tempD);

                int valuesCounts  = br.ReadInt32();

                for(int j = 0; j < valuesCounts; j++)
                {

                    // A duplicate code is skipped; a read error from the stream goes to the caller.
                    try
                    {
                        String tempK = br.ReadString();
                        tempD.Add(tempK, br.ReadString());
                    }
                    catch(ArgumentException e)
                    {
                    }

                }
            }

           
          
        }

        /// <summary>
        /// Returns how many devices are registered, not devicesDone.
        /// </summary>
        public int totalDone()
        {
            return devicesHT.Count;
        }

        public String City
        {
            get
            {
                return city; 
            }
            set {  city = value; }




        }

        public String Town
        {
            get { return town; }
            set { town = value; }
        }

        public String StreetName
        {
            get { return streetName; }
            set { streetName = value; }
        }

        public String StreetNumber
        {
            get { return streetNumber; }
            set { streetNumber = value; }
        }

        public String FloorNumber
        {
            get { return floorNumber; }
            set { floorNumber = value; }
        }

        public String FlatNumber
        {
            get { return flatNumber; }
            set { flatNumber = value; }
        }

        public String MeasureID
        {
            get { return measureID; }
            set { measureID = value; }
        }

        public String LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public String FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public String Measured
        {

            get { return measured; }
            set { measured = value; }
        }

        public String CheckClass
        {
            get { return checkClass; }
            set { checkClass = value; }
        }



        public int DevicesDone
        {
            get { return devicesDone; }
            set { devicesDone = value; }
        }

        public int DevicesCountAll
        {
            get { return devicesCountAll; }
            set { devicesCountAll = value; }
        }

        /// <summary>
        /// Holds the result of the last updateFill call and is false before one has run.
        /// </summary>
        public bool ContainsErr{
                get{return containsErr;} 
           
        }

        public bool ContainUserManipErr
        {
            get { return containUserManipErr; }

        }



        /// <summary>
        /// Address and name fields stay null until set through the properties.
        /// </summary>
        public AddrMO(String id)
        {
            devicesDone = 0;

            devicesHT = new System.Collections.Hashtable();
            MeasureID = id;
            stateFill = FillMulti.NotDefined;
        }

        /// <summary>
        /// addrValues must hold at least four items: city, town, street and street number, in that
        /// order. Later items are ignored, and fewer than four throws IndexOutOfRangeException.
        /// </summary>
        public AddrMO(String id, String[] addrValues)
        {
            devicesDone = 0;

            devicesHT = new System.Collections.Hashtable();
            MeasureID = id;
            stateFill = FillMulti.NotDefined;
            city = addrValues[0];
            town = addrValues[1];
            streetName = addrValues[2] ;
            streetNumber = addrValues[3];
        }

        /// <summary>
        /// A duplicate id throws from Hashtable.Add before the counter rises, so devicesCountAll is
        /// not raised for it.
        /// </summary>
        public void addDevice(String s)
        {
            Dictionary<String, String> valuesHT = new Dictionary<String, String>();

            devicesHT.Add(s, valuesHT);

            devicesCountAll++;

            

        }

        /// <summary>
        /// An unknown id gives null, because the Hashtable indexer returns null for a missing key.
        /// </summary>
        public Dictionary<String,String> getDevice(String s)
        {
            
            return (Dictionary<String, String>)devicesHT[s]; 
        }

        /// <summary>
        /// Hands out the live table, so a caller's changes show up in later serialization and
        /// updateFill.
        /// </summary>
        public System.Collections.Hashtable getDevicesHT()
        {
            return devicesHT; 
        }

        public System.Collections.Hashtable DevicesHT
        {
            get{ return devicesHT; }
        }

        /// <summary>
        /// Every device id here must exist in the context's AllDevicesDMO_HT, or the method throws.
        /// A device counts as done when its MeasureStatus is at or below ErrUserManipValueOK in the
        /// enum's numeric order.
        /// </summary>
        public String updateFill()
        {
            System.Collections.Hashtable allDevice = contextContr.ControllContext.InstanceCC.AllDevicesDMO_HT;


            int devCount = devicesHT.Keys.Count;


            // The flags are cleared first so they reflect only this scan.
            containUserManipErr = false;
            containsErr = false;
            int done =0;

            foreach(String devId in devicesHT.Keys)
            {
                if(!allDevice.Contains(devId))
                {
                    throw new Exception("Err: AMO.uF 1");
                }

                if(((DeviceMO)allDevice[devId]).MeasureStatus <= contextContr.MeasureStatus.ErrUserManipValueOK)
                {
                    done ++;

                     if(((DeviceMO)allDevice[devId]).MeasureStatus == contextContr.MeasureStatus.ErrValueOK)
                    {
                        containsErr = true;
                    }
                    if(((DeviceMO)allDevice[devId]).MeasureStatus == contextContr.MeasureStatus.ErrUserManipValueOK)
                    {
                        containUserManipErr = true;
                    }
                   
                }

            }


            devicesDone = done;

          


            return "neco_spatne";
        }





    }
}
