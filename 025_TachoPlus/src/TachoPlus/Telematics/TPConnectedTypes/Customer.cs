using System;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    /// <summary>
    /// Customer (tenant) of the portal that a model belongs to. The models carry its key as
    /// Customer_CustomerId beside this navigation property.
    /// </summary>
    public class Customer
    {
        public Guid CustomerId { get; set; }
    }
}
