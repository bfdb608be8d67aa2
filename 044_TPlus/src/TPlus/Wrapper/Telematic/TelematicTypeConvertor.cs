/*
 * Lists every TelematicType value except Unknown and AviloExport as SettingType items. Each item
 * pairs the enum member's name with its numeric value cast to short, in the order Enum.GetValues
 * returns them.
 */
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract.Telematic;
using GaltaFen.DataContract.Telematic.Enums;

namespace TPlus.Wrapper.Telematic
{
    public class TelematicTypeConvertor
    {
        public List<SettingType> GetSettingTypes()
        {
            var telematicTypes = new List<SettingType>();
            foreach (TelematicType value in
                System.Enum.GetValues(typeof(TelematicType)).Cast<TelematicType>())
            {
                switch (value)
                {
                    // continue skips to the next enum value, so these two types never reach the
                    // list.
                    case TelematicType.Unknown:
                    case TelematicType.AviloExport:
                        //do not add this telematic type to telematic types list
                        continue;
                }

                telematicTypes.Add(new SettingType() {
                    Text = System.Enum.GetName(typeof(TelematicType), value),
                    Value = (short)value
                });
            }
                
            return telematicTypes;
        }
    }
}
