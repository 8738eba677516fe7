/*
 * Loads a flat XML configuration file into an in-memory key/value table and writes the whole table
 * back whenever a property is saved. The constructor first picks the file, copying a fallback file
 * into place when it is missing, then reads it once. The first element named appConfig, matched
 * case-insensitively, may supply a version attribute. Each element after it becomes a key whose
 * trimmed text is the value, and its attributes are kept as name/value pairs. Saving rebuilds the
 * file from the table, writing back the version and each key's stored attributes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using storageUtils.Properties;
using storageUtils;

namespace app2.contextContr
{
    class AppProperties
    {

        /// <summary>
        /// The two tables must exist before loadProperties fills them, and setSource must run first
        /// because loading reads sourceFI. The result of loadProperties is ignored, so a file that
        /// cannot be opened leaves the tables empty.
        /// </summary>
        public AppProperties(FileInfo fi, FileInfo workingDirFI)
        {
            this.propertiesHT = new System.Collections.Hashtable();
            this.propertiesAttrD = new Dictionary<string, string[]>();
            this.setSource(fi, workingDirFI);            
            this.loadProperties();
        }

        //get properties (which are reachable via unique keys - no multiple vals are supported).        
        public string getProperty(string key)
        {            
            // A missing key gives an empty string, not null, so callers cannot tell a missing key
            // from a key stored with an empty value.
            return (this.propertiesHT.ContainsKey(key)) ? this.propertiesHT[key].ToString() : "";
        }

        public string getProperty(string key, string defaultValue)
        {
            string val = getProperty(key);
            // The default is used both when the key is missing and when its stored value is empty.
            return string.IsNullOrEmpty(val) ? defaultValue : val;
        }

        public bool setProperty(string key, string value)
        {
            // Rewrites the whole file on every call; false when the key is empty or the file can't be written.
            bool isToSet = setPropertyNoUpdate(key, value);
            // The table is changed first. The file is rewritten even when the key was rejected,
            // and the result is true only if both steps succeeded.
            return update() && isToSet;
        }

        /// <summary>
        /// Changes only the in-memory table. The change reaches the file on the next setProperty
        /// call, because that call writes every key. A null or empty key is rejected with false.
        /// </summary>
        public bool setPropertyNoUpdate(string key, string value)
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (this.propertiesHT.ContainsKey(key))
                {
                    this.propertiesHT[key] = value;
                }
                else
                {
                    this.propertiesHT.Add(key, value);
                }
                return true;
            }
            return false;
        }       

        private bool update()
        {            
            XmlTextWriter rw = null;
            try
            {
                // Opening the writer on the path replaces the existing file's contents.
                rw = new XmlTextWriter(this.sourceFI.FullName, System.Text.Encoding.UTF8);
                rw.WriteStartDocument();
                rw.WriteStartElement(ROOT_ELM);
                if (!string.IsNullOrEmpty(this.version))
                {
                    rw.WriteStartAttribute("version");
                    rw.WriteString(this.version);
                    rw.WriteEndAttribute();
                }
                // Hashtable key order is unspecified, so elements may be written in a different
                // order than they were read. Each key becomes an element name, so a key that is
                // not a valid XML name throws here; the error is logged and the method returns
                // false.
                foreach (String k in this.propertiesHT.Keys)
                {
                    rw.WriteStartElement(k);
                    this.writeAttr(rw, k);
                    // The value is escaped, so text such as a folder "R&D" reads back as it was.
                    rw.WriteString(this.propertiesHT[k].ToString());
                    rw.WriteEndElement();
                }
                rw.WriteEndElement();
                rw.Close();
                return true;
            }
            catch (Exception e)
            {
                FileUtilsLib.logMeasureApp("err xmlTextWriter blbne: " + e.Message + "\r\nStactTrace: " + e.StackTrace);
            }
            finally
            {
                if (rw != null)
                {
                    rw.Close();
                }                
            }
            return false;
        }

        /// <summary>
        /// The stored array alternates name and value, so it is walked in steps of two. For example
        /// {"a","1","b","2"} writes a="1" b="2" on the element.
        /// </summary>
        private void writeAttr(XmlTextWriter tw, string elmName) {            
            if (this.propertiesAttrD.ContainsKey(elmName)) {
                for (int i = 0; i < this.propertiesAttrD[elmName].Length; i+=2) {
                    tw.WriteStartAttribute(this.propertiesAttrD[elmName][i]);
                    tw.WriteString(this.propertiesAttrD[elmName][i + 1]);
                    tw.WriteEndAttribute();
                }
            }
        }

        /// <summary>
        /// If fi is missing, it is made as a copy of workingDirFI; reads and writes use fi.
        /// </summary>
        private void setSource(FileInfo fi, FileInfo workingDirFI) {            
            if (fi.Exists)
            {
                this.sourceFI = fi;
            }
            else 
            {
                // fi is used whether or not the copy succeeds. After a failed copy, loading finds
                // no file and shows the open-failure message.
                if (FileUtilsLib.copyFile(workingDirFI, fi)) {                    
                    this.sourceFI = fi;
                } else {                    
                    this.sourceFI = fi;
                }
            }
        }

        /// <summary>
        /// Returns false only when the file cannot be opened. Parse errors are handled inside
        /// processXml and still return true.
        /// </summary>
        private bool loadProperties()
        {
            XmlTextReader r = getXmlTextReader(this.sourceFI);
            if (r != null)
            {
                processXml(r);                
            }
            else {
                return false;
            }
            return true;
        }
        
        private void processXml(XmlTextReader xmlTextReader)
        {            
            try
            {
                while (xmlTextReader.Read())
                {
                    // Scans forward to the root element. If no appConfig element exists, this loop
                    // consumes the whole document and the second loop reads nothing.
                    if ((xmlTextReader.NodeType == XmlNodeType.Element)
                            && (String.Compare(xmlTextReader.Name, ROOT_ELM, true) == 0))
                    {
                        if (xmlTextReader.HasAttributes)
                        {
                            xmlTextReader.MoveToFirstAttribute();
                            // GetAttribute looks the attribute up by name from any attribute
                            // position. MoveToContent then returns the reader to the element.
                            this.version = xmlTextReader.GetAttribute("version");
                            xmlTextReader.MoveToContent();
                        }
                        this.root_depth = xmlTextReader.Depth;
                        break;
                    }
                }                
                while (xmlTextReader.Read())
                { 
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        // Attributes must be captured before ReadString moves the reader past the
                        // element. MoveToContent then returns from the attributes to the element,
                        // so Name is the element name again.
                        this.processAttr(xmlTextReader, xmlTextReader.Name.Trim());
                        xmlTextReader.MoveToContent();
                        // Every element after the root is read, nested ones included. A second
                        // element with the same name makes Add throw, and the catch stops reading,
                        // so the remaining elements are not loaded.
                        this.propertiesHT.Add(xmlTextReader.Name.Trim(), xmlTextReader.ReadString().Trim());
                    }
                }                
            }
            catch (Exception e)
            {
                MessageBox.Show(LangTags.ErrInPropertiesFile + ": " + e.Message);
                FileUtilsLib.logMeasureApp("xml properties err (method processXml): " + e.Message);
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        private void processAttr(XmlTextReader xmlTextReader, string elmName)
        {
            try {
                if (xmlTextReader.HasAttributes)
                {
                    List<string> attrs = new List<string>();
                    xmlTextReader.MoveToFirstAttribute();
                    attrs.Add(xmlTextReader.Name);
                    attrs.Add(xmlTextReader.Value);
                    while (xmlTextReader.MoveToNextAttribute()) {                            
                        attrs.Add(xmlTextReader.Name);
                        attrs.Add(xmlTextReader.Value);
                    }
                    // For a repeated element name this Add throws and the empty catch swallows it,
                    // so the first element's attributes stay.
                    this.propertiesAttrD.Add(elmName, attrs.ToArray());
                }
            } catch {}
        }

        private XmlTextReader getXmlTextReader(FileInfo fi)
        {
            try
            {
                StreamReader sr = fi.OpenText();
                XmlTextReader reader = new XmlTextReader(sr);
                // Clearing the resolver stops the reader from fetching external DTDs or entities
                // named in the file.
                reader.XmlResolver = null;
                return reader;
            }
            catch (Exception)
            {
                MessageBox.Show(LangTags.OpeningConfigFileFailed + LangTags.DefaultValuesWillBeUsed);
                return null;
            }
        }

        private const string ROOT_ELM = "appConfig";        
        /// <summary>
        /// Keys are element names and values are the element texts, stored as strings.
        /// </summary>
        private System.Collections.Hashtable propertiesHT;
        /// <summary>
        /// Maps an element name to its attributes, stored as an alternating name, value, name,
        /// value array.
        /// </summary>
        private Dictionary<string, string[]> propertiesAttrD;
        private FileInfo sourceFI;
        private XmlDocument xmlDoc;
        private XmlElement xmlRoot;
        private string version;  //xml_version
        private int root_depth;
    }
}
