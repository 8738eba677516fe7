/*
 * Keeps past values for devices as a table from device id to a code-to-value dictionary. A device
 * must be registered with addHistoricalDevice before addValue or getValue can use it.
 */
using System;
using System.Collections.Generic;

namespace app2.dataManipulation
{
    class HistoricalValues
    {
        private System.Collections.Hashtable historyDevicesHT;


        public HistoricalValues()
        {
            historyDevicesHT = new System.Collections.Hashtable();
        }

        public void addHistoricalDevice(String idDevice)
        {
            
            historyDevicesHT.Add(idDevice, new Dictionary<String, String>());
        }

        /// <summary>
        /// An unregistered device gives a null dictionary, so Add throws NullReferenceException. A
        /// code already stored throws ArgumentException.
        /// </summary>
        public void addValue(String idDevice, String code, String value)
        {
            Dictionary<String, String> tempD = (Dictionary<String, String>)historyDevicesHT[idDevice];
            tempD.Add(code, value);

        }

        public Dictionary<String, String> getHistoricalDevice(String idDevice)
        {
            return (Dictionary<String, String>)historyDevicesHT[idDevice];
        }

        /// <summary>
        /// A missing code throws KeyNotFoundException, while an unknown device fails on the null
        /// dictionary.
        /// </summary>
        public String getValue(String idDevice, String code)
        {
            Dictionary<String, String> tempD = (Dictionary<String, String>)historyDevicesHT[idDevice];
            return tempD[code];
        }



    }
}
