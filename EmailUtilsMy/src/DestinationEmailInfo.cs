/*
 * Holds the SMTP settings and one message's sender, recipient, subject, body and attachment name.
 * setAllData stores the login, password, server, port and both addresses in one call. For each
 * entry that is empty, or for an address that does not parse, it appends that entry's label
 * constant to a string builder, and the caller treats an empty result as success. Active and
 * Filled start false and are set by callers.
 */
using System.Text;
using Higuchi.Net.Mail;
namespace EmailUtilsMy
{
    public class DestinationEmailInfo
    {
        /// <summary>
        /// The STR_ constants are the labels setAllData appends for failing entries. They are
        /// joined with no separator, so a missing login and a bad sender address give STR_LOGIN
        /// immediately followed by STR_SENDER.
        /// </summary>
        public const string STR_LOGIN = "uživatelksé jméno";
        public const string STR_PASSWD = "heslo";
        public const string STR_SENDER = "emailová adresa odesilatele";
        public const string STR_RECIPIENT = "emailová adresa příjemce";
        public const string STR_SMTP_SERVER = "smtp server";

        private MailAddress senderMA;
        private MailAddress recipientMA;

        private string smtpServer;
        /// <summary>
        /// Public field that defaults to 25; setAllData overwrites it with no range check.
        /// </summary>
        public short Port = 25;
        private string login;
        private string password;
        private string msgSubject;
        private string msgBody;
        private string msgFileName;

        /// <summary>
        /// EmailInfoXML sets Active from the enabled attribute and Filled from the filled
        /// attribute, and there Filled decides whether missing entries are reported.
        /// </summary>
        private bool active;
        private bool filled;

        public MailAddress SenderMA
        {
            get { return senderMA; }
            set { senderMA = value; }
        }

        public MailAddress RecipientMA
        {
            get { return recipientMA; }
            set { recipientMA = value; }
        }

        public string SmtpServer
        {
            get { return smtpServer; }
            set { smtpServer = value; }
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string MsgSubject
        {
            get { return msgSubject; }
            set { msgSubject = value; }
        }

        public string MsgBody
        {
            get { return msgBody; }
            set { msgBody = value; }
        }

        public string MsgFileName
        {
            get { return msgFileName; }
            set { msgFileName = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public bool Filled
        {
            get { return filled; }
            set { filled = value; }
        }

        public DestinationEmailInfo()
        {
            this.Active = false;
            this.Filled = false;
        }

        /// <summary>
        /// Returns an empty string when every entry is present and both addresses parse. Otherwise
        /// it returns the concatenated names of the failing entries. Values are stored even when
        /// they fail, and an address that fails is stored as null. port and domain are not
        /// validated; the port is stored, the domain is not.
        /// </summary>
        public string setAllData(string login, string pass, string smtpServer, short port, string domain, string msgFrom, string msgTo)
        {
            StringBuilder resultSB = new StringBuilder();
            this.Login = login;
            // Each value is assigned before it is checked, so an empty entry still overwrites the
            // previous setting.
            this.validateValue(resultSB, login, DestinationEmailInfo.STR_LOGIN);
            this.Password = pass;
            this.validateValue(resultSB, pass, DestinationEmailInfo.STR_PASSWD);
            this.SmtpServer = smtpServer;
            this.validateValue(resultSB, smtpServer, DestinationEmailInfo.STR_SMTP_SERVER);
            this.Port = port;
            // The address results are assigned directly, so an address that fails replaces the
            // previous one with null.
            this.SenderMA = this.validateEmailAddress(resultSB, msgFrom, DestinationEmailInfo.STR_SENDER);
            this.RecipientMA = this.validateEmailAddress(resultSB, msgTo, DestinationEmailInfo.STR_RECIPIENT);

            return resultSB.ToString();// empty result string means OK
        }

        private void validateValue(StringBuilder resultSB, string value, string msg)
        {
            if (string.IsNullOrEmpty(value))
            {
                resultSB.Append(msg);
            }
        }

        private MailAddress validateEmailAddress(StringBuilder resultSB, string value, string msg)
        {
            MailAddress ma = null;
            // The || short-circuits, so an empty value is reported without trying to parse it;
            // otherwise ma receives the parse result, and a null result is reported.
            if (string.IsNullOrEmpty(value) || null == (ma = this.setMailAddress(value)))
            {
                resultSB.Append(msg);
            }
            return ma;
        }

        private MailAddress setMailAddress(string value)
        {
            // Any exception from the MailAddress constructor is swallowed and becomes null, which
            // is the only failure signal callers get.
            MailAddress ma;
            try
            {
                ma = new MailAddress(value);
            }
            catch
            {
                ma = null;
            }
            return ma;
        }

        public string validateInfo()
        {
            return null;
        }

    }
}
