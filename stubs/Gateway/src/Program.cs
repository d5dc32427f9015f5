// Stand-in for the messaging and licence gateway (an online SMS and licence service) that 032's GatewayApiHelper
// calls over HTTP: the program's start and its HTTP listener.
//   mono Gateway.exe <port>        serves http://127.0.0.1:<port>/ ; the gateway setting's url points at it
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Gateway
{
    static class Program
    {
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Gateway.exe <port>");
                return 2;
            }
            var gateway = new Gateway();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Gateway stand-in listening on http://127.0.0.1:" + port);
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(gateway, context));
            }
        }

        static void Serve(Gateway gateway, HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                string body = null;
                if (request.HasEntityBody)
                {
                    using (var reader = new StreamReader(request.InputStream, Utf8))
                        body = reader.ReadToEnd();
                }
                int status;
                string reply = gateway.Handle(request.HttpMethod, request.Url.AbsolutePath, request.Headers["SELVETRO-USERKEY"],
                    request.Headers["SELVETRO-SECRETKEY"], body, out status);
                response.StatusCode = status;
                if (reply != null)
                {
                    // No byte order mark: the caller decodes the reply as ASCII before parsing it.
                    byte[] bytes = Utf8.GetBytes(reply);
                    response.ContentType = "text/xml; charset=utf-8";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }
    }
}
