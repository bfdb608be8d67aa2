// Stand-in for the licence/version web service that 031's SOAP client DradeVik.Tplus.supreg.registration calls
// (LicenceRegistration: registration, validation, version authorization, version check, support dates). The real
// service can't be had here. This one answers every operation of that client on this machine and ALWAYS refuses:
// it knows no licence, so each answer carries the operation's result false and, where the operation has one, the
// error code 14 ("licence not valid" in FormLicence); a version check finds no newer version. No release number,
// key or date is ever given out.
// Start: mono stubs/LicenceService/bin/Debug/net48/LicenceService.exe [port]   (default 8731; Ctrl+C ends it)
// and point the setting Tplus_Common_supreg_registration (TachoPlus.Personal.exe.config, applicationSettings of
// DradeVik.Tplus.Properties.Settings) at http://localhost:<port>/registration.asmx.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LicenceService
{
    public sealed class LicenceServiceStandIn : IDisposable
    {
        /// <summary>The error code the registration and validation answers carry: the licence is not valid.</summary>
        public const int NotValid = 14;

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        /// <summary>The operations asked for, in order (for a look at what the client sent).</summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Requests = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public string Url { get; }

        public LicenceServiceStandIn(int port)
        {
            Url = "http://localhost:" + port + "/registration.asmx";
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception) { context.Response.StatusCode = 500; context.Response.Close(); }
            }
        }

        /// <summary>
        /// Reads the operation element of the SOAP body and answers it with its response element (same name plus
        /// "Response", same namespace): the result false, and the error code NotValid for the operations that
        /// return one.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            XElement operation = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
            string name = operation.Name.LocalName;
            Requests.Enqueue(name);

            XNamespace ns = operation.Name.Namespace;
            var response = new XElement(ns + (name + "Response"), new XElement(ns + (name + "Result"), "false"));
            if (name.StartsWith("Register") || name.StartsWith("ValidateLicense") || name.StartsWith("GetVersionAuthorizationKey"))
                response.Add(new XElement(ns + "errorcode", NotValid));
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", response)));

            byte[] bytes = Encoding.UTF8.GetBytes(envelope.Declaration + envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            _listener.Abort();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            using (var service = new LicenceServiceStandIn(port))
            {
                Console.WriteLine("licence service stand-in (always refuses): " + service.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
