using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;


namespace serializeUtils_lib
{
    [Serializable]
    public class SerializeDataObject
    {
        private Hashtable htDO;
        private Hashtable htAMO;

        public SerializeDataObject(Hashtable htDO, Hashtable htAMO)
        {
            this.htDO = htDO;
            this.htAMO = htAMO;
        }

        public SerializeDataObject()
        {
            
        }

        public Hashtable HtDO
        {
            get
            {
                return htDO;
            }
            set { htDO = value; }
        }

        public Hashtable HtAMO
        {
            get
            {
                return htAMO;
            }
            set { htAMO = value; }
        }
    }

    public class SerializeMethods
    {
        public static byte[] serializeToBytes(SerializeDataObject serialize)
        {
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, serialize);
                return ((MemoryStream)stream).ToArray();
            }
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs reArgs)
        {
            Assembly[] loads = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < loads.Length; i++)
            {
                Assembly item = loads[i];
                AssemblyName asyName = item.GetName();
                if (asyName.FullName == reArgs.Name)
                {
                    return item;
                }
            }
            return null;
        }

        public static SerializeDataObject deserializeFromBytes(byte[] data)
        {
            var currentDomain = AppDomain.CurrentDomain;
            // Removed first, so repeated calls keep one handler.
            currentDomain.AssemblyResolve -= new ResolveEventHandler(OnAssemblyResolve);
            currentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            SerializeDataObject returnObj;
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream(data);
            using (stream)
            {
                returnObj = (SerializeDataObject)formatter.Deserialize(stream);
            }
            return returnObj;
        }
    }
}
