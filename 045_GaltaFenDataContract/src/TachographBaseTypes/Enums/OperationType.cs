/*
 * Byte-backed kind of operation; 3 is load and unload together, and zero is RFU, the default.
 */
namespace GaltaFen.DataContract.TachographBaseTypes.Enums
{
    public enum OperationType : byte
    {
        RFU = 0,
        Load = 1,
        Unload = 2,
        LoadAndUnload = 3
    }
}
