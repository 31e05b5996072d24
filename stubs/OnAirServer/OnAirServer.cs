// Small replacement of the sermon server's on-air service (http://sermonserver.example/WebServices/OnairJsonService.aspx):
// answers that path with {"State":"…","ReturnCode":"S","ReturnMessage":""}, State "2" while the broadcast is live.
// It listens on 127.0.0.1 and takes a request line with an absolute URL too, so the phone reaches it as its HTTP proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace OnAirServer
{
    public class OnAirService
    {
        public const string ServicePath = "/WebServices/OnairJsonService.aspx";

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>The broadcast state the service answers ("2": on air).</summary>
        public string State { get; set; }

        public OnAirService(string state)
        {
            State = state;
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            Task.Run(Accept);
        }

        public void Stop()
        {
            listener.Stop();
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(client));
            }
        }

        void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                int length = 0;
                string header;
                while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(header.Substring(15).Trim());
                reader.ReadBlock(new char[length], 0, length);
                string target = request.Length > 1 ? request[1] : "";
                bool found = (target.StartsWith("/") ? target : new Uri(target).AbsolutePath) == ServicePath;
                string body = found ? "{\"State\":\"" + State + "\",\"ReturnCode\":\"S\",\"ReturnMessage\":\"\"}" : "Not Found";
                byte[] content = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(content);
            }
        }

        /// <summary>dotnet run --project stubs/OnAirServer -- [STATE]: serves until stopped; prints its port.</summary>
        static void Main(string[] args)
        {
            OnAirService service = new OnAirService(args.Length > 0 ? args[0] : "2");
            service.Start();
            Console.WriteLine(service.Port);
            Console.Out.Flush();
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
