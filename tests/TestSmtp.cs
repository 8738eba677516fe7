/*
 * Serves exactly one SMTP connection on the loopback address for mail tests. The constructor binds
 * the first free port from 2525 upward and starts a background thread. That thread greets the
 * client, advertises only CRAM-MD5, records the user name from the AUTH answer and the message
 * text from DATA, then stops listening after QUIT or a closed connection. Tests read Port to set
 * up the sender and poll Data, which is volatile because the server thread writes it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace tests
{
    /// <summary>A one-message SMTP server on 127.0.0.1 that offers CRAM-MD5 and keeps what it receives.</summary>
    class TestSmtp
    {
        readonly TcpListener listener;
        public readonly int Port = 2525;
        public volatile string Data;
        public string AuthUser;

        public TestSmtp()
        {
            // the list's port is a short, so one below 32768 is taken
            while (true)
            {
                try
                {
                    listener = new TcpListener(IPAddress.Loopback, Port);
                    listener.Start();
                    break;
                }
                catch (SocketException)
                {
                    // A port already in use throws, so the next one up is tried.
                    Port++;
                }
            }
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            using (TcpClient c = listener.AcceptTcpClient())
            {
                StreamReader r = new StreamReader(c.GetStream());
                StreamWriter w = new StreamWriter(c.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                w.WriteLine("220 test");
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    string cmd = line.ToUpperInvariant();
                    if (cmd.StartsWith("EHLO"))
                    {
                        w.WriteLine("250-test");
                        w.WriteLine("250 AUTH CRAM-MD5");
                    }
                    else if (cmd.StartsWith("AUTH CRAM-MD5"))
                    {
                        // The challenge is fixed and is sent base64-encoded.
                        w.WriteLine("334 " + Convert.ToBase64String(Encoding.ASCII.GetBytes("<1.2@test>")));
                        // The client's answer decodes to a user name, a space and a digest; only
                        // the name is kept, and the digest is not checked.
                        AuthUser = Encoding.ASCII.GetString(Convert.FromBase64String(r.ReadLine())).Split(' ')[0];
                        w.WriteLine("235 ok");
                    }
                    else if (cmd == "DATA")
                    {
                        w.WriteLine("354 go");
                        StringBuilder sb = new StringBuilder();
                        // Body lines are collected until a line holding a single dot, each ended
                        // again with CRLF.
                        while ((line = r.ReadLine()) != ".")
                        {
                            sb.Append(line).Append("\r\n");
                        }
                        w.WriteLine("250 ok");
                        // Data is set only once the whole body is in, so a test polling for
                        // non-null sees the full message.
                        Data = sb.ToString();
                    }
                    else if (cmd == "QUIT")
                    {
                        w.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        // Any other command, such as MAIL FROM or RCPT TO, is simply accepted.
                        w.WriteLine("250 ok");
                    }
                }
            }
            // After the one session the listener is stopped, so later connections are refused.
            listener.Stop();
        }
    }
}
