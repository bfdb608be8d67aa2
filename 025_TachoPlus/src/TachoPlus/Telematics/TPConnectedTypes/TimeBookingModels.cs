/*
 * Models driver time bookings. It holds the stored booking with an optional position and source
 * identifiers, and the incoming request carrying both a driver Guid and an RFID string. It also
 * holds the response, which gives the current and previous booking times together with the
 * driver's time-values message.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    public class TimeBookingModel
    {
        #region Constructur
        public TimeBookingModel() { }
        #endregion
        public long Id { get; set; }
        public Driver Driver { get; set; }
        public Customer Customer { get; set; }
        [Required]
        public BookingType Type { get; set; }
        public string Remarks { get; set; }
        [Required]
        public DateTimeOffset DateCreation { get; set; }
        public byte[] Stamp { get; set; }
        /// <summary>
        /// Latitude, Longitude and Accuracy are nullable, so a booking can be stored without any
        /// position.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Accuracy { get; set; }
        public byte[] IxIdentification { get; set; }
        public Guid? SourceId { get; set; }
    }
    public class TimeBookingsRequestModel
    {
        /// <summary>
        /// DriverId is a plain Guid and reads as Guid.Empty when omitted. Only DateCreation and
        /// Type are marked Required.
        /// </summary>
        public Guid DriverId { get; set; }
        public string Rfid { get; set; }
        public string Remarks { get; set; }
        [Required]
        public DateTimeOffset DateCreation { get; set; }
        [Required]
        public BookingType Type { get; set; }
    }
    public class TimeBookingsResponseModel
    {
        public Driver Driver { get; set; }
        public DateTimeOffset CurrentBooking { get; set; }
        public DateTimeOffset LastBooking { get; set; }
        public TimeValuesMessagesModel TimeValuesMessage { get; set; }
    }
}
