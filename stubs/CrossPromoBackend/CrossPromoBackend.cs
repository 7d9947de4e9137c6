// Stands in for the cross-promotion backend that ParseManager asks for the games list (a remote server
// that cannot be had here): a small HTTP server on 127.0.0.1 that answers GET /games with the games-list
// JSON file (games.json beside this file, copied to the output). Point ParseManager.gamesListUrl at Url.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace CrossPromoBackend
{
    public class CrossPromoServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly string gamesFile;

        public int Port { get; private set; }

        // The games list's address.
        public string Url { get { return "http://127.0.0.1:" + Port + "/games"; } }

        // port 0 picks a free one; gamesFile defaults to the games.json shipped beside the code.
        public CrossPromoServer(int port = 0, string gamesFile = null)
        {
            Port = port;
            this.gamesFile = gamesFile ?? Path.Combine(AppContext.BaseDirectory, "CrossPromoBackend", "games.json");
        }

        public void Start()
        {
            if (Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                byte[] body = new byte[0];
                if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/games")
                {
                    body = Encoding.UTF8.GetBytes(File.ReadAllText(gamesFile));
                    context.Response.ContentType = "application/json";
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
