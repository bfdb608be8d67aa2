/*
 * Holds a departure control record together with its driver, vehicle and checklist positions, and
 * converts it into the EhFleet web service types. ToEhFleetDepartureControl copies the header
 * fields and takes the driver and plate identifiers from the attached Driver and Vehicle objects.
 * It then maps each position through ToPosition_Response, so both conversions must exist together.
 * Every timestamp passes through ToUniversalTime and is handed on as a plain DateTime.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Telematics.EhFleetTypes;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    public class DepartureControlModel
    {
        public long Id { get; set; }
        public Guid Customer_CustomerId { get; set; }
        public Customer Customer { get; set; }
        public Guid Driver_Id { get; set; }
        public Driver Driver { get; set; }
        public Guid Vehicle_Id { get; set; }
        public Vehicle Vehicle { get; set; }
        public DateTimeOffset ControlDate { get; set; }
        public string ControlPlace { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string Comment { get; set; }
        public bool Completed { get; set; }
        public DateTimeOffset CompletedDate { get; set; }
        public int Odometer { get; set; }
        public DateTimeOffset DateUpdated { get; set; }
        public List<DepartureControlPositionModel> ControlPositions { get; set; }
        /// <summary>
        /// A null Driver or Vehicle gives null DriverNr, DriverName or LicencePlate instead of
        /// throwing. A null ControlPositions gives a null array, while an empty list gives an empty
        /// array. Odometer, DateUpdated and the three foreign-key Guids are not copied. Example: a
        /// ControlDate of 10:00 +02:00 becomes 08:00, and the resulting DateTime has Kind
        /// Unspecified because it comes from DateTimeOffset.DateTime.
        /// </summary>
        public EhFleetDepartureControl ToEhFleetDepartureControl()
        {
            EhFleetDepartureControl result = new EhFleetDepartureControl()
            {
                Id = Id,
                DriverNr = Driver?.PersonalId,
                DriverName = Driver?.NameCard,
                LicencePlate = Vehicle?.PlateId,
                ControlDate = ControlDate.ToUniversalTime().DateTime,
                ControlPlace = ControlPlace,
                Longitude = Longitude,
                Latitude = Latitude,
                Comment = Comment,
                Completed = Completed,
                CompletedDate = CompletedDate.ToUniversalTime().DateTime,
                ControlPositions = ControlPositions?.Select(x => x.ToPosition_Response()).ToArray()
            };

            return result;
        }
    }
    public class DepartureControlPositionModel
    {
        public long Id { get; set; }
        public bool IsSucessful { get; set; }
        public string TaskDescriptionShort { get; set; }
        public string TaskPriority { get; set; }
        public bool TaskMandatory { get; set; }
        public bool Completed { get; set; }
        public DateTimeOffset CompletedDate { get; set; }
        public bool Result { get; set; }
        public string AdditionalInformation { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// TaskDescriptionShort fills both the description field and the short-label field, and
        /// IsSucessful is not carried over. CompletedDate gets the same UTC conversion as in the
        /// parent, so an unset value stays DateTime.MinValue.
        /// </summary>
        public Position_Response ToPosition_Response()
        {
            Position_Response result = new Position_Response()
            {
                AufgabeBeschreibung = TaskDescriptionShort,
                PositionID = Id,
                AufgabeKurzbezeichnung = TaskDescriptionShort,
                AufgabePriorität = TaskPriority,                
                AufgabePflicht = TaskMandatory,
                Erledigt = Completed,
                ErledigtDatum = CompletedDate.ToUniversalTime().DateTime,
                Ergebnis = Result,
                Zusatzangabe = AdditionalInformation,
                Bemerkung = Comment
            };
            return result;
        }
    }
}
