/*
 * Sends email over SMTP, driven by a settings object, through one lazily created instance. Each
 * send builds a new SmtpClient and SmtpMessage from a DestinationEmailInfo, then hands both to
 * sendEmailRetrying. A real send attaches the data as a content with a zip file name, while a test
 * send only marks the subject. The static helpers parse address strings into MailAddress values on
 * the settings object and read them back, with null meaning invalid or unset.
 */
using System;
using Higuchi.Net.Mail;
using Higuchi.Net.Smtp;

namespace EmailUtilsMy
{
    public class EmailSend
    {
        private static EmailSend instance = null;
        private DestinationEmailInfo destinationEmailInfo = null;

        public static EmailSend Instance
        {
            get 
            {
                // The instance is created on first access and reused after that.
                if (instance == null)
                {
                    instance = new EmailSend();
                }
                return EmailSend.instance; 
            }
        }

        private EmailSend()
        {

        }

        /// <summary>
        /// Sends to the stored destinationEmailInfo and returns the send result; false when no
        /// destination is stored, as nothing in this class assigns one.
        /// </summary>
        public bool sendEmail(byte[] data)
        {
            return this.destinationEmailInfo != null && this.sendEmail(this.destinationEmailInfo, data);
        }

        public bool sendTestEmail(DestinationEmailInfo destinationEmailInfo)
        {
            SmtpClient smtpClient = this.setSmtpClient(destinationEmailInfo);
            SmtpMessage smtpMessage = this.setSmtpMessage(destinationEmailInfo);

            // The suffix is appended, so the subject "Readings" is sent as "Readings - test
            // email"; no attachment is added.
            smtpMessage.Subject += " - test email";

            return this.sendEmailRetrying(smtpMessage, smtpClient, 0);
        }

        public bool sendEmail(DestinationEmailInfo destinationEmailInfo, byte[] data)
        {
            SmtpClient smtpClient = this.setSmtpClient(destinationEmailInfo);
            SmtpMessage smtpMessage = this.setSmtpMessage(destinationEmailInfo);

            this.addContentToMessage(smtpMessage, data);

            return this.sendEmailRetrying(smtpMessage, smtpClient, 0);
        }

        private SmtpClient setSmtpClient(DestinationEmailInfo destinationEmailInfo)
        {
            SmtpClient res = new SmtpClient();
            res.ServerName = destinationEmailInfo.SmtpServer;
            res.Port = destinationEmailInfo.Port;
            // Uses a plain connection without SSL and authenticates with CRAM-MD5, using the
            // stored login and password.
            res.Ssl = false;
            res.UserName = destinationEmailInfo.Login;
            res.Password = destinationEmailInfo.Password;
            res.AuthenticateMode = SmtpAuthenticateMode.CramMD5;

            return res;
        }

        private SmtpMessage setSmtpMessage(DestinationEmailInfo destinationEmailInfo)
        {
            SmtpMessage res = new SmtpMessage();
            res.Subject = destinationEmailInfo.MsgSubject;
            res.BodyText = destinationEmailInfo.MsgBody;
            // SenderMA.Value is read and RecipientMA is added directly, so both addresses must be
            // set before any send.
            res.From = destinationEmailInfo.SenderMA.Value;
            res.To.Add(destinationEmailInfo.RecipientMA);

            return res;
        }

        private void addContentToMessage(SmtpMessage smtpMessage, byte[] data)
        {
            SmtpContent smtpContent = new SmtpContent();
            // The name holds the day, month, four-digit year and hour, separated by underscores,
            // so two sends within the same hour carry the same attachment name.
            smtpContent.FileName = "odecty_" + string.Format("{0:dd_MM_yyyy_HH}", DateTime.Now) + ".zip";
            smtpContent.LoadData(data);
            smtpMessage.Contents.Add(smtpContent);
        }

        /// <summary>
        /// Only an exception triggers a retry; a result with SendSuccessful false is returned as it
        /// is. Depths 0 through 3 allow at most four attempts with the same client and message,
        /// after which false is returned.
        /// </summary>
        private bool sendEmailRetrying(SmtpMessage sm, SmtpClient sc, int currentRecursionDepth)
        {
            try
            {
                SendMailResult smr = sc.SendMail(sm);
                return smr.SendSuccessful; 
            }
            catch (Exception e)
            {
                if (currentRecursionDepth < 3)
                {
                    return this.sendEmailRetrying(sm, sc, currentRecursionDepth + 1);
                }
            }
            return false;
        }

        public static bool setSenderEmailAddress(DestinationEmailInfo destinationEmailInfo, string emailAddress)
        {
            // The assignment happens even on failure, so an invalid address overwrites the
            // previous one with null; the bool reports whether parsing succeeded.
            return null != (destinationEmailInfo.SenderMA = EmailSend.testValidEmailAddress(destinationEmailInfo, emailAddress));
        }

        public static bool setRecipientEmailAddress(DestinationEmailInfo destinationEmailInfo, string emailAddress)
        {
            return null != (destinationEmailInfo.RecipientMA = EmailSend.testValidEmailAddress(destinationEmailInfo, emailAddress));
        }

        public static MailAddress testValidEmailAddress(DestinationEmailInfo destinationEmailInfo, string emailAddress)
        {
            MailAddress res;
            try
            {
                // Returns the parsed address, or null when the MailAddress constructor throws for
                // any reason.
                res = new MailAddress(emailAddress);
            }
            catch (Exception)
            {
                res = null;
            }
            return res;
        }

        /// <summary>
        /// Runs the same constructor check but returns only whether the string was accepted.
        /// </summary>
        public static bool testValidEmailAddress(string emailAddress)
        {
            bool res;
            try
            {
                new MailAddress(emailAddress);
                res = true;
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }

        public static string getSenderEmailAddressValue(DestinationEmailInfo destinationEmailInfo)
        {
            // Returns null instead of throwing when the address is unset; the recipient getter
            // below works the same way.
            return destinationEmailInfo.SenderMA != null ? destinationEmailInfo.SenderMA.Value : null;
        }

        public static string getRecipientEmailAddressValue(DestinationEmailInfo destinationEmailInfo)
        {
            return destinationEmailInfo.RecipientMA != null ? destinationEmailInfo.RecipientMA.Value : null;
        }

    }
}
