// Stand-in for the mail (SMTP) server that the school configures in tblConfigEmailServer; no mail server is part of this
// code. It accepts the messages sent to it (plain SMTP, no authentication or TLS) and keeps each one as a .eml file in a
// folder instead of delivering it:  mono MailServer.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MailServer
{
    public class SmtpServer : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly string _folder;

        public SmtpServer(int port, string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            using (new SmtpServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("SMTP on 127.0.0.1:" + args[0] + ", messages kept in " + args[1] + "; Enter stops.");
                Console.ReadLine();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Session(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost SMTP");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var message = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        File.WriteAllText(Path.Combine(_folder, DateTime.Now.Ticks + "-" + Guid.NewGuid().ToString("N") + ".eml"), message.ToString());
                        writer.WriteLine("250 OK");
                    }
                    else if (command == "QUIT")
                    {
                        writer.WriteLine("221 Bye");
                        return;
                    }
                    else
                        writer.WriteLine(command == "EHLO" || command == "HELO" || command == "MAIL" || command == "RCPT" || command == "RSET" || command == "NOOP"
                                         ? "250 OK" : "502 Command not implemented");
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
