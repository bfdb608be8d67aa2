namespace TachoPlus.Telematics
{
    /// <summary>
    /// Body of the LOSTnFOUND rest/track/login request; the lower-case names are the JSON names.
    /// </summary>
    public class Login
    {
        public string apptype { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string language { get; set; }
    }

    /// <summary>
    /// One entry of the LOSTnFOUND rest/ddd file list: the file's running index and its name.
    /// </summary>
    public class LostNFoundDDDBase
    {
        public long Idx { get; set; }
        public string File { get; set; }
    }
}
