/*
 * Holds the HTTP verb names GET, POST and PUT as string constants.
 */
namespace GaltaFen.DataContract.Job
{
    public class HttpMethodType
    {
        public const string Get = "GET";
        public const string Post = "POST";
        public const string Put = "PUT";
    }
}
