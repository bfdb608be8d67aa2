/*
 * Holds the time-account values shown to a driver: a stored message tied to a driver and a
 * customer with a byte stamp, and a request form that names the driver by Guid. The balances are
 * plain ints, and their units are not defined here.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    public class TimeValuesMessagesModel
    {
        #region Constructor
        public TimeValuesMessagesModel() { }
        #endregion
        public long Id { get; set; }
        public Driver Driver { get; set; }
        public Customer Customer { get; set; }
        public int TimeSaldo { get; set; }
        public int VacationSaldo { get; set; }
        public int WorkingTimeLastDay { get; set; }
        public string CustomMessage { get; set; }
        public string Remarks { get; set; }
        public DateTimeOffset DateUpdated { get; set; }
        public byte[] Stamp { get; set; }
    }

    /// <summary>
    /// Mirrors TimeValuesMessagesModel without Id, Customer and Stamp, and uses DriverId in place
    /// of the Driver object.
    /// </summary>
    public class TimeValuesMessagesRequestModel
    {
        public Guid DriverId { get; set; }
        public int TimeSaldo { get; set; }
        public int VacationSaldo { get; set; }
        public int WorkingTimeLastDay { get; set; }
        public string CustomMessage { get; set; }
        public string Remarks { get; set; }
        public DateTimeOffset DateUpdated { get; set; }
    }
}
