/*
 * IsGen2 is true when the version's byte value is 2 or more, so higher values also count.
 */
namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public static class DataStructureExtension
    {
        public static bool IsGen2(this DataStructureVersion dataStructure)
        {
            const byte MinGen2 = 2;
            return (byte)dataStructure >= MinGen2;
        }
    }
}
