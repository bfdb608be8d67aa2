/*
 * Byte-backed kind of load; zero is undefined, so a default value reads as undefined.
 */
namespace GaltaFen.DataContract.TachographBaseTypes.Enums
{
    public enum LoadType: byte
    {
        UndefinedLoadType = 0,
        Goods = 1,
        Passengers = 2,
    }
}
