/*
 * Groups vehicle ids with an optional date range. The list constructor leaves From and To null and
 * keeps the caller's list, so AddVehicleId also changes that list and throws if it was null.
 */
using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities
{
	public class VehiclesIdsAndDates
	{
		public List<long> VehicleIds { get; set; }
		public DateTime? From { get; set; }
		public DateTime? To { get; set; }

		public VehiclesIdsAndDates(List<long> vehicleIdList)
		{
			this.VehicleIds = vehicleIdList;
		}

		public VehiclesIdsAndDates(long vehicleId, DateTime from, DateTime to)
		{
			this.VehicleIds = new List<long> {vehicleId};
			this.From = from;
			this.To = to;
		}

		public void AddVehicleId(long vehicleId)
		{
			this.VehicleIds.Add(vehicleId);
		}
	}
}
