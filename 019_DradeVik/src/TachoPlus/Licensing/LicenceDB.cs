/*
 * A Licenceing subclass with three static methods taking a licence with an index, nothing, or a
 * LicenceCollection; their bodies are empty, so calls have no effect.
 */
using TachoPlus.Licensing.GetServer;
using TachoPlus.Properties;
using TachoPlus.Licensing.myTahos.Core;
using TachoPlus.Licensing.myTahos.Core.DataObject;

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
