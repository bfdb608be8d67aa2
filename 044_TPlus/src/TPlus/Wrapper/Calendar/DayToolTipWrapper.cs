/*
 * Builds the tooltip content for one driver or vehicle on one calendar day. It combines a
 * day-activity text with attestation, control-activity, note and reference texts, and it also
 * returns the structured data behind each text. GetToolTips always calls GetDayToolTips first and
 * stops there when only the day activity is requested. Otherwise it calls the other getters in
 * turn and copies their out values into the result. Formatting is handed to TooltipRules; this
 * class loads the data, chooses the driver or vehicle query and assembles the pieces. The settings
 * loaded in the constructor supply the user's time zone for most of the formatting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GaltaFen.DataContract;
using GaltaFen.DataContract.CommonProperties;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Sets;
using Tplus.Server.DBEntities.SqlLoaders;
using TPlus.Wrapper.Settings;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements;
using GaltaFen.DataContract.Calendar;

namespace TPlus.Wrapper.Calendar
{
	public class DayToolTipWrapper
	{
	    private readonly string _connectionString;
		private readonly string _lang;
		/// <summary>
		/// Loaded once per instance in the constructor; its GSettings supply the user's time zone
		/// and the UTC display flag used by the formatting calls below.
		/// </summary>
		private readonly CommonProperties _commonProperties;
        private readonly AttestationOfActivitiesLoader _attestationOfActivitiesLoader;

        public DayToolTipWrapper(string connectionString, long userId)
        {
            _connectionString = connectionString;
            // Must run before the next line, because the language code is read from these loaded
            // properties.
            _commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties();
            _lang = _commonProperties.CurrentLangCode;
            _attestationOfActivitiesLoader = new AttestationOfActivitiesLoader(_connectionString);
        }

		public ToolTips GetToolTips(ToolTipParams toolTipParams)
        {
            // Always runs, even when OnlyDayActivity is set; da carries the paid-minute values
            // used further down, or null.
            var tp = GetDayToolTips(toolTipParams, out var da);

            // When only the day activity is wanted, the attestation, control, note and reference
            // texts and lists keep the defaults of the object that GetDayToolTips built, and their
            // queries are skipped.
            if (toolTipParams.OnlyDayActivity)
            {
                return tp;
            }

            //Attestation
            tp.AttestationText = GetAttestation(toolTipParams, out var daList).ToString();

            //ControlActivity
            tp.ControlActivityText = GetControlActivity(toolTipParams, out var cai).ToString();

            //NoteInfo
            tp.NoteText = GetNoteInfo(toolTipParams, out var dni).ToString();

            //References
            tp.ReferenceText = DayToolTipShowDayReferences(new DayPosition { date = toolTipParams.OfDay, key = toolTipParams.DriverVehicle }, toolTipParams.TypeofObject, out var refList, toolTipParams.CultureString, _commonProperties.GSettings.PaneUser.UserTimeZone).ToString();
            // da is null for vehicles and for drivers with no row on that day, so both paid-minute
            // values fall back to 0.
            tp.PaidMinutes = da?.PaidMinutes ?? 0;
            tp.PaidSaldoMinutes = da?.PaidSaldoMinutes ?? 0;
            tp.ControlActivityInfos = cai;
            tp.DriverNotesAndRemarksInfo = dni;
            tp.DriverAttestationInfos = daList;
            tp.ReferenceInfos = refList;
			return tp;
        }

		/// <summary>
		/// For a driver, this loads the extended activity row for the single day (from and to are
		/// both OfDay). If the row flags overlapping driver cards, the text lists the card names
		/// and DriverCards receives them; otherwise the day's supplements are loaded and formatted
		/// with the activity, and the activity info is filled. The driven vehicles are appended in
		/// both cases, even when no row exists. For a vehicle, the work is delegated to
		/// GetVehicleDayActivity.
		/// </summary>
		public ToolTips GetDayToolTips(ToolTipParams toolTipParams, out DriverDayActivityExtendedViewRow da)
        {
            // Stays empty when the driver has no row for the day or when the cards overlap,
            // because only the non-overlap branch replaces it.
            DayActivityInfo acd = new DayActivityInfo();
			List<string> dcList = new List<string>();
            StringBuilder text = new StringBuilder();
            
            // Report column definitions in the current language; only the driver formatting call
            // consumes them.
            List<TariffDataReportColumn> dtReportColumns = TariffData.LoadReportColumns(_connectionString, _lang);
            da = null;

            if (toolTipParams.TypeofObject == DriverVehicle.Driver)
            {
                // One connection serves the row load, the card lookup and the vehicle query, and
                // it is disposed when the block ends.
                using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
                {
                    //Driver
                    da = new DriverDayActivityExtendedViewTbl(conn, toolTipParams.DriverVehicle.ToString(), toolTipParams.OfDay, toolTipParams.OfDay, DriverDayActivityExtendedViewTbl.LoadSelector.Critical1 | DriverDayActivityExtendedViewTbl.LoadSelector.Normal | DriverDayActivityExtendedViewTbl.LoadSelector.RawIntervals, _commonProperties.GSettings).GetFirstItem();

                    if (da != null)
                    {
	                    if (da.Info.HasFlag(ActionInfoFlag.OverlappingDriverCard))
	                    {
		                    text.Append(TextResources.GetText(8175, "Die Daten der folgenden Fahrerkarten überlappen sich:") + Environment.NewLine);

		                    // The day start is converted to UTC before querying the
		                    // identifications with events on that day.
		                    var ids = ActuatorsIdentificationsLoader.RetreiveIdentificationsOfActuatorsHavingEventsOnDay(
			                    toolTipParams.DriverVehicle, toolTipParams.OfDay.Date.ToUniversalTime(),
			                    ReferenceTypesFilters.DriverCard, conn);

		                    foreach (var id in ids)
		                    {
			                    text.Append($"    {id.LongName}{Environment.NewLine}");
		                    }

		                    text.Append(TextResources.GetText(8176, "Überprüfen Sie die Einstellungen in den Stammdaten") + Environment.NewLine);
		                    dcList = ids.Select(x => x.LongName).ToList();
                        }

                        else
                        {
                            // When the common properties carry no language, the first three
                            // characters of the resource language code are upper-cased as a
                            // fallback.
                            ConnectionAndLangAndUser cal = new ConnectionAndLangAndUser { 
	                            ConnectionString = _commonProperties.ConnectionString, CurrentLangCode = (_commonProperties.CurrentLangCode ?? TextResources.CurrentLangCode.Substring(0, 3).ToUpper()),
	                            IxUser = _commonProperties.IxUser, TimeZoneInfo = _commonProperties.GSettings.PaneUser.UserTimeZone, ShowUtc = _commonProperties.GSettings.PaneView.ShowUtc
                            };
                            DriverSupplements suppl = new DriverSupplements(cal);
                            // From and to are the same date, so exactly the row's day is loaded,
                            // which the indexer on the next statement relies on.
                            suppl.DaysSuppl.Load(da.Ix_driver, da.Day_date, da.Day_date, null);

                            text.Append(TooltipRules.DayToolTipDriverDayActivity(da, suppl.DaysSuppl[da.Day_date], dtReportColumns, _commonProperties.GSettings.PaneUser.UserTimeZone, toolTipParams.CultureString, true, true));
                            acd = DayActivityLoader.LoadDriverDayActivityInfo(da);
                        }
                    }

					//Vehicle
					var vehicleUsedByDriver = DriverItemSet.GetVehicleUsedByDriversPerDay(new List<long> { toolTipParams.DriverVehicle }, toolTipParams.OfDay.Date.ToUniversalTime(), toolTipParams.OfDay.Date.AbsoluteEnd().TruncateToMinute().AddSeconds(59).ToUniversalTime(), conn);
					// The query window runs from local midnight to the last second of the day (end
					// truncated to the minute plus 59 seconds), both converted to UTC. The heading
					// is written only when at least one vehicle was found.
					if (vehicleUsedByDriver.Count > 0)
					{
						text.AppendLine(TextResources.GetText(8306, "Gefahrene Fahrzeuge") + ":");
						// Entries with the same ChassiNr collapse to one, so a vehicle used in
						// several intervals is listed once, under the label of its first entry.
						foreach (var v in vehicleUsedByDriver.DistinctBy(x => x.ChassiNr))
						{
							text.AppendLine($"    {v.Label}");
						}
					}
                }
            }
            else
            {
                // acd is filled through the out parameter here, so vehicles also get activity
                // info.
                text.Append(GetVehicleDayActivity(toolTipParams, out acd));
            }

            return new ToolTips
            {
                Id = toolTipParams.DriverVehicle,
                TypeofObject = toolTipParams.TypeofObject,
                OfDay = toolTipParams.OfDay,
                Text = text.ToString(),
                DayActivityInfo = acd,
                DriverCards = dcList
            };
		}

		/// <summary>
		/// Convenience overload that discards the activity info.
		/// </summary>
		public StringBuilder GetVehicleDayActivity(ToolTipParams toolTipParams)
		{
            return GetVehicleDayActivity(toolTipParams, out var _);
		}

		public StringBuilder GetVehicleDayActivity(ToolTipParams toolTipParams, out DayActivityInfo da)
        {
	        // The loader receives the whole settings object together with the parameters; the same
	        // info object is returned to the caller and passed on to the formatter.
	        da = DayActivityLoader.LoadVehicleDayActivityInfo(_commonProperties, toolTipParams);

            return TooltipRules.DayToolTipVehicleInfo(da, toolTipParams.CultureString, _commonProperties.GSettings.PaneUser.UserTimeZone);
        }

		public StringBuilder GetAttestation(ToolTipParams toolTipParams)
		{
            return GetAttestation(toolTipParams, out var _);
		}

        public StringBuilder GetAttestation(ToolTipParams toolTipParams, out List<DriverAttestationInfo> driverAttestationInfos)
        {
            driverAttestationInfos = _attestationOfActivitiesLoader.RetrieveInfo(toolTipParams.DriverVehicle, toolTipParams.OfDay);

            return TooltipRules.FormatAttestationToolTip(driverAttestationInfos, toolTipParams.CultureString, _commonProperties.GSettings.PaneUser.UserTimeZone);
		}

		public StringBuilder GetControlActivity(ToolTipParams toolTipParams)
		{
            return GetControlActivity(toolTipParams, out var _);
		}

		/// <summary>
		/// The window runs from OfDay to OfDay plus one day, both converted to UTC. The code page
		/// passed to LoadEvents comes from the English name of the current culture's parent.
		/// </summary>
		public StringBuilder GetControlActivity(ToolTipParams toolTipParams, out List<ControlActivityInfo> controlActivityInfos)
		{
			var sb = new StringBuilder();
			if (toolTipParams.TypeofObject == DriverVehicle.Driver)
			{
                controlActivityInfos = new LoadEvents(_connectionString, (int)System.Globalization.CultureInfo.CurrentCulture.Parent.EnglishName.ToLower().ToCodePageEncoding()).LoadDriverControlInfo(toolTipParams.DriverVehicle, toolTipParams.OfDay.ToUniversalTime(), toolTipParams.OfDay.AddDays(1).ToUniversalTime());
            }
			else
			{
                controlActivityInfos = new LoadEvents(_connectionString, (int)System.Globalization.CultureInfo.CurrentCulture.Parent.EnglishName.ToLower().ToCodePageEncoding()).LoadVehicleControlInfo(toolTipParams.DriverVehicle, toolTipParams.OfDay.ToUniversalTime(), toolTipParams.OfDay.AddDays(1).ToUniversalTime());
			}

			// Each entry is followed by a newline, so a non-empty text ends with one; an empty
			// list yields an empty builder.
			foreach (var c in controlActivityInfos)
			{
				sb.Append(TooltipRules.FormatControlActivityToolTip(c, toolTipParams.CultureString, _commonProperties.GSettings.PaneUser.UserTimeZone)).Append(Environment.NewLine);
			}
			return sb;
		}

		public StringBuilder GetNoteInfo(ToolTipParams toolTipParams)
		{
            return GetNoteInfo(toolTipParams, out var _);
		}

		/// <summary>
		/// Only the id slot that matches TypeofObject is set and the other stays null; any other
		/// object type leaves both null. Remarks are fetched by DriverVehicle whatever the type.
		/// </summary>
		public StringBuilder GetNoteInfo(ToolTipParams toolTipParams, out DriverNotesAndRemarksInfo driverNotesAndRemarksInfo)
        {
			var driverNotesAndRemarks = new DriverNotesAndRemarksInfo();
			long? driverId = null;
			long? vehicleId = null;
			if (toolTipParams.TypeofObject == DriverVehicle.Driver)
			{
				driverId = toolTipParams.DriverVehicle;
			}
			else if (toolTipParams.TypeofObject == DriverVehicle.Vehicle)
			{
				vehicleId = toolTipParams.DriverVehicle;
			}

			driverNotesAndRemarks.DriverNoteInfos = DriverNotesLoader.Get(_connectionString, driverId, vehicleId, toolTipParams.OfDay, _commonProperties.GSettings.PaneView.ShowUtc, _commonProperties.GSettings.PaneUser.UserTimeZone);
			// The wrapper is disposed right after the comment lookup; the notes above were loaded
			// through the connection string instead.
			using (var wrapper = new SqlConnectionWrapper(_connectionString))
			{
                driverNotesAndRemarks.Remarks = DriverSupplementLoader.GetComments(toolTipParams.DriverVehicle, toolTipParams.OfDay, wrapper.Connection, null);
			}

			driverNotesAndRemarksInfo = driverNotesAndRemarks;
			return TooltipRules.FormatNotesToolTip(driverNotesAndRemarks, toolTipParams.CultureString, _commonProperties.GSettings.PaneUser.UserTimeZone);
		}

		public StringBuilder DayToolTipShowDayReferences(DayPosition dpos, DriverVehicle typeOfObject, string currentCulture = null)
		{
            return DayToolTipShowDayReferences(dpos, typeOfObject, out var _, currentCulture, _commonProperties.GSettings.PaneUser.UserTimeZone);
		}

		/// <summary>
		/// refTbl stays null when typeOfObject is neither Driver nor Vehicle. referenceInfos then
		/// becomes an empty list, while the formatter still receives the null table.
		/// </summary>
		public StringBuilder DayToolTipShowDayReferences(DayPosition dpos, DriverVehicle typeOfObject, out List<ReferenceInfo> referenceInfos, string currentCulture, TimeZoneInfo timeZoneInfo)
		{
			ReferencesTbl refTbl = null;
            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                if (typeOfObject == DriverVehicle.Driver)
                {
                    refTbl = ReferencesTbl.RetreiveDriverRefInfoOfDay(conn, dpos.key, dpos.date);
                }

                if (typeOfObject == DriverVehicle.Vehicle)
                {
                    refTbl = ReferencesTbl.RetreiveVehicleRefInfoOfDay(conn, dpos.key, dpos.date);
                }
            }

			// SpecifyKind only tags the stored times as UTC without shifting them, so they are
			// assumed to be stored in UTC already.
			referenceInfos = refTbl == null ? new List<ReferenceInfo>() : refTbl.Select(x => new ReferenceInfo
			{
				FirstDateTime = DateTime.SpecifyKind(x.Firstdtime, DateTimeKind.Utc), LastDateTime = DateTime.SpecifyKind(x.Lastdtime, DateTimeKind.Utc), CollectionDateTime = DateTime.SpecifyKind(x.Collection_dtime, DateTimeKind.Utc)
			}).ToList();

			return TooltipRules.DayToolTipShowDayReferences(refTbl, typeOfObject, currentCulture, timeZoneInfo);
		}
    }
}
