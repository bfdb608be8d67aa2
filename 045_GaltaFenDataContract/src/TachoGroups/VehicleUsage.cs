/*
 * Pairs a vehicle label and id with its count of days used.
 */
namespace GaltaFen.DataContract.TachoGroups
{
    public class VehicleUsage
    {
        public string Label { get; set; }
        public long VehicleID { get; set; }
        public int NumberOfDaysUsed { get; set; }
    }
}
