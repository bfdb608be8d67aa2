/*
 * Holds one vehicle row for lists, built either from a v_vehicles_tree query row such as
 * VehicleSet returns or from a Vehicle entity. The row constructor reads columns named after
 * Vehicle properties, trims whitespace and control characters from the registration number, and
 * falls back to DateTime.MaxValue when the end date cannot be converted. LongName and Alpha derive
 * display text from the label, and AddElements registers the same properties with a SelectionRule.
 */
using System;
using System.Data;
using System.Reflection;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Description of VehicleItem.
    /// </summary>
    public class VehicleItem
    {
        private long ixVehicle;
        private string labelling;
        private string regNumber;
        private bool isActive;
        private bool isReadOnly;
        private string groupName = String.Empty;
        private DateTime endDate;
        private int linkAccess;

        public VehicleItem(DataRow row)
        {
            labelling = (string)row[Util.GetColumnName(LabellingProp)];
            // Trim strips these characters only at the two ends of the text, not inside it.
            regNumber = ((string)row[Util.GetColumnName(RegistrationNumberProp)]).Trim(' ', '\t', '\0', '\x1', '\n', '\r', '\x8');
            ixVehicle = (long)row[Util.GetColumnName(IxVehicleProp)];
            isActive = (bool)row[Util.GetColumnName(IsActiveProp)];

            // Read by its literal column name, so the row must contain link_access; VehicleSet's
            // query supplies it as the minimum over the grouped rows.
            linkAccess = (int)row["link_access"];

            try
            {
                // MaxValue is set first so that a failed conversion, such as of a DBNull value,
                // which Convert.ToDateTime rejects with an exception, leaves the end date open.
                endDate = DateTime.MaxValue;
                endDate = Convert.ToDateTime(row[Util.GetColumnName(EndDateProp)]);
            }
            catch
            {
                ; // Ignore -- leave MaxValue.
            }

            isReadOnly = false;
        }

        public VehicleItem(Vehicle vehicle)
        {
            labelling = vehicle.Labelling;
            // The entity holds the registration number as bytes; VehicleSet.convert turns any byte
            // below 32 into '?' while building the text.
            regNumber = VehicleSet.convert(vehicle.RegistrationNumber);
            ixVehicle = vehicle.IxVehicle;
            isActive = vehicle.IsActive;
            endDate = vehicle.EndDate;
            isReadOnly = false;
            // No link access is known for an entity-built item, so -1 marks it as not recorded.
            linkAccess = -1;
        }


        public static void AddElements(SelectionRule selRule)
        {
            selRule.AddElement(LabellingProp);
            selRule.AddElement(RegistrationNumberProp);
            selRule.AddElement(IxVehicleProp);
            selRule.AddElement(IsActiveProp);
            selRule.AddElement(EndDateProp);
        }

        public long IxVehicle
        {
            get { return ixVehicle; }
        }
        public string Labelling
        {
            get { return labelling; }
        }
        public string RegistrationNumber
        {
            get { return regNumber; }
        }
        public bool IsActive
        {
            get { return isActive; }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        public string LongName
        {
            get {
                    string subname = labelling;

                    // Any end date before 2199-12-31 is appended after "  - " in short date
                    // format; MaxValue and later dates show the label alone.
                    if (endDate < new DateTime(2199, 12, 31))
                        subname += "  - " + endDate.ToShortDateString();
                    
                    return subname;
                }
        }

        /// <summary>
        /// Gets the action for vehicle access.
        /// </summary>
        /// <remarks>A value of -1 indicates that no value was recorded.</remarks>
        public int LinkAccess
        {
            get { return linkAccess; }
        }

        public string Alpha
        {
            // An empty label returns the empty string; otherwise the first character is returned
            // with its case unchanged.
            get { return labelling.Length <= 1 ? labelling : labelling.Substring(0, 1); }
        }

        public Vehicle ReadVehicle()
        {
            return VehicleSet.ReadVehicle(ixVehicle);
        }

        private static PropertyInfo IxVehicleProp = typeof(Vehicle).GetProperty("IxVehicle");
        private static PropertyInfo LabellingProp = typeof(Vehicle).GetProperty("Labelling");
        private static PropertyInfo RegistrationNumberProp = typeof(Vehicle).GetProperty("RegistrationNumber");
        private static PropertyInfo GroupNameProp = typeof(Vehicle).GetProperty("GroupName");
        private static PropertyInfo IsActiveProp = typeof(Vehicle).GetProperty("IsActive");
        private static PropertyInfo EndDateProp = typeof(Vehicle).GetProperty("EndDate");
    }
}
