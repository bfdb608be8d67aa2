/*
 * A Licenceing subclass with three static methods taking a licence with an index, nothing, or a
 * LicenceCollection; their bodies are empty, so calls have no effect.
 */
using TachoPlus.Properties;

namespace TachoPlus.Licensing
{
    internal class LicenceDB : Licenceing
    {
        public static void SaveLicenceToDatabase(Licence lic, int index)
        {
        }
        public static void CreateLicenceATable()
        {
        }
        public static void ReadFromDatabase(LicenceCollection licenceList)
        {
        }

    }

}
