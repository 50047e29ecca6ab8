// Stand-in for the licence server that DrariVo's web-service client (005_DrariVo/src/remotehost,
// LeoStarActivationService) calls for registration and activation. It is not the real server:
// it listens on this machine only (the client's Url setting, Properties/Settings, points here)
// and refuses every call. Each SOAP operation is answered with its result "Error", the answer
// that the client's screens treat as a refusal. It grants no licence and holds no keys.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs.ActivationService
{
    public sealed class RefusingActivationServer : IDisposable
    {
        /// <summary>The address that DrariVo's Url setting names.</summary>
        public const string Prefix = "http://127.0.0.1:58431/ActivationWebService/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread worker;

        public RefusingActivationServer()
        {
            listener.Prefixes.Add(Prefix);
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // SOAPAction is "http://tempuri.org/<operation>", quoted.
                string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                string operation = action.Substring(action.LastIndexOf('/') + 1);
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    reader.ReadToEnd();
                string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                    + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<" + operation + "Response xmlns=\"http://tempuri.org/\"><" + operation + "Result>Error</" + operation + "Result></" + operation + "Response>"
                    + "</soap:Body></soap:Envelope>";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
