using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Written (not in the repository): one daily-time-journal activity in a driver time answer. No code reads its members, so it has none.
    /// </summary>
    [DataContract]
    public class DriverDtjActivityObject
    {
    }
}
