/*
 * WorkshopCardCalibrationAddDataRecord (EF 0531 Calibration_Add_Data of Gen2v2 workshop cards,
 * Annex 1C): oldTimeValue (TimeReal) and vehicleIdentificationNumber (17 IA5), which tie it to its
 * calibration record, then byDefaultLoadType (1), calibrationCountry (NationNumeric, 1) and
 * calibrationCountryTimestamp (TimeReal): 27 bytes.
 */
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class WorkshopCardCalibrationAddDataRecord
    {
        public TimeReal OldTimeValue { get; }

        public string VehicleIdentificationNumber { get; }

        public LoadType ByDefaultLoadType { get; }

        public Nation CalibrationCountry { get; }

        public TimeReal CalibrationCountryTimestamp { get; }

        public WorkshopCardCalibrationAddDataRecord(IBsBuffer b)
        {
            OldTimeValue = new TimeReal(b);
            VehicleIdentificationNumber = new IA5_STRING(b, 17);
            ByDefaultLoadType = (LoadType)(byte)new INTEGER_U8(b);
            CalibrationCountry = (Nation)(byte)new INTEGER_U8(b);
            CalibrationCountryTimestamp = new TimeReal(b);
        }

        /// <summary>
        /// An unused entry: no old time value.
        /// </summary>
        public bool IsEmpty => OldTimeValue.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{OldTimeValue} {VehicleIdentificationNumber} {ByDefaultLoadType} {CalibrationCountry} {CalibrationCountryTimestamp}";
        }
    }
}
