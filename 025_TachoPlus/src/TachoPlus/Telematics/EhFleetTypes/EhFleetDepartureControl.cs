/*
 * Holds one departure control record from the fleet web service and reads or writes lists of such
 * records as XML files. GetFromResponseDepartureControl builds a record from a
 * DepartureControl_Response and leaves ControlPositions and FirstFailDate null for later code to
 * fill. The position array can be turned into a string and back through the helper pair.
 * LoadItemsList and SaveItemsList move a whole List through ObjectXMLSerializer, and both catch
 * every exception, so a file problem shows up only in the optional log.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace TachoPlus.Telematics.EhFleetTypes
{
    /// <summary>
    /// Every property carries DataMember, so the data contract form holds the same members that
    /// XmlSerializer writes.
    /// </summary>
    [Serializable]
    [XmlRoot("EhFleetDepartureControl")]
    [DataContract]
    public class EhFleetDepartureControl
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string DriverNr { get; set; }

        [DataMember]
        public string DriverName { get; set; }

        [DataMember]
        public int FleetNumber { get; set; }

        [DataMember]
        public string LicencePlate { get; set; }

        [DataMember]
        public DateTime ControlDate { get; set; }

        [DataMember]
        public string ControlPlace { get; set; }

        [DataMember]
        public double Longitude { get; set; }

        [DataMember]
        public double Latitude { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public bool Completed { get; set; }

        [DataMember]
        public DateTime CompletedDate { get; set; }

        /// <summary>
        /// Null after the factory method. It is public and not XmlIgnore'd, so XmlSerializer writes
        /// it into the list file whenever it holds positions.
        /// </summary>
        [DataMember]
        public EhFleetWebservice.Position_Response[] ControlPositions { get; set; }

        /// <summary>
        /// Nullable so an unset value stays null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? FirstFailDate { get; set; }

        [DataMember]
        public int Odometer { get; set; }

    /// <summary>
    /// A null response throws NullReferenceException on the first member read.
    /// </summary>
    public static EhFleetDepartureControl GetFromResponseDepartureControl(EhFleetWebservice.DepartureControl_Response response)
        {
            EhFleetDepartureControl item = new EhFleetDepartureControl
            {
                Id = response.AbfahrtskontrolleID,
                DriverName = response.FahrerName,
                DriverNr = response.FahrerNr,
                Comment = response.Kurzbezeichnung,
                Completed = response.Erledigt,
                CompletedDate = response.ErledigtDatum,
                ControlDate = response.ErledigtDatum,
                ControlPlace = response.Kontrollort,
                FleetNumber = response.KFZNr,
                LicencePlate = response.Kennzeichen,
                Latitude = response.Latitude,
                Longitude = response.Longitude,
                ControlPositions = null,
                FirstFailDate = null,
                Odometer = response.Kilometerstand
            };
            return item;
        }

        /// <summary>
        /// Reads no instance state. It returns whatever string
        /// DataContractSerializationUtils.SerializeCompressObject produces for the array.
        /// </summary>
        public string GetCompressPositions(EhFleetWebservice.Position_Response[] listPositions)
        {
            return DataContractSerializationUtils.SerializeCompressObject(listPositions);
        }

        /// <summary>
        /// The generic argument must match the Position_Response[] type given to
        /// GetCompressPositions, or the helper cannot rebuild the array.
        /// </summary>
        public static EhFleetWebservice.Position_Response[] GetDecompressedPositions(string compressedXml)
        {
            return DataContractSerializationUtils.DeserializeDecompressObject<EhFleetWebservice.Position_Response[]>(compressedXml);
        }

        /// <summary>
        /// If ObjectXMLSerializer.Load succeeds, its result is returned as is, including null.
        /// </summary>
        public static List<EhFleetDepartureControl> LoadItemsList(string filePath, Log errorLog = null)
        {
            try
            {
                return ObjectXMLSerializer<List<EhFleetDepartureControl>>.Load(filePath);
            }
            catch (Exception ex)
            {
                // Logging happens only when errorLog is given. To the caller, a missing or broken
                // file looks like an empty one.
                errorLog?.Error($"error reading FailedListItems file: {filePath} error: {ex.Message}");
            }

            // Reached only after a caught exception, since the try block returns on success.
            return new List<EhFleetDepartureControl>();
        }

        public static void SaveItemsList(List<EhFleetDepartureControl> list, string filePath, Log errorLog = null)
        {
            try
            {
                ObjectXMLSerializer<List<EhFleetDepartureControl>>.Save(list, filePath);
            }
            catch (Exception ex)
            {
                // The failure is not rethrown, so a caller cannot tell whether the file now holds
                // the list.
                errorLog?.Error($"error saving FailedListItems file: {filePath} error: {ex.Message}");
            }
        }
    }
}
