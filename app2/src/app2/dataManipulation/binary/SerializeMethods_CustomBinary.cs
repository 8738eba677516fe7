/*
 * Writes three Hashtables in a fixed order, each preceded by its count, and reads them back in
 * that same order. The device and address tables are written as objects; the location table keeps
 * only each address's MeasureID.
 */
using System.Collections;
using System.IO;

namespace app2.dataManipulation.binary
{
    /// <summary>
    /// Binary form of the device tables: the devices, the addresses (with their int key) and
    /// the device id -> address id table, each preceded by its count.
    /// </summary>
    class SerializeMethods_CustomBinary
    {
        public void serialize(BinaryWriter bw, Hashtable htDO, Hashtable htAMO, Hashtable htAMORFLocation)
        {
            bw.Write(htDO.Count);
            // Device keys are not written; on reading, each key is rebuilt from the device's
            // DeviceID.
            foreach (DeviceMO dmo in htDO.Values)
            {
                dmo.serializeBinaryCustom(bw);
            }
            bw.Write(htAMO.Count);
            foreach (DictionaryEntry de in htAMO)
            {
                bw.Write((int)de.Key);
                ((AddrMO)de.Value).serializeBinaryCustom(bw);
            }
            bw.Write(htAMORFLocation.Count);
            foreach (DictionaryEntry de in htAMORFLocation)
            {
                bw.Write((string)de.Key);
                // Only the MeasureID of the address is written, not the address a second time.
                bw.Write(((AddrMO)de.Value).MeasureID);
            }
        }

        public void deserialize(BinaryReader br, Hashtable htDO, Hashtable htAMO, Hashtable htAMORFLocation)
        {
            // Each loop counts down from the stored count, so a count of 0 reads nothing.
            for (int i = br.ReadInt32(); i > 0; i--)
            {
                DeviceMO dmo = DeviceMO.createFromSerialized(br);
                htDO[dmo.DeviceID] = dmo;
            }
            // byMeasureID turns a stored MeasureID back into the AddrMO read above, so both tables
            // share one object. When two addresses have the same MeasureID, the last one read
            // wins. An id that matches no address gives null, as the Hashtable indexer does for a
            // missing key.
            Hashtable byMeasureID = new Hashtable();
            for (int i = br.ReadInt32(); i > 0; i--)
            {
                int key = br.ReadInt32();
                AddrMO amo = AddrMO.createFromSerialized(br);
                htAMO[key] = amo;
                byMeasureID[amo.MeasureID] = amo;
            }
            for (int i = br.ReadInt32(); i > 0; i--)
            {
                string deviceID = br.ReadString();
                htAMORFLocation[deviceID] = byMeasureID[br.ReadString()];
            }
        }

        public byte[] getBytesFromStrem(MemoryStream ms)
        {
            return ms.ToArray();
        }
    }
}
