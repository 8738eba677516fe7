// Stand-in for the outside SMTP library that EmailUtilsMy and app2 were written against
// (namespaces Higuchi.Net.Mail and Higuchi.Net.Smtp). Only the members the project calls are
// here; the sending itself is handed on to MailKit/MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Higuchi.Net.Mail
{
    /// <summary>An e-mail address; the constructor throws on a text that is no address.</summary>
    public class MailAddress
    {
        public MailAddress(string address)
        {
            Value = MailboxAddress.Parse(address).Address;
        }

        public string Value { get; private set; }
    }
}

namespace Higuchi.Net.Smtp
{
    using Higuchi.Net.Mail;

    public enum SmtpAuthenticateMode { None, Plain, Login, CramMD5 }

    public class SendMailResult
    {
        public bool SendSuccessful { get; set; }
    }

    public class SmtpContent
    {
        public string FileName { get; set; }
        public byte[] Data { get; private set; }

        public void LoadData(byte[] data)
        {
            Data = data;
        }
    }

    public class SmtpMessage
    {
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public string From { get; set; }
        public List<MailAddress> To { get; } = new List<MailAddress>();
        public List<SmtpContent> Contents { get; } = new List<SmtpContent>();
    }

    public class SmtpClient
    {
        public string ServerName { get; set; }
        public int Port { get; set; } = 25;
        public bool Ssl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public SmtpAuthenticateMode AuthenticateMode { get; set; }

        /// <summary>Sends the message; a failure of the server or the login throws.</summary>
        public SendMailResult SendMail(SmtpMessage message)
        {
            MimeMessage mime = new MimeMessage();
            mime.From.Add(MailboxAddress.Parse(message.From));
            foreach (MailAddress to in message.To)
                mime.To.Add(MailboxAddress.Parse(to.Value));
            mime.Subject = message.Subject ?? "";
            BodyBuilder body = new BodyBuilder { TextBody = message.BodyText ?? "" };
            foreach (SmtpContent content in message.Contents)
                body.Attachments.Add(content.FileName, content.Data);
            mime.Body = body.ToMessageBody();

            using (MailKit.Net.Smtp.SmtpClient client = new MailKit.Net.Smtp.SmtpClient())
            {
                client.Connect(ServerName, Port, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
                if (AuthenticateMode != SmtpAuthenticateMode.None && client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                {
                    if (AuthenticateMode == SmtpAuthenticateMode.CramMD5 && client.AuthenticationMechanisms.Contains("CRAM-MD5"))
                        client.Authenticate(new SaslMechanismCramMd5(UserName, Password));
                    else
                        client.Authenticate(UserName, Password);
                }
                client.Send(mime);
                client.Disconnect(true);
            }
            return new SendMailResult { SendSuccessful = true };
        }
    }
}
