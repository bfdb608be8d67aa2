/*
 * Wraps driver supplement storage for the current user's settings. It reads supplement types by
 * category, writes or deletes supplements for a driver over a date range, and can recompute saldo
 * figures afterwards. The constructor builds one connection, language and user bundle from the
 * common properties, which the type lookup and the supplement store share. Each public write
 * method takes doSaldoUpdate; when it is true, UpdateDBDriverListSaldo runs for just the edited
 * driver after the write.
 */
using System;
using System.Collections.Generic;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements;
using DriverSupplements = DradeVik.Tplus.Queries.DriverSupplements;

namespace TPlus.Wrapper.Calendar
{
    public class SupplementTypeWrapper
    {
        private readonly CommonProperties _commonProperties;
        private readonly DriverSupplementTyps _driverSupplementTyps;
        private readonly DriverSupplements _driverSupplements;

        public SupplementTypeWrapper(CommonProperties commonProperties)
        {
            _commonProperties = commonProperties;
            // Same language fallback as elsewhere: the first three characters of the resource
            // language code, upper-cased, when the properties carry none.
            var cal = new ConnectionAndLangAndUser { ConnectionString = _commonProperties.ConnectionString, CurrentLangCode = (commonProperties.CurrentLangCode ?? TextResources.CurrentLangCode.Substring(0, 3).ToUpper()), IxUser = _commonProperties.IxUser, ShowUtc = _commonProperties.GSettings.PaneView.ShowUtc, TimeZoneInfo = _commonProperties.GSettings.PaneUser.UserTimeZone };
            _driverSupplementTyps = new DriverSupplementTyps(cal);
            _driverSupplements = new DriverSupplements(cal);
        }

        public List<SupplementTyp> GetSupplementType(SupplementsCategory supplementsCategory) { return _driverSupplementTyps.GetSupplementByType(supplementsCategory); }

        public void DeleteWorkAbsence(SupplementTypeParams supplementTypeParams, bool doSaldoUpdate)
        {
            // WorkAbsenceComment and SupplementUndefined go through the comment-specific delete,
            // while every other category is deleted by its own category.
            if (supplementTypeParams.SupplementsCategoryType == SupplementsCategory.WorkAbsenceComment || supplementTypeParams.SupplementsCategoryType == SupplementsCategory.SupplementUndefined)
            {
                _driverSupplements.deleteWorkAbsenceCommentFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate);
            }
            else
            {
                _driverSupplements.deleteFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate, supplementTypeParams.SupplementsCategoryType);
            }

            if (doSaldoUpdate)
            {
                UpdateDBDriverListSaldo(new[] {supplementTypeParams.DriverId});
            }
        }

        public void SetFromTo(SupplementTypeParams supplementTypeParams, long userId, bool doSaldoUpdate)
        {
            // Null Mode, Remark and Value are replaced with empty strings before anything reads
            // them; an empty Mode then fails to parse.
            if (supplementTypeParams.Mode == null)
            {
                supplementTypeParams.Mode = "";
            }

            if (supplementTypeParams.Remark == null)
            {
                supplementTypeParams.Remark = "";
            }

            if (supplementTypeParams.Value == null)
            {
                supplementTypeParams.Value = "";
            }

            supplementTypeParams.UserId = userId;

            // The TryParse result is not checked, so an empty or unknown Mode leaves mode at
            // default(SupplementModes), the enum's zero value.
            Enum.TryParse(supplementTypeParams.Mode, true, out SupplementModes mode);
            // Removement is remapped from the law settings: ShortPauseIsSoldWork and StandbyIsWork
            // give ToZero_ToWorked, ShortPauseIsSoldWork alone gives ToZero_ToPause, StandbyIsWork
            // alone gives StandbyToPause, and with neither the mode stays Removement.
            if (mode == SupplementModes.Removement)
            {
                var legalSettings = new LawSettings(_commonProperties.GSettings, _commonProperties.Law);
                if (legalSettings.ShortPauseIsSoldWork)
                {
                    mode = legalSettings.StandbyIsWork ? SupplementModes.ToZero_ToWorked : SupplementModes.ToZero_ToPause;
                }
                else
                {
                    mode = legalSettings.StandbyIsWork ? SupplementModes.StandbyToPause : SupplementModes.Removement;
                }
            }

            _driverSupplements.setFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate, supplementTypeParams.SupplementsCategoryType, supplementTypeParams.Code, mode, supplementTypeParams.Value, supplementTypeParams.Remark, supplementTypeParams.UserId, null, true);

            if (doSaldoUpdate)
            {
                UpdateDBDriverListSaldo(new[] { supplementTypeParams.DriverId });
            }
        }

        /// <summary>
        /// Property supplements in the range are deleted first, then the given category is inserted
        /// with Insert mode and SupplementTyp.Id. SupplementTyp must therefore be set, and Remark
        /// and Value are passed without null replacement.
        /// </summary>
        public void SetFromToCorrection(SupplementTypeParams supplementTypeParams, long userId, bool doSaldoUpdate)
        {
            _driverSupplements.deleteFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate, SupplementsCategory.Property);
            supplementTypeParams.UserId = userId;
            _driverSupplements.setFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate, supplementTypeParams.SupplementsCategoryType, supplementTypeParams.Code, SupplementModes.Insert, supplementTypeParams.Value, supplementTypeParams.Remark, supplementTypeParams.SupplementTyp.Id, supplementTypeParams.UserId, null, false, false);
            if (doSaldoUpdate)
            {
                UpdateDBDriverListSaldo(new[] { supplementTypeParams.DriverId });
            }
        }

        /// <summary>
        /// Deletes by the numeric category written as a string.
        /// </summary>
        void DeleteSupplementType(SupplementTypeParams supplementTypeParams) { _driverSupplements.deleteFromTo(supplementTypeParams.DriverId, supplementTypeParams.FromDate, supplementTypeParams.ToDate, ((int)supplementTypeParams.SupplementsCategoryType).ToString("d")); }

        /// <summary>
        /// Returns the int result of the saldo update. Its time zone comes from PaneUser.TimeZone,
        /// unlike the UserTimeZone used for the other settings.
        /// </summary>
        public int UpdateDBDriverListSaldo(IEnumerable<long> drivers)
        {
            using (var conn = new SqlConnectionWrapper(_commonProperties.ConnectionString))
            {
                return ClientAdapter.UpdateDBDriverListSaldo(conn.Connection, drivers, null, _commonProperties.GSettings.PaneView.ShowUtc, _commonProperties.GSettings.PaneUser.TimeZone);
            }
        }
    }
}
