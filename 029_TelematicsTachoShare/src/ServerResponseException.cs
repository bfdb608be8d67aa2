/*
 * Carries a non-success HTTP status and the response body from the service. The base message stays
 * the default; the details sit in statusCode and content, which the serialisation constructor and
 * GetObjectData carry across serialisation.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace Telematics.TachoShare
{
    [Serializable]
    public class ServerResponseException : Exception, ISerializable
    {
        public HttpStatusCode statusCode { get; private set; }
        public string content { get; private set; }

        public ServerResponseException(HttpStatusCode statusCode, string content)
        {
            this.statusCode = statusCode;
            this.content = content;
        }

        protected ServerResponseException(SerializationInfo info,
         StreamingContext context) : base(info, context)
        {
            statusCode = (HttpStatusCode) info.GetValue("statusCode", typeof(HttpStatusCode));
            content = info.GetString("content");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("statusCode", statusCode);
            info.AddValue("content", content);
        }

        /// <summary>
        /// Follows inner exceptions to the innermost one. If that is a ServerResponseException it
        /// renders status number then body, so 404 with body "x" gives "404&gt; x"; otherwise it
        /// returns null, which callers use to pick a plainer log line.
        /// </summary>
        public static string Format(Exception exception)
        {
            Exception e = exception;
            while (e.InnerException != null) e = e.InnerException;
            switch (e)
            {
                case ServerResponseException serverResponseException:
                    return String.Format("{0}> {1}", (int) serverResponseException.statusCode, serverResponseException.content);
                default:
                    return null;
            }
        }
    }
}
