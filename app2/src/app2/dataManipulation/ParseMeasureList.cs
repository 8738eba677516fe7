/*
 * Turns a measure-list XML document into two tables: address or subject records keyed by a running
 * integer, and devices keyed by their trimmed id string. Both public entry points first reset the
 * shared static state, meaning the counter, both tables and the history object. They then walk the
 * tree depth-first from the root. Each "measures" element found sets the fallback city and passes
 * its "address" children to processAddr. That method creates records through newAddrMO and hands
 * "device" elements to processDevices, which fills the device table. The device table stays in
 * static fields after the call and is read through getDevicesDMO_HT, so it always reflects the
 * most recent parse.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using app2.contextContr;
using storageUtils.Properties;
using static app2.contextContr.AppContext;

namespace app2.dataManipulation {



    /// <summary>
    /// Every field is static, so all callers share one parse state, and each entry point replaces
    /// it before walking a new document.
    /// </summary>
    internal class ParseMeasureList {


        private static XmlTextReader xtr;
        private static XmlDocument xd;
        /// <summary>
        /// Reused for every address element: processAddr overwrites all four slots, and newAddrMO
        /// passes whatever they currently hold to each new record.
        /// </summary>
        private static String[] addr = new String[4];
        private static Hashtable addrMO_HT; // iteger -> String[4] jako id subjektu
        private static HistoricalValues hv;
        private static Hashtable devicesMO_HT; // klic = id; vals = DeviceMO
        /// <summary>
        /// Next record key. It restarts at 0 on each parse and, after a parse, equals the number of
        /// records created.
        /// </summary>
        private static int generatorID;
        /// <summary>
        /// cityStr takes the "city" attribute of a "measures" element, fills in addresses that lack
        /// their own city, and becomes the frame title after parsing.
        /// </summary>
        private static string cityStr, townStr;

        /// <summary>
        /// Loads the XML from a string. The resolver is set to null, so XmlDocument resolves no
        /// external resources such as DTDs. Unlike parseFileFromDoc, it does not read the root
        /// export or reset flags. It returns the record table.
        /// </summary>
        public static Hashtable parseFile(string xmldoc) {
            generatorID = 0;
            devicesMO_HT = new Hashtable();
            addrMO_HT = new Hashtable();
            hv = new HistoricalValues();

            xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(xmldoc);
            XmlNode docNode = xd.DocumentElement;
            parseNode(docNode, 0);
            ControllContext.InstanceCC.setFrameTitle(cityStr);
            return addrMO_HT;
        }

        /// <summary>
        /// Takes an already loaded document and applies flags from a root "measure_list" element
        /// before walking the tree.
        /// </summary>
        public static Hashtable parseFileFromDoc(XmlDocument xd) {
            generatorID = 0;
            devicesMO_HT = new Hashtable();
            addrMO_HT = new Hashtable();
            hv = new HistoricalValues();


            XmlNode docNode = xd.DocumentElement;
            if (docNode.NodeType == XmlNodeType.Element) {
                if (docNode.Name.CompareTo("measure_list") == 0) {
                    XmlNamedNodeMap attrCol = docNode.Attributes;
                    if (attrCol.GetNamedItem("allowPlainExport") != null) {
                        string valAllowPlainExport = attrCol.GetNamedItem("allowPlainExport").Value;
                        // Only the exact text "1" enables plain export; "true" or " 1" both give
                        // false.
                        bool allowPlainExportBl = valAllowPlainExport == "1";
                        InstanceAC.TurnEncryptionOffByMeasure.Enabled = allowPlainExportBl;
                        InstanceAC.TurnEncryptionOffByMeasure.Checked = allowPlainExportBl;
                    }
                    if (attrCol.GetNamedItem("allowMaxResetCMD") != null) {
                        string valAllowMaxResetCMD = attrCol.GetNamedItem("allowMaxResetCMD").Value;
                        if (valAllowMaxResetCMD != null) {
                            valAllowMaxResetCMD = valAllowMaxResetCMD.Trim();
                            // The value is trimmed first. An empty value or "0" turns the reset
                            // command off, and any other text, even "no", turns it on.
                            if (string.IsNullOrEmpty(valAllowMaxResetCMD) || valAllowMaxResetCMD.Equals("0")) {
                                InstanceAC.AllowMaxResetCMD = false;
                            } else {
                                InstanceAC.AllowMaxResetCMD = true;
                            }
                        }
                    }
                }
                
            }
            parseNode(docNode, 0);
            ControllContext.InstanceCC.setFrameTitle(cityStr);
            // This runs after the walk, so an input-file encryption override wins over
            // allowPlainExport and leaves the checkbox checked and locked.
            if (InstanceAC.EncryptionOffByInputFile) {
                InstanceAC.TurnEncryptionOffByMeasure.Enabled = false;
                InstanceAC.TurnEncryptionOffByMeasure.Checked = true;
            }
            return addrMO_HT;
        }



        /// <summary>
        /// Recursive depth-first walk over every node. Only elements named "measures" do any work,
        /// and the recursion below still descends into their children.
        /// </summary>
        private static void parseNode(XmlNode xnod, int level) {
            XmlNode xTemp;

            if (xnod.NodeType == XmlNodeType.Element) {
                XmlNamedNodeMap attrCol = xnod.Attributes;
                if (xnod.Name.CompareTo("measures") == 0) {
                    if (attrCol.GetNamedItem("city") != null) {
                        cityStr = attrCol.GetNamedItem("city").Value;
                    }
                    processAddr(xnod);
                    EmailUtilsMy.DestinationEmailInfo emailInfo = new EmailUtilsMy.DestinationEmailInfo();
                    XmlDocument xdoc = xnod.OwnerDocument;
                    // Email destination data is parsed from the whole owner document once for each
                    // "measures" element found, and the last result is the one kept.
                    InstanceAC.DestinationEmailInfo = EmailUtilsMy.EmailInfoXML.parseEmailInfoElm(xdoc, emailInfo);
                }


            }
            if (xnod.HasChildNodes) {
                for (xTemp = xnod.FirstChild; xTemp != null; xTemp = xTemp.NextSibling) {
                    parseNode(xTemp, level + 1);
                }
            }
        }



        /// <summary>
        /// Looks only at direct "address" children. town, street and no are required: if one is
        /// missing, GetNamedItem returns null and reading .Value throws a NullReferenceException,
        /// ending the parse.
        /// </summary>
        private static void processAddr(XmlNode xnodParent) {
            XmlNode xnodFirst, xnodWorking;
            AddrMO addrMO = null;
            for (xnodFirst = xnodParent.FirstChild; xnodFirst != null; xnodFirst = xnodFirst.NextSibling) {
                if (xnodFirst.NodeType == XmlNodeType.Element) {
                    XmlNamedNodeMap attrCol = xnodFirst.Attributes;
                    if (xnodFirst.Name.CompareTo("address") == 0) {


                        if (attrCol.GetNamedItem("city") != null) {
                            addr[0] = attrCol.GetNamedItem("city").Value;
                        } else {
                            // Falls back to the city of the enclosing "measures", or to whatever
                            // cityStr was last set to.
                            addr[0] = cityStr;
                        }
                        addr[1] = attrCol.GetNamedItem("town").Value;
                        addr[2] = attrCol.GetNamedItem("street").Value;
                        addr[3] = attrCol.GetNamedItem("no").Value;

                        // A record for the address itself is made when flat_no is present and not
                        // empty, or else for the first device directly in the address.
                        addrMO = null;
                        // When flat_no is present, first_name and last_name are required too,
                        // because they are read without a null check.
                        if (attrCol.GetNamedItem("flat_no") != null && !string.IsNullOrEmpty(attrCol.GetNamedItem("flat_no").Value)) {
                            addrMO = newAddrMO();
                            addrMO.FlatNumber = attrCol.GetNamedItem("flat_no").Value;
                            addrMO.FloorNumber = (attrCol.GetNamedItem("floor_no") == null)
                                                    ? ("")
                                                    : attrCol.GetNamedItem("floor_no").Value;


                            addrMO.FirstName = attrCol.GetNamedItem("first_name").Value;
                            addrMO.LastName = attrCol.GetNamedItem("last_name").Value;
                        }


                        // Example: an address without flat_no that holds device A, then subject S,
                        // then device B. A creates record n with empty fields, S gets record n+1,
                        // and B is added to record n again, because addrMO is kept until the next
                        // address.
                        if (xnodFirst.HasChildNodes) {
                            for (xnodWorking = xnodFirst.FirstChild; xnodWorking != null; xnodWorking = xnodWorking.NextSibling) {
                                // Text and comment nodes are named "#text" or "#comment", so they
                                // match neither branch and are skipped.
                                if (xnodWorking.Name.CompareTo("device") == 0) {
                                    if (addrMO == null) {
                                        addrMO = newAddrMO();
                                        addrMO.FlatNumber = addrMO.FloorNumber = addrMO.FirstName = addrMO.LastName = "";
                                    }
                                    processDevices(xnodWorking, addrMO, attrCol);
                                } else if (xnodWorking.Name.CompareTo("subject") == 0) {
                                    // Each subject gets its own new record carrying the current
                                    // address, apart from the one used for devices placed directly
                                    // in the address.
                                    processSubject(xnodWorking, newAddrMO());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The key is the int counter and the record id is its string form. The counter only
        /// increases, so Hashtable.Add never meets a duplicate key within one parse.
        /// </summary>
        private static AddrMO newAddrMO() {
            AddrMO addrMO = new AddrMO(generatorID + "", addr);
            addrMO_HT.Add(generatorID, addrMO);
            generatorID++;
            return addrMO;
        }

        /// <summary>
        /// Needs flat_no and last_name; floor_no and first_name default to "". The loop reuses the
        /// parameter as its cursor, and devices found under the subject are attached to this
        /// record.
        /// </summary>
        private static void processSubject(XmlNode xnodWorking, AddrMO addrMO) {
            XmlNamedNodeMap attrCol = xnodWorking.Attributes;
            addrMO.FlatNumber = attrCol.GetNamedItem("flat_no").Value;
            addrMO.FloorNumber = (attrCol.GetNamedItem("floor_no") == null) ? ("") : attrCol.GetNamedItem("floor_no").Value;

            addrMO.FirstName = (attrCol.GetNamedItem("first_name") == null) ? ("") : attrCol.GetNamedItem("first_name").Value;
            addrMO.LastName = attrCol.GetNamedItem("last_name").Value;
            for (xnodWorking = xnodWorking.FirstChild; xnodWorking != null; xnodWorking = xnodWorking.NextSibling) {
                if (xnodWorking.Name.CompareTo("device") == 0) {
                    processDevices(xnodWorking, addrMO, attrCol);
                }
            }


        }



        /// <summary>
        /// The first occurrence of an id creates the DeviceMO, links it to the record and reads its
        /// inputs. A repeated id only overwrites addrRF on the existing device and shows a message;
        /// the repeat's inputs and record link are dropped.
        /// </summary>
        static void processDevices(XmlNode xnodWorking, AddrMO addrMO, XmlNamedNodeMap mapAttributes) {
            mapAttributes = xnodWorking.Attributes;

            String id = mapAttributes.GetNamedItem("id").Value.Trim();
            if (!devicesMO_HT.Contains(id)) {
                DeviceMO deviceMO;
                devicesMO_HT.Add(id, deviceMO = new DeviceMO(id,
                        mapAttributes.GetNamedItem("addrRF").Value.Trim(),
                        mapAttributes.GetNamedItem("type").Value.Trim(),
                        (mapAttributes.GetNamedItem("noteP") == null) ? (null) : mapAttributes.GetNamedItem("noteP").Value.Trim(),
                        (mapAttributes.GetNamedItem("readPlace") == null) ? (null) : mapAttributes.GetNamedItem("readPlace").Value.Trim()
                        ));

                addrMO.addDevice(id);

                for (XmlNode xNodWork = xnodWorking.FirstChild; xNodWork != null; xNodWork = xNodWork.NextSibling) {
                    // Matches child names such as "input1". The last character of the name selects
                    // the register codes.
                    if (xNodWork.Name.StartsWith("input")) {
                        XmlNamedNodeMap mapAttributesInput = xNodWork.Attributes;

                        String serialNumber = mapAttributesInput.GetNamedItem("sn").Value.Trim();
                        // The invariant culture makes "0.5" parse the same way on any locale. A
                        // missing attribute throws a NullReferenceException, and text that is not
                        // a number throws a FormatException.
                        float offsetF = float.Parse(mapAttributesInput.GetNamedItem("offset").Value, CultureInfo.InvariantCulture);
                        float scaleF = float.Parse(mapAttributesInput.GetNamedItem("scale").Value, CultureInfo.InvariantCulture);
                        char actualCharOrd = xNodWork.Name.ToCharArray()[xNodWork.Name.Length - 1];
                        string strCh, newValCode, deviceIDCode;
                        strCh = newValCode = deviceIDCode = null;
                        switch (actualCharOrd) {
                            case '1':
                            strCh = "9.8.1";
                            newValCode = "9.8.1.1";
                            deviceIDCode = "9.8.1.2";
                            break;
                            case '2':
                            strCh = "9.8.2";
                            newValCode = "9.8.2.1";
                            deviceIDCode = "9.8.2.2";
                            break;
                            case '3':
                            strCh = "9.8.3";
                            newValCode = "9.8.3.1";
                            deviceIDCode = "9.8.3.2";
                            break;
                            case '4':
                            strCh = "9.8.4";
                            newValCode = "9.8.4.1";
                            deviceIDCode = "9.8.4.2";
                            break;
                            default:
                            break;
                        }
                        deviceMO.addInput(strCh, newValCode, serialNumber, deviceIDCode, offsetF, scaleF);
                    }

                }

            } else {
                ((DeviceMO)devicesMO_HT[mapAttributes.GetNamedItem("id").Value.Trim()]).AddressRF = mapAttributes.GetNamedItem("addrRF").Value.Trim();
                System.Windows.Forms.MessageBox.Show(LangTags.DeviceIdAlreadyUsedAndWontBeUsed + ": " + id);
            }

        }

        /// <summary>
        /// Returns the table from the most recent parse, and null if no parse has run yet.
        /// </summary>
        public static Hashtable getDevicesDMO_HT() {
            return devicesMO_HT;
        }
    }


}
