/*
 * Declares an empty internal class, visible only inside this assembly.
 */
using System.Runtime.Serialization;
using GaltaFen.DataContract.Infringements;

namespace GaltaFen.DataContract.CommonProperties
{
    internal class InfringementInfo
    {
    }
}
