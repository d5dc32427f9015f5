using System;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace RenreTro.Web.Host
{
    /// <summary>
    /// A plain stand-in for IIS (a host program, not rebuilt): hosts the web app folder as IIS would, an ASP.NET
    /// application domain for the folder and an HttpListener on 127.0.0.1 whose requests are handed to ASP.NET.
    /// Usage: RenreTro.Web.Host.exe [port] [web app folder]; the folder defaults to the parent of bin.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string appDir = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            // As under IIS, the application's base directory ends with a separator: the back end appends its folders
            // to it (AlertServiceManagement's "Download\NotificationChannels\Dll\").
            appDir = appDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Mono compiles the views into a temp folder named after the app folder, and empties it at start; the
            // port in its name keeps two hosts of one folder (a test's and a user's) from wiping each other's views.
            Environment.SetEnvironmentVariable("__MONO_DOMAIN_ID_SUFFIX", "-" + port);
            var host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", appDir);
            host.Listen("http://127.0.0.1:" + port + "/");
        }
    }

    /// <summary>Runs inside the ASP.NET application domain.</summary>
    public class AspNetHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;

        public void Listen(string prefix)
        {
            HttpApplication.RegisterModule(typeof(BasicSignIn));
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Serving " + HttpRuntime.AppDomainAppPath + " at " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // HttpListener answers a POST or PUT without a length itself (411); as under IIS, no application sees it.
                if ((context.Request.HttpMethod == "POST" || context.Request.HttpMethod == "PUT")
                    && context.Request.Headers["Content-Length"] == null && context.Request.Headers["Transfer-Encoding"] == null)
                    continue;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    var request = new ListenerWorkerRequest(context);
                    if (request.Unreadable)
                    {
                        context.Response.StatusCode = 400;
                        context.Response.Close();
                    }
                    else
                        HttpRuntime.ProcessRequest(request);
                });
            }
        }
    }

    /// <summary>One HttpListener request as ASP.NET sees it.</summary>
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly string filePath;
        private readonly string pathInfo;
        private readonly byte[] body;
        private readonly string contentType;
        private readonly MemoryStream output = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath, context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            string path = context.Request.Url.AbsolutePath;
            // A dot in a folder name (Services.REST) hides where the file ends; the service file does.
            int svc = path.IndexOf(".svc/", StringComparison.OrdinalIgnoreCase);
            filePath = svc < 0 ? path : path.Substring(0, svc + 4);
            pathInfo = svc < 0 ? string.Empty : path.Substring(svc + 4);
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            // Mono's WCF throws where nothing catches it when it cannot read a request to a .svc (an empty JSON body, a
            // missing or unknown Content-Type): that request is never answered, nor is any later one to the service.
            // WCF under IIS reads an empty body as a message without body; Mono's reads an untyped body as raw, so an
            // empty one goes on untyped. A body of a type that WCF cannot read gets 400 from the host.
            contentType = context.Request.ContentType;
            if (filePath.EndsWith(".svc", StringComparison.OrdinalIgnoreCase))
            {
                if (body.Length == 0)
                    contentType = "application/octet-stream";
                else
                    try
                    {
                        Encoding.GetEncoding(new ContentType(contentType ?? string.Empty).CharSet ?? "utf-8");
                    }
                    catch (Exception e) when (e is ArgumentException || e is FormatException)
                    {
                        Unreadable = true;
                    }
            }
        }

        /// <summary>A request to a service whose body WCF cannot read.</summary>
        public bool Unreadable { get; }

        public override string GetUriPath() => context.Request.Url.AbsolutePath;
        public override string GetFilePath() => filePath;
        public override string GetPathInfo() => pathInfo;
        public override string GetFilePathTranslated() =>
            Path.Combine(HttpRuntime.AppDomainAppPath, filePath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        public override string GetRawUrl() => context.Request.RawUrl;
        public override string GetQueryString() => context.Request.Url.Query.TrimStart('?');
        public override string GetHttpVerbName() => context.Request.HttpMethod;
        public override string GetHttpVersion() => "HTTP/" + context.Request.ProtocolVersion;
        public override string GetRemoteAddress() => context.Request.RemoteEndPoint.Address.ToString();
        public override int GetRemotePort() => context.Request.RemoteEndPoint.Port;
        public override string GetLocalAddress() => context.Request.LocalEndPoint.Address.ToString();
        public override int GetLocalPort() => context.Request.LocalEndPoint.Port;
        public override string GetServerName() => context.Request.Url.Host;

        public override string GetKnownRequestHeader(int index) =>
            index == HeaderContentType ? contentType : context.Request.Headers[GetKnownRequestHeaderName(index)];
        public override string GetUnknownRequestHeader(string name) => context.Request.Headers[name];
        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in context.Request.Headers.AllKeys)
                if (GetKnownRequestHeaderIndex(name) < 0)
                    headers.Add(new[] { name, context.Request.Headers[name] });
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => body;
        public override int GetPreloadedEntityBodyLength() => body.Length;
        public override int GetTotalEntityBodyLength() => body.Length;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) =>
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // HttpListener writes the length and framing headers itself.
            if (name == "Content-Length" || name == "Transfer-Encoding" || name == "Connection" || name == "Keep-Alive")
                return;
            if (name == "Content-Type")
                context.Response.ContentType = value;
            else
                context.Response.AddHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) => output.Write(data, 0, length);

        // A static file of the folder (ASP.NET's static file handler sends it so), from offset on: length bytes, or all
        // when the length is not given.
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] data = File.ReadAllBytes(filename);
            output.Write(data, (int)offset, (int)(length < 0 ? data.Length - offset : length));
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            context.Response.ContentLength64 = output.Length;
            output.WriteTo(context.Response.OutputStream);
            context.Response.OutputStream.Close();
        }
    }
}
