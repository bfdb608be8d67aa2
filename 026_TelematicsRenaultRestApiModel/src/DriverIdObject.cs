using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Written (not in the repository): the driver's identification in a driver time answer. No code reads its members, so it has none.
    /// </summary>
    [DataContract]
    public class DriverIdObject
    {
    }
}
