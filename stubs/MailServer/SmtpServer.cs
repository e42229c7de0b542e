// Stand-in for the mail (SMTP) server that the school configures in tblConfigEmailServer; no mail server is part of this
// code. netDumbster's fake SMTP server accepts the messages sent to it, and each one is kept as a .eml file in a folder
// instead of being delivered:  mono MailServer.exe <port> <folder>
using System;
using System.IO;
using System.Threading;
using netDumbster.smtp;

namespace MailServer
{
    public class SmtpServer : IDisposable
    {
        private readonly SimpleSmtpServer _server;

        /// <summary>Port 0: a free port, which <see cref="Port"/> tells.</summary>
        public SmtpServer(int port, string folder)
        {
            Directory.CreateDirectory(folder);
            _server = port == 0 ? SimpleSmtpServer.Start() : SimpleSmtpServer.Start(port);
            _server.MessageReceived += (sender, e) =>
                File.WriteAllText(Path.Combine(folder, DateTime.Now.Ticks + "-" + Guid.NewGuid().ToString("N") + ".eml"), e.Message.Data);
        }

        public int Port
        {
            get { return _server.Configuration.Port; }
        }

        public static void Main(string[] args)
        {
            using (new SmtpServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("SMTP on 127.0.0.1:" + args[0] + ", messages kept in " + args[1] + "; runs until stopped (Ctrl-C).");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _server.Stop();
        }
    }
}
