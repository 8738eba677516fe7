/*
 * Reads and writes the email settings of a DestinationEmailInfo as XML. storeEmailInfoElm appends
 * a chain of nested elements under a given root: emailInfo holds senderInfo, which holds
 * recipient, which holds the message body as text. parseEmailInfoElm reads the same chain back,
 * takes the first element at each level and fills a new settings object. It reports absent or
 * unparsable entries in Windows Forms message boxes. The attribute names below are shared by both
 * directions, so renaming one changes the stored format.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using Higuchi.Net.Mail;

namespace EmailUtilsMy
{
    public class EmailInfoXML
    {
        public const String ELM_EMAILINFO = "emailInfo";
        public const String ATTR_EMAILINFO_ENABLED = "enabled";
        public const String ATTR_EMAILINFO_FILLED = "filled";

        public const String ELM_SENDERINFO = "senderInfo";
        public const String ATTR_SENDER_SMTP = "smtp";
        public const String ATTR_SENDER_PORT = "port";
        public const String ATTR_SENDER_ADDRESS = "senderAddress";
        public const String ATTR_SENDER_LOGIN = "login";
        public const String ATTR_SENDER_PASS = "pass";

        public const String ELM_RECIPIENT = "recipient";
        public const String ATTR_RECIPIENT_ADDRESS = "recipientAddress";
        public const String ATTR_MESSAGE_SUBJECT = "subject";
        public const String ATTR_MESSAGE_FILENAME = "fileName";

        /// <summary>
        /// Missing entries are listed one per line with CRLF after each, under the heading
        /// MSG_MISSINGENTRIES.
        /// </summary>
        public const String MSG_MISSINGENTRIES_SEPARATOR = "\r\n";
        /// <summary>
        /// Each label below is appended for its absent entry. With smtp and pass absent, the box
        /// shows the heading, CRLF, "smtp server", CRLF, "heslo", CRLF.
        /// </summary>
        public const String MSG_MISSINGENTRIES = "Chybí následující údaje:";
        public const String MSG_MISSINGENTRIES_SMTP = "smtp server";
        public const String MSG_MISSINGENTRIES_PORT = "port";
        public const String MSG_MISSINGENTRIES_SENDER_ADDRESS = "emailová adresa odesilatele";
        public const String MSG_MISSINGENTRIES_LOGIN = "přihlašovací jméno";
        public const String MSG_MISSINGENTRIES_PASS = "heslo";
        public const String MSG_MISSINGENTRIES_RECIPIENT_ADDRESS = "emailová adresa příjemce";
        public const String MSG_MISSINGENTRIES_RECIPIENT_FILENAME = "jméno souboru do kerého se zabalí data";

        /// <summary>
        /// Returns a new settings object when an emailInfo element exists; otherwise it returns the
        /// passed-in object unchanged. With more than one emailInfo, senderInfo or recipient element,
        /// a message box says the first is used, and the first is read. Entries missing from filled
        /// settings are shown in a message box.
        /// </summary>
        public static DestinationEmailInfo parseEmailInfoElm(XmlDocument doc, DestinationEmailInfo destinationEmailInfo)
        {
            XmlElement elm;

            StringBuilder missingEntrySb = new StringBuilder();

            String attrValue = null;
            // GetElementsByTagName searches the whole document, so an emailInfo element at any
            // depth is found.
            XmlNodeList nodes = doc.GetElementsByTagName(EmailInfoXML.ELM_EMAILINFO);
            if (null != nodes)
            {
                if (nodes.Count > 1)
                {
                    MessageBox.Show("Vícenásobná informace o emailu (bude použito pouze první info), kontaktujte podporu");
                }
                if (nodes.Count > 0)
                    {
                        elm = (XmlElement)nodes[0];
                        // A fresh object replaces the passed-in one as soon as an emailInfo
                        // element exists, so any values the caller held are discarded, not merged.
                        destinationEmailInfo = new DestinationEmailInfo();
                        // A missing or empty enabled attribute counts as enabled, and only a value
                        // other than "1", such as "0", leaves Active false. Filled, by contrast,
                        // needs exactly "1".
                        if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_EMAILINFO_ENABLED)) || attrValue.Equals("1"))
                        {
                            destinationEmailInfo.Active = true;
                        }
                        if (!String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_EMAILINFO_FILLED)) && attrValue.Equals("1"))
                        {
                            destinationEmailInfo.Filled = true;
                        }

                        // Searching from the emailInfo element finds senderInfo among all of its
                        // descendants, not only its direct children.
                        XmlNodeList nl = elm.GetElementsByTagName(EmailInfoXML.ELM_SENDERINFO);
                        if (null != nl)
                        {
                            if (nl.Count > 1)
                            {
                                MessageBox.Show("Definováno více odesilatelů. Toto není zatím podporováno a bude použit pouze první. Kontaktujte podporu");
                            }
                            if (nl.Count > 0)
                                {
                                    elm = (XmlElement)nl[0];
                                    // GetAttribute yields an empty string for an absent attribute,
                                    // so the server is set to empty and the entry is listed as
                                    // missing.
                                    if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_SENDER_SMTP)))
                                    {
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SMTP);
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                    }
                                    destinationEmailInfo.SmtpServer = attrValue;
                                    short port = 25;
                                    try
                                    {
                                        // An absent or empty port throws FormatException, and a
                                        // value outside the short range, such as "70000", throws
                                        // OverflowException. Both fall back to 25 and list the
                                        // port as missing, while "587" is stored as 587.
                                        port = Int16.Parse(elm.GetAttribute(EmailInfoXML.ATTR_SENDER_PORT));
                                    }
                                    catch (Exception e)
                                    {
                                        port = 25;
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_PORT);
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                    }
                                    destinationEmailInfo.Port = port;

                                    if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_SENDER_ADDRESS)))
                                    {
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SENDER_ADDRESS);
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                    }
                                    // The address goes through EmailSend, which stores null when
                                    // the MailAddress constructor rejects it. Only an empty value
                                    // is listed here, so a non-empty address that does not parse
                                    // is stored as null without any message.
                                    EmailSend.setSenderEmailAddress(destinationEmailInfo, attrValue);

                                    if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_SENDER_LOGIN)))
                                    {
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_LOGIN);
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                    }
                                    destinationEmailInfo.Login = attrValue;

                                    if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_SENDER_PASS)))
                                    {
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_PASS);
                                        missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                    }
                                    destinationEmailInfo.Password = attrValue;

                                    // elm now points at senderInfo, so recipient is looked up
                                    // beneath it, matching the nesting that storeEmailInfoElm
                                    // writes.
                                    XmlNodeList nl2 = elm.GetElementsByTagName(EmailInfoXML.ELM_RECIPIENT);
                                    if (null != nl2)
                                    {
                                        if (nl2.Count > 1)
                                        {
                                            MessageBox.Show("Definováno více příjemců emailu s odečty. Toto není zatím podporováno a bude použit pouze první. Kontaktujte podporu");
                                        }
                                        if (nl2.Count > 0)
                                            {
                                                elm = (XmlElement)nl2[0];
                                                if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_RECIPIENT_ADDRESS)))
                                                {
                                                    missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_RECIPIENT_ADDRESS);
                                                    missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR); 
                                                }
                                                EmailSend.setRecipientEmailAddress(destinationEmailInfo, attrValue);

                                                if (String.IsNullOrEmpty(attrValue = elm.GetAttribute(EmailInfoXML.ATTR_MESSAGE_FILENAME)))
                                                {
                                                    missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_RECIPIENT_FILENAME);
                                                    missingEntrySb.Append(EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR);
                                                }
                                                destinationEmailInfo.MsgFileName = attrValue;

                                                // The subject is optional and is never listed as
                                                // missing.
                                                attrValue = elm.GetAttribute(EmailInfoXML.ATTR_MESSAGE_SUBJECT);
                                                destinationEmailInfo.MsgSubject = attrValue;

                                                // InnerText joins all text beneath recipient, which
                                                // storeEmailInfoElm writes as a single text node.
                                                destinationEmailInfo.MsgBody = elm.InnerText;
                                            }
                                    }
                                }
                        }
                    }
            }
            // The box appears only for filled settings. When no emailInfo element exists the
            // builder is empty, so the && stops before Filled is read, and a null passed-in object
            // is returned without being dereferenced.
            if (missingEntrySb.Length > 0 && destinationEmailInfo.Filled)
            {
                MessageBox.Show(EmailInfoXML.MSG_MISSINGENTRIES + EmailInfoXML.MSG_MISSINGENTRIES_SEPARATOR + missingEntrySb.ToString());
            }

            return destinationEmailInfo;
        }


        /// <summary>
        /// Each new element is appended to the previous one and then becomes the parent, giving
        /// emailInfo, senderInfo, recipient, then text. SenderMA and RecipientMA must both be
        /// non-null, because their Value is read directly.
        /// </summary>
        public static void storeEmailInfoElm(DestinationEmailInfo destinationEmailInfo, XmlDocument doc, XmlElement rootElm)
        {
            XmlElement elmChild = doc.CreateElement(EmailInfoXML.ELM_EMAILINFO);
            // Booleans are written as "1" or "0", the forms parseEmailInfoElm reads back: "0" for
            // enabled leaves Active false, and only "1" for filled sets Filled.
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_EMAILINFO_ENABLED, destinationEmailInfo.Active ? "1" : "0");
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_EMAILINFO_FILLED, destinationEmailInfo.Filled ? "1" : "0");
            rootElm.AppendChild(elmChild);
            rootElm = elmChild;

            elmChild = doc.CreateElement(EmailInfoXML.ELM_SENDERINFO);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_SENDER_SMTP, destinationEmailInfo.SmtpServer);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_SENDER_PORT, destinationEmailInfo.Port.ToString());
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_SENDER_ADDRESS, destinationEmailInfo.SenderMA.Value);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_SENDER_LOGIN, destinationEmailInfo.Login);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_SENDER_PASS, destinationEmailInfo.Password);
            rootElm.AppendChild(elmChild);
            rootElm = elmChild;

            elmChild = doc.CreateElement(EmailInfoXML.ELM_RECIPIENT);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_RECIPIENT_ADDRESS, destinationEmailInfo.RecipientMA.Value);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_MESSAGE_SUBJECT, destinationEmailInfo.MsgSubject);
            EmailInfoXML.addAttribute(doc, elmChild, EmailInfoXML.ATTR_MESSAGE_FILENAME, destinationEmailInfo.MsgFileName);
            rootElm.AppendChild(elmChild);
            rootElm = elmChild;

            // The body is stored as a text child of recipient, which parseEmailInfoElm reads back
            // through InnerText.
            XmlNode xnChild = doc.CreateNode(XmlNodeType.Text, "message", null);
            xnChild.Value = destinationEmailInfo.MsgBody;
            rootElm.AppendChild(xnChild);
        }

        private static void addAttribute(XmlDocument doc, XmlElement xmlElement, String attrName, String attrValue)
        {
            XmlAttribute xmlAttr = doc.CreateAttribute(attrName);
            xmlAttr.Value = attrValue;
            xmlElement.Attributes.Append(xmlAttr);
        }

        /// <summary>
        /// Turns the empty string that GetAttribute gives for a missing attribute into null and
        /// returns any other value unchanged.
        /// </summary>
        private static String validateAttribute(String attribute, XmlElement xmlElement)
        {
            String attrValue = xmlElement.GetAttribute(attribute);
            if (String.IsNullOrEmpty(attrValue))
                return null;

            return attrValue;
        }
    }
}
