using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TORRADOR.Tests
{
    /// <summary>
    /// A one-message SMTP server on 127.0.0.1: answers a plain session and hands back what DATA
    /// carried.
    /// </summary>
    public sealed class SmtpSink
    {
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);

        public int Port { get; private set; }

        public Task<string> Message { get; private set; }

        public SmtpSink()
        {
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Message = Task.Run(() => ReceiveOne());
        }

        private string ReceiveOne()
        {
            using (var client = m_listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var data = new StringBuilder();
                writer.WriteLine("220 sink ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var command = line.ToUpperInvariant();
                    if (command.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go ahead");
                        while ((line = reader.ReadLine()) != ".")
                        {
                            data.AppendLine(line);
                        }
                        writer.WriteLine("250 queued");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
                m_listener.Stop();
                return data.ToString();
            }
        }
    }
}
