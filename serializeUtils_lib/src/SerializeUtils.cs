/*
 * Packs two hashtables into a serializable container and converts it to and from a byte array with
 * BinaryFormatter. serializeToBytes writes the whole object graph into a memory stream.
 * deserializeFromBytes first registers an AssemblyResolve handler, so type names in the stream can
 * be matched against assemblies already loaded in the current domain, then reads the bytes back
 * and casts the result.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;


namespace serializeUtils_lib
{
    /// <summary>
    /// BinaryFormatter throws SerializationException for types without this attribute, and every
    /// object stored in either hashtable must be serializable too.
    /// </summary>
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

        /// <summary>
        /// Leaves both tables null until they are assigned through the properties.
        /// </summary>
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
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, serialize);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the already loaded assembly whose full name exactly equals the requested name,
        /// or null so the resolution fails as usual.
        /// </summary>
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs reArgs)
        {
            Assembly[] loads = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < loads.Length; i++)
            {
                if (loads[i].GetName().FullName == reArgs.Name)
                {
                    return loads[i];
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
            using (Stream stream = new MemoryStream(data))
            {
                // The cast throws InvalidCastException if the bytes hold any other root type.
                returnObj = (SerializeDataObject)formatter.Deserialize(stream);
            }
            return returnObj;
        }
    }
}
