/*
 * Parses a raw byte array into a node tree when constructed and exposes the ITrepX5 node found in
 * that tree. GetCalibrationInfosFromTechData flattens such a node into a flat list of
 * CalibrationInfo rows. It adds vehicle unit identification rows first, then three rows per paired
 * sensor, then a block of rows per calibration record. All rows of one block share the same Name
 * and Date and differ by DetailHeader and Detail, so a consumer can group them by Name. Every
 * label comes from DradeVik.Resources.TextResources.GetText, called with a numeric key and a
 * default text.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract.Settings;

namespace TPlus.Wrapper.References
{
    public class ParserDataConverter
    {
        /// <summary>
        /// Set once in the constructor from the parser's tree root and never replaced.
        /// </summary>
        public RootNode RootNode { get; }

        /// <summary>
        /// Searched again on every get through RootNode.FindNode; the result is not cached.
        /// </summary>
        public ITrepX5 TrepX5
        {
            get
            {
                ITrepX5 trepX5 = RootNode.FindNode<ITrepX5>();
                return trepX5;
            }
        }


        #region Constructor

        /// <summary>
        /// Parsing runs entirely inside the constructor, with null parser settings and 0 as the
        /// last ProcessData argument; RootNode is whatever tree the parser holds afterwards.
        /// </summary>
        public ParserDataConverter(byte[] data)
        {
            var parser = new DataParser(data, null as ParserSettings);
            bool completeParsing = false;
            parser.ProcessData(out completeParsing, 0);
            RootNode = parser.GetTreeRoot();
        }

        #endregion


        #region Calibration Info


        /// <summary>
        /// Row order is fixed. First come six identification rows, then three rows for each entry
        /// of SensorPairedList, then ten rows plus any seal rows for each calibration record.
        /// Example: one paired sensor and one calibration record without usable seals give 6 + 3 +
        /// 10 = 19 rows.
        /// </summary>
        public static List<CalibrationInfo> GetCalibrationInfosFromTechData(ITrepX5 trepx5)
        {
            var calibrationDetailList = new List<CalibrationInfo>();

            AddSoftwareIdentification(calibrationDetailList, trepx5);

            // An empty SensorPairedList adds nothing between the identification rows and the
            // calibration rows.
            foreach (var sensorPaired in trepx5.SensorPairedList)
            {
                // The first row of each sensor carries only Name and Date, with no DetailHeader or
                // Detail, unlike the two rows that follow it.
                CalibrationInfo calibrationDetail = new CalibrationInfo();
                // Name
                string name = string.Format("{0} {1} {2}", DradeVik.Resources.TextResources.GetText(6837, "Sensor Paarung"), sensorPaired.SensorSerialNumber,
                     sensorPaired.SensorApprovalNumber);
                // Date
                var date = sensorPaired.SensorPairingDateFirst;

                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetailList.Add(calibrationDetail);

                // Seriennummer
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                // The serial number also appears inside the row name, so it shows up twice in each
                // sensor block.
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2314, "Sensor Serienummer") + ":";
                calibrationDetail.Detail = string.Format("{0}", sensorPaired.SensorSerialNumber);
                calibrationDetailList.Add(calibrationDetail);

                // Zulassungsnummer
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                // Uses text key 2313, the same key as the unit's own approval-number row in
                // AddSoftwareIdentification.
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2313, "Zulassungsnummer") + ":";
                calibrationDetail.Detail = string.Format("{0}", sensorPaired.SensorApprovalNumber);
                calibrationDetailList.Add(calibrationDetail);

            }

            // Runs only after all sensor rows, so calibration rows always come last.
            AddCalibrations(calibrationDetailList, trepx5);
            return calibrationDetailList;
        }

        private static void AddCalibrations(List<CalibrationInfo> list, ITrepX5 trepx5)
        {
            // Each record adds ten fixed rows, then one row per usable seal. The Name is built
            // from the localized purpose, the registration and the workshop name, and it ends with
            // a trailing space. The Date is OldTimeValue, not NewTimeValue.
            foreach (var vuCalibrationRecordList in trepx5.VuCalibrationRecordList)
            {
                CalibrationInfo calibrationDetail = new CalibrationInfo();
                // Name
                string name = string.Format("{0} {1} {2} ", GetCalibrationPurpose(vuCalibrationRecordList.CalibrationPurpose),
                    vuCalibrationRecordList.CalibrationRecord.VehicleRegistrationIdentification, vuCalibrationRecordList.WorkshopName);
                // Date
                var date = vuCalibrationRecordList.CalibrationRecord.OldTimeValue;

                // Werkstatt Karte
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(9090, "Werkstatt Karte") + ":";
                // Joins workshop name, address and card number, then the issuing member state in
                // parentheses, two spaces, the localized expiry label and the card expiry date as
                // a short date.
                calibrationDetail.Detail = string.Format("{0} {1} {2} ", vuCalibrationRecordList.WorkshopName, vuCalibrationRecordList.WorkshopAddress,
                     vuCalibrationRecordList.WorkshopCardNumber.CardNumber) + string.Format("({0})  {1}: {2}", vuCalibrationRecordList.WorkshopCardNumber.CardIssuingMemberState,
                     DradeVik.Resources.TextResources.GetText(2318, "Ablauf"), vuCalibrationRecordList.WorkshopCardExpiryDate.ToShortDateString());
                list.Add(calibrationDetail);

                // Neue Zeiteinstellung
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(9091, "Neue Zeiteinstellung") + ":";
                // A NewTimeValue whose year is 2106 or later is shown as "--" instead of a date
                // and time.
                if (vuCalibrationRecordList.CalibrationRecord.NewTimeValue.Year < 2106)
                {
                    calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.NewTimeValue.ToShortDateString() + " "
                        + vuCalibrationRecordList.CalibrationRecord.NewTimeValue.ToShortTimeString();
                }
                else
                {
                    calibrationDetail.Detail = "--";
                }

                list.Add(calibrationDetail);

                // Kilometerstand
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2320, "Alter und neuer Kilometerstand ") + ":";
                // When NewOdometerValue equals 0xFFFFFF, only the old value is printed, e.g. old
                // 150000 gives "150000 --> --- ". Otherwise both values are printed, e.g. "150000
                // --> 150020 ".
                if (vuCalibrationRecordList.CalibrationRecord.NewOdometerValue == 0xFFFFFF)
                {
                    calibrationDetail.Detail = string.Format("{0} --> --- ", vuCalibrationRecordList.CalibrationRecord.OldOdometerValue);
                }
                else
                {
                    calibrationDetail.Detail = string.Format("{0} --> {1} ", vuCalibrationRecordList.CalibrationRecord.OldOdometerValue, vuCalibrationRecordList.CalibrationRecord.NewOdometerValue);
                }

                list.Add(calibrationDetail);

                // Geschwindigkeit
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2321, "Erlaubte Geschwindigkeit") + ":";
                // An AuthorisedSpeed of 0xFF prints "---"; any other value is printed with a
                // trailing space.
                calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.AuthorisedSpeed == 0xFF ? "---" :
                    string.Format("{0} ", vuCalibrationRecordList.CalibrationRecord.AuthorisedSpeed);
                list.Add(calibrationDetail);

                // Kconst
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2322, "K - Konstante") + ":";
                // 65535 prints "---"; other values are printed with a trailing space.
                calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.KConstantOfRecordingEquipment == 65535 ? "---" :
                    string.Format("{0} ", vuCalibrationRecordList.CalibrationRecord.KConstantOfRecordingEquipment);
                list.Add(calibrationDetail);

                // Reifenumfang
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2323, "Reifen-Umfang und Grösse") + ":";
                // The stored circumference is divided by 8.0 and printed with one decimal in the
                // current culture, then three spaces and TyreSize, e.g. 25000 gives "3125.0 mm"
                // followed by the size. A value of 65535 prints two dash groups instead.
                calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.LTyreCircumference == 65535 ? "---    ---" :
                    string.Format("{0:0.0} mm   {1}", vuCalibrationRecordList.CalibrationRecord.LTyreCircumference / 8.0, vuCalibrationRecordList.CalibrationRecord.TyreSize);
                list.Add(calibrationDetail);

                // Kvalue
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(4205, "Wegdrehzahl (Impulse/km)") + ":";
                // Same placeholder rule as the K constant row: 65535 prints "---".
                calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.WVehicleCharacteristicConstant == 65535 ? "---" :
                    string.Format("{0} ", vuCalibrationRecordList.CalibrationRecord.WVehicleCharacteristicConstant);
                list.Add(calibrationDetail);

                // Fahrzeug Identifikation
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2325, "Fahrzeug Identifikation") + ":";
                calibrationDetail.Detail = string.Format("{0}", vuCalibrationRecordList.CalibrationRecord.VehicleIdentificationNumber);
                list.Add(calibrationDetail);

                // Fahrzeug Kennzeichen
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2326, "Fahrzeug Registrierung") + ":";
                calibrationDetail.Detail = string.Format("{0}", vuCalibrationRecordList.CalibrationRecord.VehicleRegistrationIdentification);
                list.Add(calibrationDetail);

                // Nächste Kalibirerung
                calibrationDetail = new CalibrationInfo();
                calibrationDetail.Name = name;
                calibrationDetail.Date = date;
                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2327, "Nächste Kalibrierung") + ":";
                // Printed as a short date with no placeholder check, unlike the fields above.
                calibrationDetail.Detail = vuCalibrationRecordList.CalibrationRecord.NextCalibrationDate.ToShortDateString();
                list.Add(calibrationDetail);

                // Siegelnummer
                bool headerDisplayed = false;
                // Seal rows skip entries whose EquipmentType is VuSoftware. They strip every "?"
                // from the identifier, e.g. "??12?" becomes "12", and they add no row when the
                // result is null or empty. headerDisplayed is reset for each calibration record.
                foreach (SealRecord sealRecord in vuCalibrationRecordList.SealRecordList)
                {
                    if (sealRecord.EquipmentType != EquipmentType.VuSoftware)
                    {
                        var seal = sealRecord.GetSealIdentifierString()?.Replace("?", "") ?? "";

                        if (!string.IsNullOrEmpty(seal))
                        {
                            calibrationDetail = new CalibrationInfo();
                            calibrationDetail.Name = name;
                            calibrationDetail.Date = date;
                            // Only the first seal row written for a record gets the seal header;
                            // later seal rows leave DetailHeader unset.
                            if (!headerDisplayed)
                            {
                                calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(9092, "Siegel") + ":";
                                headerDisplayed = true;
                            }
                            // Detail is the EquipmentType formatted through string.Format,
                            // followed by the cleaned seal text.
                            calibrationDetail.Detail = string.Format("{0} {1}", sealRecord.EquipmentType, seal);
                            list.Add(calibrationDetail);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each listed purpose to its localized label; any other value, including one outside
        /// the enum's names, gets the "Unbekannt" text.
        /// </summary>
        public static string GetCalibrationPurpose(CalibrationPurpose purpose)
        {
            string calibrationPurpose;
            switch (purpose)
            {
                case CalibrationPurpose.Activation:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(6570, "Aktivierung");
                    break;
                case CalibrationPurpose.FirstInstallation:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(6571, "Erstinstallation");
                    break;
                case CalibrationPurpose.Installation:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(5983, "Installation");
                    break;
                case CalibrationPurpose.PeriodicRecalibration:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(6572, "Periodische Nachkalibrierung");
                    break;
                case CalibrationPurpose.EnteringVrnByCompany:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(6573, "Eingabe Kennzeichen durch Unternehmen");
                    break;
                case CalibrationPurpose.TimeAdjustmentWithoutCalibration:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(9212, "Zeitanpassung ohne Kalibrierung");
                    break;
                default:
                    calibrationPurpose = DradeVik.Resources.TextResources.GetText(4674, "Unbekannt");
                    break;
            }
            return calibrationPurpose;
        }

        /// <summary>
        /// Adds six rows. Their Name joins the localized installation label, the generation text,
        /// the manufacturer name and the part number, and every row is dated with the software
        /// installation date. The software row repeats that date through string.Format, so it uses
        /// TimeReal's own text form rather than a short date.
        /// </summary>
        private static void AddSoftwareIdentification(List<CalibrationInfo> list, ITrepX5 trepx5)
        {
            // Gen's text form is placed in every row name, between the label and the manufacturer
            // name.
            string generation = trepx5.Gen.ToString();
            var calibrationDetail = new CalibrationInfo();

            // Name
            string name = string.Format("{0} {1} {2} {3}",
                DradeVik.Resources.TextResources.GetText(9093, "Installation Fahrzeugeinheit"), generation,
                trepx5.VuIdentification.VuManufacturerName, trepx5.VuIdentification.VuPartNumber);
            // Date
            TimeReal date = trepx5.VuIdentification.VuSoftwareIdentification.VuSoftInstallationDate;

            // Herstellername
            calibrationDetail.Name = name;
            calibrationDetail.Date = date;
            calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2308, "Herstellername") + ":";
            // The manufacturer name appears both in the row name and in this Detail, which adds
            // the address after it.
            calibrationDetail.Detail = string.Format("{0} {1}", trepx5.VuIdentification.VuManufacturerName, trepx5.VuIdentification.VuManufacturerAddress);
            list.Add(calibrationDetail);

            // Geräte Typ
            calibrationDetail = new CalibrationInfo();
            calibrationDetail.Name = name;
            calibrationDetail.Date = date;
            calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(2309, "Geräte-Typ") + ":";
            calibrationDetail.Detail = string.Format("{0}", trepx5.VuIdentification.VuPartNumber);
            list.Add(calibrationDetail);

            // Seriennummer
            calibrationDetail = new CalibrationInfo();
            calibrationDetail.Name = name;
            calibrationDetail.Date = date;
            calibrationDetail.DetailHeader = DradeVik.Resources.TextResources.GetText(1043, "Seriennummer") + ":";
            // The serial number is shown through its own ToString, with no extra formatting.
            calibrationDetail.Detail = trepx5.VuIdentification.VuSerialNumber.ToString();
            list.Add(calibrationDetail);

            // Herstelldatum
            list.Add(new CalibrationInfo()
            {
                Name = name,
                Date = date,
                DetailHeader = DradeVik.Resources.TextResources.GetText(2310, "Herstelldatum") + ":",
                Detail = trepx5.VuIdentification.VuManufacturingDate.ToShortDateString()
            });

            //Software-Identifikation
            list.Add(new CalibrationInfo()
            {
                Name = name,
                Date = date,
                DetailHeader = DradeVik.Resources.TextResources.GetText(2311, "Software-Identifikation") + ":",
                Detail = string.Format("{0}  {1} {2}", trepx5.VuIdentification.VuSoftwareIdentification.VuSoftwareVersion, DradeVik.Resources.TextResources.GetText(251, "von"), date)
            });

            // Zulassungsnummer
            list.Add(new CalibrationInfo()
            {
                Name = name,
                Date = date,
                DetailHeader = DradeVik.Resources.TextResources.GetText(2313, "Zulassungsnummer") + ":",
                Detail = trepx5.VuIdentification.VuApprovalNumber
            });
        }

        #endregion
    }
}
