// Stand-in for the two web services the game calls: the licence API (LicenceServer, which always
// refuses) and the course-files bucket (CourseFilesServer, which serves a folder's files by path,
// ignoring the presigned query string). Plain HTTP/1.1 on 127.0.0.1, one request per connection.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public abstract class StandInServer : IDisposable
    {
        TcpListener listener;

        public int Port { get; private set; }
        public string Url => "http://127.0.0.1:" + Port + "/";

        // Starts listening on a free port of 127.0.0.1.
        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            TcpListener l = listener;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
                    Task.Run(() => Serve(c));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener?.Stop();
        public void Dispose() => Stop();

        // Answers a request for the path (query string removed, URL-decoded) with a status, body and type.
        protected abstract (int status, byte[] body, string type) Answer(string method, string path);

        void Serve(TcpClient c)
        {
            using (c)
            using (NetworkStream s = c.GetStream())
            {
                byte[] buf = new byte[8192];
                var head = new StringBuilder();
                int end;
                while ((end = head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal)) < 0)
                {
                    int n = s.Read(buf, 0, buf.Length);
                    if (n == 0) return;
                    head.Append(Encoding.Latin1.GetString(buf, 0, n));
                }
                string[] lines = head.ToString(0, end).Split("\r\n");
                string[] first = lines[0].Split(' ');
                string length = lines.Skip(1).Where(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(h => h.Substring(15).Trim()).FirstOrDefault();
                long left = (length == null ? 0 : long.Parse(length)) - (head.Length - end - 4);
                while (left > 0)
                {
                    int n = s.Read(buf, 0, (int)Math.Min(buf.Length, left));
                    if (n == 0) break;
                    left -= n;
                }
                (int status, byte[] body, string type) = Answer(first[0], Uri.UnescapeDataString(first[1].Split('?')[0]));
                string reason = status == 200 ? "OK" : "Not Found";
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type +
                    "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                s.Write(header, 0, header.Length);
                s.Write(body, 0, body.Length);
            }
        }
    }

    public class LicenceServer : StandInServer
    {
        protected override (int, byte[], string) Answer(string method, string path) =>
            (200, Encoding.UTF8.GetBytes("{\"status\":\"KO\"}"), "application/json");
    }

    public class CourseFilesServer : StandInServer
    {
        public string Folder { get; }

        public CourseFilesServer(string folder) { Folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(folder)); }

        /// <summary>
        /// The path comes without its query string, so a presigned URL's signature and expiry are
        /// never checked here; S3 refuses a request whose signature is wrong or has expired.
        /// </summary>
        protected override (int, byte[], string) Answer(string method, string path)
        {
            string file = Path.GetFullPath(Path.Combine(Folder, path.TrimStart('/')));
            if (!file.StartsWith(Folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                return (404, Encoding.UTF8.GetBytes("Not Found"), "text/plain");
            return (200, File.ReadAllBytes(file), "application/octet-stream");
        }
    }
}
