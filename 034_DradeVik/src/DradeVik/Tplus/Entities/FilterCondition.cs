/*
 * Stores an SQL condition text and a vehicle set with dates, and exposes them through the
 * properties only while IsActive is true. GetSqlCondition and GetVehiclesIdsAndDates return the
 * stored values whatever the flag is. SetActive derives the flag from whether anything is stored.
 */
namespace DradeVik.Tplus.Entities
{
	public class FilterCondition
	{
		private VehiclesIdsAndDates _vehiclesIds;

		private string _sqlCondition;

		public bool? IncludeInactive { get; set; }

		public bool IsActive { get; set; }

		public VehiclesIdsAndDates VehiclesIds
		{
			get
			{
				if (!IsActive)
				{
					return null;
				}
				return _vehiclesIds;
			}
			set
			{
				_vehiclesIds = value;
			}
		}

		public string SqlCondition
		{
			get
			{
				if (!IsActive)
				{
					return "";
				}
				return _sqlCondition;
			}
			set
			{
				_sqlCondition = value;
			}
		}

		/// <summary>
		/// Reads the backing fields directly and ignores IsActive. Any non-empty SQL makes the
		/// filter non-empty; otherwise a stored vehicle set counts as empty only when it has zero
		/// ids, and with neither stored the filter is empty.
		/// </summary>
		public bool IsFilterEmpty
		{
			get
			{
				if (!string.IsNullOrEmpty(_sqlCondition))
				{
					return false;
				}
				if (_vehiclesIds != null)
				{
					return _vehiclesIds.VehicleIds.Count == 0;
				}
				return true;
			}
		}

		public FilterCondition(bool isActive = true)
		{
			IsActive = isActive;
		}

		public string GetSqlCondition()
		{
			return _sqlCondition;
		}

		public VehiclesIdsAndDates GetVehiclesIdsAndDates()
		{
			return _vehiclesIds;
		}

		public void Clear()
		{
			_sqlCondition = "";
			_vehiclesIds = null;
		}

		/// <summary>
		/// Copies through the gated getters, so cloning an inactive filter gives an active one with
		/// "" as condition and no vehicles. The clone holds the same VehiclesIdsAndDates object.
		/// </summary>
		public FilterCondition Clone()
		{
			return new FilterCondition(isActive: true)
			{
				SqlCondition = SqlCondition,
				VehiclesIds = VehiclesIds
			};
		}

		public override string ToString()
		{
			return SqlCondition;
		}

		/// <summary>
		/// Call it after Clear or after new values are set, since Clear leaves IsActive as it was.
		/// </summary>
		public void SetActive()
		{
			IsActive = !IsFilterEmpty;
		}
	}
}
