/*
 * Holds three SQL condition fragments, one each for groups, drivers and vehicles, each starting as
 * the predicate " 1=0 ", which on its own matches no row.
 */
namespace TachoPlus.SharedControls
{
    public class CheckConditions
    {
        public CheckConditions()
        {
            GroupConditions = new System.Text.StringBuilder(" 1=0 ");
            DriverConditions = new System.Text.StringBuilder(" 1=0 ");
            VehicleConditions = new System.Text.StringBuilder(" 1=0 ");
        }
        
        public System.Text.StringBuilder GroupConditions { get; set; }

        public System.Text.StringBuilder DriverConditions { get; set; }

        public System.Text.StringBuilder VehicleConditions { get; set; }
    }
}
