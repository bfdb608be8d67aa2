/*
 * Recalculates stored driver infringements and reads them back as report rows. The update methods
 * call PersistInfris, which reads the driver's events, computes infringements for the weeks that
 * are out of date and writes them to the store. LoadInfringements works through the drivers,
 * recalculating first where asked, then reads the stored rows, prices them and adds placeholder
 * rows for days without findings, optional severity and prognosis lines and optional driver notes.
 * The active text language and the two advise texts are process-wide static state, so they are set
 * before each driver's rows are built, and the application language is put back afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DradeVik;
using DradeVik.Resources;
using DradeVik.TPlus.Common.Infringements;
using DradeVik.TPlus.Common.Language;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.Infringement
{
    public class InfringementPersist
    {
        /// <summary>
        /// Passed as the last argument of DriverNotesLoader.LoadNotes when notes are added to a
        /// driver's rows.
        /// </summary>
        public const short NoteIdInReport = 2;
        /// <summary>
        /// When false, LoadDriverDayInfringements ends by removing every row whose type is not one
        /// of six kept types, so placeholders, summary lines and notes are dropped.
        /// </summary>
        private readonly bool _isReportMode;
        /// <summary>
        /// Language of the cached advise texts. It starts at -1, so the first call to
        /// SetAdviseTexts loads them.
        /// </summary>
        private static long _languageId = -1;
        /// <summary>
        /// Static: shared by all instances and threads, and copied into every row built after
        /// SetAdviseTexts runs.
        /// </summary>
        private static string _adviseText1;
        private static string _adviseText2;
        /// <summary>
        /// Static, so loads from different instances in the concurrent branch are also serialized.
        /// </summary>
        private static readonly object _driverLoadLock = new object();
        /// <summary>
        /// Captured at construction so it can be restored after rows were built in a driver's
        /// language.
        /// </summary>
        private readonly string _appLang = TextResources.CurrentLangCode;
        private readonly CommonProperties _properties;
        /// <summary>
        /// One-entry cache for LoadLawSettings. It is replaced whenever a different law is asked
        /// for.
        /// </summary>
        private LawSettings _lastLawSettings;

        /// <summary>
        /// Without lawSettings, the cache starts with settings built for law id -1.
        /// </summary>
        public InfringementPersist(CommonProperties properties,
            string appLang = null, LawSettings lawSettings = null, bool isReportMode = true)
        {
            _isReportMode = isReportMode;
            _properties = properties;
            if (appLang != null)
            {
                _appLang = appLang;
            }

            if (lawSettings != null)
            {
                _lastLawSettings = lawSettings;
            }
            else
            {
                _lastLawSettings = new LawSettings(_properties.GSettings, -1);
            }
        }

        /// <summary>
        /// Joins the ids with commas before the query, e.g. [3, 7] becomes "3,7".
        /// </summary>
        public List<InfractionSummary> GetInfractionSummaryForDrivers(List<long> driverIds, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            var driverIdsStr = string.Join(",", driverIds);
            return InfringementBaseLoader.RetreiveInfractionSummary(_properties, driverIdsStr, startDate, endDate, cancellationToken);
        }

        /// <summary>
        /// Projects the driver items to their IxDriver ids and forwards to the id-based overload.
        /// </summary>
        public List<InfringementIllustrated> LoadInfringements(DataStoreService dss, List<DriverItem> driverList,
            DateTime fromDay, DateTime toDay, bool isUseDriverLang = false,
            InfringementBaseLoader.BlindOutMode blindOut = InfringementBaseLoader.BlindOutMode.Undefined,
            bool filterOutDummyInfringements = false, bool addSeverityAndPrognosisLines = false, bool checkForCalculation = true, CancellationToken? token = null, bool showUtc = false, string timeZoneInfoId = null, UpdateInfo? infoHandler = null, bool includeDriverNotes = false, InfringementAdvisingReportSettings infringementAdvisingReportSettings = null)
        {
            return LoadInfringements(dss, driverList.Select(x => x.IxDriver).ToList(), fromDay, toDay, isUseDriverLang, blindOut, filterOutDummyInfringements, addSeverityAndPrognosisLines, checkForCalculation, token, showUtc, timeZoneInfoId, infoHandler, includeDriverNotes, infringementAdvisingReportSettings);
        }

        /// <summary>
        /// Projects the driver items to their IxDriver ids and forwards to the id-based parallel
        /// overload.
        /// </summary>
        public List<InfringementIllustrated> LoadInfringementsParallel(DataStoreService dss, List<DriverItem> driverList,
            DateTime fromDay, DateTime toDay, bool isUseDriverLang = false,
            InfringementBaseLoader.BlindOutMode blindOut = InfringementBaseLoader.BlindOutMode.Undefined,
            bool filterOutDummyInfringements = false, bool addSeverityAndPrognosisLines = false, bool checkForCalculation = true, CancellationToken? token = null, bool showUtc = false, string timeZoneInfoId = null, UpdateInfo? infoHandler = null, bool includeDriverNotes = false, InfringementAdvisingReportSettings infringementAdvisingReportSettings = null)
        {
            return LoadInfringementsParallel(dss, driverList.Select(x => x.IxDriver).ToList(), fromDay, toDay, isUseDriverLang, blindOut, filterOutDummyInfringements, addSeverityAndPrognosisLines, checkForCalculation, token, showUtc, timeZoneInfoId, infoHandler, includeDriverNotes, infringementAdvisingReportSettings);
        }

        /// <summary>
        /// Adds one DriverNote row per note from fromDay to the end of toDay. Each row carries the
        /// driver's shared header, mirror data and law settings. Sequence ids continue from the
        /// caller's counter, so notes follow the driver's other rows.
        /// </summary>
        private void AddDriverNotes(List<InfringementIllustrated> infringements, long driverId, DateTime fromDay, DateTime toDay, DriverHeaderValues headerValues, DriverMirrorDataInfo mirrorDataInfo, LawSettings lawSettings, ref int sequenceId)
        {
            var driverNotes = DriverNotesLoader.LoadNotes(this._properties.ConnectionString, driverId, null, fromDay, toDay.AbsoluteEnd(), this._properties.GSettings.PaneView.ShowUtc, this._properties.GSettings.PaneUser.UserTimeZone, NoteIdInReport);
            if (driverNotes.Count > 0)
            {
                foreach (var note in driverNotes)
                {
                    var illustrated = new InfringementIllustrated();
                    illustrated.HeaderValues = headerValues;
                    illustrated.MirrorDataInfo = mirrorDataInfo;
                    illustrated.LawSettings = lawSettings;
                    illustrated.SequenceId = sequenceId++;
                    illustrated.Start = note.StartDate;
                    illustrated.End = note.EndDate;
                    illustrated.Type = InfringementType.DriverNote;
                    illustrated.AdditionalText = note.Text;
                    infringements.Add(illustrated);
                }
            }
        }

        /// <summary>
        /// Recalculates the stores for all drivers in parallel first when asked. It then loads with
        /// checkForCalculation false, which sends LoadInfringements into its task branch without
        /// computing a second time.
        /// </summary>
        public List<InfringementIllustrated> LoadInfringementsParallel(DataStoreService dss, List<long> driverIds,
            DateTime fromDay, DateTime toDay, bool isUseDriverLang = false,
            InfringementBaseLoader.BlindOutMode blindOut = InfringementBaseLoader.BlindOutMode.Undefined,
            bool filterOutDummyInfringements = false, bool addSeverityAndPrognosisLines = false, bool checkForCalculation = true, CancellationToken? token = null, bool showUtc = false, string timeZoneInfoId = null, UpdateInfo? infoHandler = null, bool includeDriverNotes = false, InfringementAdvisingReportSettings infringementAdvisingReportSettings = null)
        {
            if (checkForCalculation)
            {
                UpdateInfriStoreParallel(dss, driverIds, fromDay, toDay);
            }

            return LoadInfringements(dss, driverIds, fromDay, toDay, isUseDriverLang, blindOut, filterOutDummyInfringements, addSeverityAndPrognosisLines, false, token, showUtc, timeZoneInfoId, infoHandler, includeDriverNotes, infringementAdvisingReportSettings);
        }

        /// <summary>
        /// Fills one list with the rows of all drivers. With checkForCalculation the drivers are
        /// handled one after another and each store is recalculated before it is read. Otherwise
        /// the stores are read as they are.
        /// </summary>
        public List<InfringementIllustrated> LoadInfringements(DataStoreService dss, List<long> driverIdList,
            DateTime fromDay, DateTime toDay, bool isUseDriverLang = false,
            InfringementBaseLoader.BlindOutMode blindOut = InfringementBaseLoader.BlindOutMode.Undefined,
            bool filterOutDummyInfringements = false, bool addSeverityAndPrognosisLines = false, bool checkForCalculation = true, CancellationToken? token = null, bool showUtc = false, string timeZoneInfoId = null, UpdateInfo? infoHandler = null, bool includeDriverNotes = false, InfringementAdvisingReportSettings infringementAdvisingReportSettings = null)
        {
            // Duplicate ids are removed, so a driver listed twice yields one set of rows.
            driverIdList = driverIdList.Distinct().ToList();

            List<InfringementIllustrated> infringements = new();

            if (checkForCalculation)
            {
                foreach (var driverId in driverIdList)
                {
                    // Cancellation is checked only between drivers. On cancel the method returns
                    // null and not the rows built so far, so callers must expect null.
                    if (token != null)
                    {
                        if (token.Value.IsCancellationRequested)
                        {
                            return null;
                        }
                    }

                    // Header and law settings are loaded per driver, because the law in the header
                    // decides the tariff and settings hash.
                    DriverHeaderValues headerValues = DriverItemSet.LoadHeader(dss, driverId,  _properties.GSettings.MilogObj);
                    LawSettings lawSettings = new LawSettings(_properties.GSettings, headerValues.Law);

                    LoadDriverDayInfringements(dss, infringements, driverId, fromDay, toDay, isUseDriverLang, blindOut,
                        headerValues, lawSettings, filterOutDummyInfringements, addSeverityAndPrognosisLines, true, showUtc, timeZoneInfoId, infoHandler, includeDriverNotes, infringementAdvisingReportSettings);
                }
            }
            else
            {
                // In this branch the stores are taken as current and each driver gets a task, but
                // the loads run one at a time, as they switch the shared language and advise
                // texts. Each task fills its own list and only then copies into a
                // ConcurrentBag, so rows of one driver are never mixed with another's during the
                // build, but the order between drivers is not kept.
                Task[] tasks = new Task[driverIdList.Count];

                var driversInfringements = new ConcurrentBag<InfringementIllustrated>();

                for (int i = 0; i < driverIdList.Count; i++)
                {
                    var driverId = driverIdList[i];
                    // If the token is already cancelled when a task is scheduled, that task ends
                    // as cancelled and Task.WaitAll below throws an AggregateException.
                    tasks[i] = RunWithNullableToken(() =>
                    {
                        var infringements = new List<InfringementIllustrated>();
                        // Header and law settings load outside the lock, so only this part can
                        // overlap between tasks.
                        DriverHeaderValues headerValues = DriverItemSet.LoadHeader(dss, driverId,  _properties.GSettings.MilogObj);
                        LawSettings lawSettings = new LawSettings(_properties.GSettings, headerValues.Law);

                        lock (_driverLoadLock)
                        {
                            LoadDriverDayInfringements(dss, infringements, driverId, fromDay, toDay, isUseDriverLang, blindOut,
                                headerValues, lawSettings, filterOutDummyInfringements, addSeverityAndPrognosisLines, false, showUtc, timeZoneInfoId, infoHandler, includeDriverNotes, infringementAdvisingReportSettings);
                        }

                        for (int j = 0; j < infringements.Count; j++)
                        {
                            driversInfringements.Add(infringements[j]);
                        }
                    }, token);
                }

                // Blocks until every driver task finishes. A failed or cancelled task makes this
                // throw, and no list is returned.
                Task.WaitAll(tasks);

                infringements = driversInfringements.ToList();
            }

            // Loading in driver language changed the global text language and culture, so they are
            // reset to the language captured at construction.
            if (isUseDriverLang)
            {
                TextResources.CurrentLangCode = _appLang;
                LangSelection.SetCultureInfo();
            }

            return infringements;
        }

        /// <summary>
        /// Chooses the Task.Run overload by whether a token was given.
        /// </summary>
        private Task RunWithNullableToken(Action action, CancellationToken? token)
        {
            if (!token.HasValue)
            {
                return Task.Run(action);
            }

            return Task.Run(action, token.Value);
        }

        /// <summary>
        /// Appends one driver's rows to infringementsOuterRef in this order: optional summary and
        /// prognosis lines, then day placeholders mixed with stored infringements, then trailing
        /// placeholders, then optional notes. It switches the global text language when
        /// isUseDriverLang is set and overwrites the static advise texts, so calls must not
        /// overlap.
        /// </summary>
        public void LoadDriverDayInfringements(DataStoreService dss, List<InfringementIllustrated> infringementsOuterRef,
            long driverId, DateTime fromDay, DateTime toDay, bool isUseDriverLang,
            InfringementBaseLoader.BlindOutMode blindOut, DriverHeaderValues headerValues, LawSettings lawSettings,
            bool filterOutDummyInfringements = false, bool addSeverityAndPrognosisLines = false,
            bool checkForCalculation = true, bool showUtc = false, string timeZoneInfoId = null, UpdateInfo infoHandler = null, bool includeDriverNotes = false, InfringementAdvisingReportSettings infringementAdvisingReportSettings = null)
        {
            long languageId;
            // A driver language of 0 counts as not set and falls back to the application language.
            // First throws if no defined language has the application's code.
            if (isUseDriverLang)
            {
                languageId = new PropItem(driverId,  PropItem.Source.driver, _properties.ConnectionString, _properties.IxUser).Lang;
                if (languageId == 0)
                {
                    languageId = LangSelection.DefinedLangs.First(x => x.Code == _appLang).DbId;
                }

                // The global text language and culture change here, so translations and advise
                // texts below come out in the driver's language.
                TextResources.CurrentLangCode = LangSelection.GetLangCode(languageId);
                LangSelection.SetCultureInfo();
                headerValues.LanguageId = languageId;
            }
            else
            {
                languageId = LangSelection.DefinedLangs.First(x => x.Code == _appLang).DbId;
                headerValues.LanguageId = languageId;
            }

            // The range is clipped to the driver's employment dates and the time part is dropped.
            fromDay = headerValues.LimitFromDayToEmployed(fromDay).Date;
            toDay = headerValues.LimitToDayToEmployed(toDay).Date;

            // The advise texts are kept in static fields that all instances and parallel tasks
            // share. The concurrent branch of LoadInfringements therefore loads one driver at a
            // time.
            SetAdviseTexts((int)headerValues.LanguageId, infringementAdvisingReportSettings);
            // Recalculation runs before the read, so the rows read next reflect current events.
            if (checkForCalculation)
            {
                PersistInfris(dss, _properties.GSettings, driverId, fromDay, toDay, headerValues.SelfDriver, lawSettings,
                    showUtc, timeZoneInfoId, infoHandler);
            }

            DriverMirrorDataInfo refDatas;
            List<InfringementIllustrated> infringements;
            // The connection is held only for the two reads and is closed before pricing.
            using (var con = dss.GetSqlConnection())
            {
                refDatas = LoadReferences.GetMirroredDataInfo(driverId, con);
                infringements = InfringementBaseLoader.Retreive<InfringementIllustrated>(driverId,
                    lawSettings.SettingsHash, fromDay.Date, toDay, blindOut, "16", true, con, null,
                    filterOutDummyInfringements);
            }

            InfringementDefinition infringementDefinition = new InfringementDefinition(_properties.GSettings,
                lawSettings.TarifCountry);

            // Category filtering runs before amounts and totals, so the fines and prognosis count
            // only the selected types.
            if (infringementAdvisingReportSettings?.SelectedInfringementCategories != null)
            {
                infringements = InfringementTypesSelection.GetFilteredSelectedInfringementTypes(infringements, infringementAdvisingReportSettings);
            }

            foreach (var infringement in infringements)
            {
                infringementDefinition.SetInfringementAmount(infringement);
            }

            // Runs after each infringement has its own amount, and works on the list as one set
            // within fromDay to toDay.
            InfringementDefinition.Set_coordinated_fines_and_severity_24hours(
                infringements.Cast<InfringementBaseWithFines>().ToList(), lawSettings, fromDay, toDay);

            // The option flag for the fines calculation comes from the licence flags and licence
            // option 99.
            bool addMi2t2f = LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(99) == 0;

            // The totals drive both the severity summary and the prognosis lines.
            InfringementCollectionTotals infringementCollectionTotals = new FinesCalculation(lawSettings.TarifCountry,
                addMi2t2f).FineAmount(infringements, lawSettings.TariffName, fromDay, toDay);

            // Sequence ids restart at 0 for each driver, so they are unique only within one
            // driver's rows.
            int sequenceId = 0;

            // Summary and prognosis rows are added before the day rows and take the lowest
            // sequence ids.
            if (addSeverityAndPrognosisLines)
            {
                AddSeveritySummaryForDriver(infringementsOuterRef, infringementCollectionTotals, lawSettings,
                    headerValues, refDatas, fromDay, ref sequenceId);
                AddPrognosisLines(infringementsOuterRef, infringementCollectionTotals, lawSettings, headerValues,
                    refDatas, fromDay, toDay, ref sequenceId);
            }

            // The day cursor starts one day early, so its first step lands on fromDay. Example:
            // fromDay 1 March and infringements on 1 and 3 March give placeholders for 1 March,
            // then 2 and 3 March, each before that day's infringements. The loop relies on the
            // list being in ascending DayDate order.
            DateTime dayIndex = fromDay.Date.AddDays(-1);

            foreach (var infri in infringements)
            {
                if (!filterOutDummyInfringements)
                {
                    // Adds one placeholder for each day up to and including this infringement's
                    // day. A day with several infringements gets only one placeholder.
                    while (dayIndex < infri.DayDate)
                    {
                        dayIndex = dayIndex.AddDays(1);
                        var infri2 = GetNewInfringementIllustrated(dayIndex, sequenceId++, headerValues, refDatas,
                            lawSettings);
                        infringementsOuterRef.Add(infri2);
                    }
                }

                infri.SequenceId = sequenceId++;
                infri.HeaderValues = headerValues;
                infri.MirrorDataInfo = refDatas;
                infri.LawSettings = lawSettings;
                infri.AdviseText1 = _adviseText1;
                infri.AdviseText2 = _adviseText2;
                // Time values are zeroed on every stored row before it is handed on.
                infri.DriveTime = 0.0;
                infri.RelevantSoldTime = 0.0;
                // Texts are translated in the current culture, which is the driver's when
                // isUseDriverLang is set.
                infri.SetCurrentCultureTranslations();
                infringementsOuterRef.Add(infri);
            }

            // Fills the days after the last infringement. Example: cursor at 3 March and toDay 5
            // March add placeholders for 4 and 5 March. With no infringements, every day from
            // fromDay to toDay gets one.
            if (!filterOutDummyInfringements)
            {
                while (dayIndex < toDay)
                {
                    dayIndex = dayIndex.AddDays(1);
                    var infri = GetNewInfringementIllustrated(dayIndex, sequenceId++, headerValues, refDatas, lawSettings);
                    infringementsOuterRef.Add(infri);
                }
            }

            // Notes come last and take the next sequence ids after the day rows.
            if (includeDriverNotes)
            {
                AddDriverNotes(infringementsOuterRef, driverId, fromDay, toDay, headerValues, refDatas, lawSettings, ref sequenceId);
            }

            // The filter runs over the whole shared list, so rows of drivers appended earlier are
            // filtered again.
            if (!_isReportMode)
            {
                infringementsOuterRef.RemoveAll(c =>
                    c.Type != InfringementType.Moderate &&
                    c.Type != InfringementType.Seriouse &&
                    c.Type != InfringementType.VerySeriouse &&
                    c.Type != InfringementType.MSIWarning &&
                    c.Type != InfringementType.TachographCard &&
                    c.Type != InfringementType.DriverCard);
            }
        }

        /// <summary>
        /// Reloads the static advise texts when the report text settings changed, the language
        /// differs from the cached one, or a text is missing. Otherwise the cached texts stay.
        /// Per-language texts in the report settings win over the Report108 texts. Those in turn
        /// fall back to resource texts in the current language.
        /// </summary>
        private void SetAdviseTexts(int languageId, InfringementAdvisingReportSettings infringementAdvisingReportSettings)
        {
            if (_properties.GSettings.Report108.TextChanged ||
                languageId != _languageId || _adviseText1 == null || _adviseText2 == null)
            {
                // The cached language is set before the texts are read, and the Report108 lookups
                // below use this stored value.
                _languageId = languageId;

                // Default texts come from the text resources in the current global language, which
                // may be the driver's.
                string defaultAdviseText1 = TextResources.GetText(5362,
                    "Folgende Verstöße des/der oben genannten Fahrers/Fahrerin gegen die untenstehende Verordnungen oder Gesetze wurden festgestellt:");
                string defaultAdviseText2 = TextResources.GetText(3312,
                    "Der/Die unterzeichnende Fahrer/Fahrerin, bestätigt hiermit, dass er/sie über die hier aufgelisteten Verstöße in Kenntnis gesetzt wurde") + " " +
                    TextResources.GetText(3313,
                    "und dass er/sie belehrt und aufgefordert wurde, zukünftig die gesetzlichen Lenk- und Ruhezeiten sowie die Bestimmungen des Arbeitszeitgesetzes einzuhalten.");

                // validate if Language is found in infringementAdvisingReportSettings
                if (infringementAdvisingReportSettings?.Text1Lang?.ContainsKey(languageId) == true)
                {
                    _adviseText1 = infringementAdvisingReportSettings.Text1Lang[languageId];
                }
                else
                {
                    _adviseText1 = _properties.GSettings.Report108.GetText1Lang(_languageId, defaultAdviseText1);
                }

                // validate if Language is found in infringementAdvisingReportSettings
                if (infringementAdvisingReportSettings?.Text2Lang?.ContainsKey(languageId) == true)
                {
                    _adviseText2 = infringementAdvisingReportSettings.Text2Lang[languageId];
                }
                else
                {
                    _adviseText2 = _properties.GSettings.Report108.GetText2Lang(_languageId, defaultAdviseText2);
                }
            }
        }

        /// <summary>
        /// Reads the per-day list from the store without recalculating first. Law settings come
        /// from the one-entry cache.
        /// </summary>
        public List<KeyValuePair<DateTime, int>> GetDaysListWithDriverInfringements(DataStoreService dss, long driverId,
            DateTime fromDay, DateTime toDay)
        {
            DriverHeaderValues headerValues = DriverItemSet.LoadHeader(dss, driverId,  _properties.GSettings.MilogObj);
            LawSettings lawSettings = LoadLawSettings(headerValues.Law);
            using (var con = dss.GetSqlConnection())
            {
                return InfringementBaseLoader.GetDaysListWithDriverInfringements(driverId, lawSettings?.SettingsHash,
                    fromDay, toDay, con, null);
            }
        }

        /// <summary>
        /// Builds its own data store service from the connection string. Thread count is
        /// ceiling(cores × 0.4): 8 cores give 3.2, so 4 threads, and 1 core gives 1. A cancelled
        /// token makes Parallel.ForEach throw OperationCanceledException.
        /// </summary>
        public void UpdateInfriStoreParallel(string connectionString, List<long> driverIds, DateTime startDate,
            DateTime endDate, CancellationToken cancellationToken)
        {
            DataStoreService dss = new DataStoreService(connectionString, true);
            var infriDriverInfos = InfriDriverInfo.LoadDrivers(dss, driverIds, startDate, endDate);
            int scorerThreads = (int)Math.Ceiling(Environment.ProcessorCount * 0.2 * 2);
            ParallelOptions po = new ParallelOptions
            {
                MaxDegreeOfParallelism = scorerThreads,
                CancellationToken = cancellationToken
            };

            // Runs PersistInfris per driver on several threads. Each call resolves law settings
            // through the shared one-entry cache.
            Parallel.ForEach(infriDriverInfos, po,
                item => { PersistInfris(dss, item, _properties.GSettings.PaneView.ShowUtc, this._properties.GSettings.PaneUser.TimeZone); });
        }

        /// <summary>
        /// Same parallel recalculation on the given service, without cancellation. Null dates pass
        /// straight to LoadDrivers.
        /// </summary>
        public void UpdateInfriStoreParallel(DataStoreService dss, List<long> driverIds,
            DateTime? fromDay = null, DateTime? toDay = null)
        {
            List<InfriDriverInfo> infriDriverInfos = InfriDriverInfo.LoadDrivers(dss, driverIds, fromDay, toDay);
            int scorerThreads = (int)Math.Ceiling(Environment.ProcessorCount * 0.2 * 2);
            ParallelOptions po = new ParallelOptions
            {
                MaxDegreeOfParallelism = scorerThreads
            };

            Parallel.ForEach(infriDriverInfos, po, item => { PersistInfris(dss, item, _properties.GSettings.PaneView.ShowUtc, this._properties.GSettings.PaneUser.TimeZone); });
        }

        /// <summary>
        /// Recalculates the drivers found for the user and group one by one. It returns how many
        /// had a store that was out of date, since PersistInfris returns 1 or 0.
        /// </summary>
        public int UpdateInfriStore(DataStoreService dss, long userId, long groupId,
            DateTime? fromDay = null, DateTime? toDay = null)
        {
            List<InfriDriverInfo> infriDriverInfos = InfriDriverInfo.LoadDrivers(dss, userId, groupId, fromDay, toDay);
            int count = 0;
            foreach (var driverinfo in infriDriverInfos)
            {
                count += PersistInfris(
                    dss,
                    driverinfo,
                    this._properties.GSettings.PaneView.ShowUtc,
                    this._properties.GSettings.PaneUser.TimeZone);
            }

            return count;
        }

        /// <summary>
        /// Returns false without work when the driver's range is empty, and true only if a
        /// recalculation ran.
        /// </summary>
        public bool UpdateInfriStore(DataStoreService dss, long driverId, DateTime? fromDay = null,
            DateTime? toDay = null)
        {
            InfriDriverInfo driverinfo = InfriDriverInfo.LoadDriver(dss, driverId, fromDay, toDay);
            if (driverinfo.FromDay > driverinfo.ToDay)
                return false;

            return PersistInfris(
                dss,
                driverinfo,
                this._properties.GSettings.PaneView.ShowUtc,
                this._properties.GSettings.PaneUser.TimeZone) > 0;
        }

        /// <summary>
        /// Resolves law settings from the driver's law id and forwards the driver's range and
        /// self-driver flag to the main overload.
        /// </summary>
        private int PersistInfris(DataStoreService dss, InfriDriverInfo driverinfo, bool showUtc, string timeZoneInfoId, UpdateInfo infoHandler = null, bool endWithFullWeek = true)
        {
            LawSettings lawSettings = LoadLawSettings(driverinfo.DriverLaw);
            return this.PersistInfris(
                dss,
                this._properties.GSettings,
                driverinfo.IxDriver,
                driverinfo.FromDay,
                driverinfo.ToDay,
                driverinfo.SelfDriver,
                lawSettings,
                showUtc,
                timeZoneInfoId,
                infoHandler);
        }

        /// <summary>
        /// Returns 1 after recomputing and storing, or 0 when nothing from the asked range needs
        /// it. Both dates are first cut by CutToExpectedDate, and the range end moves to a Sunday.
        /// </summary>
        private int PersistInfris(DataStoreService dss,
            CommonSettings settings, long driverId,
            DateTime fromDay, DateTime toDay,
            bool selfDriver, LawSettings lawSettings, bool showUtc, string timeZoneInfoId, UpdateInfo infoHandler)
        {
            fromDay = DssBase.CutToExpectedDate(fromDay);
            toDay = DssBase.CutToExpectedDate(toDay);

            // Moves the end to the Sunday that GetNext returns, so recalculation ends on a Sunday.
            toDay = toDay.GetNext(DayOfWeek.Sunday);

            DateTime updatFrom;
            using (var con = dss.GetSqlConnection(180))
            {
                // Asks the store for the first day that needs recomputing within this range and
                // law settings hash.
                updatFrom = InfringementBaseLoader.RecalculateFrom(driverId, lawSettings.SettingsHash,
                    fromDay, toDay, con);
            }

            // A start day after toDay means the store is current, so no events are read.
            if (updatFrom <= toDay)
            {
                DateTime wrStart = toDay;
                // Events are read from one day before the first day to recompute until 21 days
                // past the Sunday after toDay. Computing only for updatFrom to toDay still sees
                // the events next to that range.
                DateTime evStart = updatFrom.AddDays(-1);
                DateTime evEnd = toDay.GetNext(DayOfWeek.Sunday).AddDays(21);

                EventsCollection guEvents = dss.CreateLoadEvents(this._properties.GSettings.PaneUser.TimeZone, this._properties.GSettings.PaneView.ShowUtc).Load(driverId, -1, evStart.ToUniversalTime(), evEnd.ToUniversalTime(), settings.ProgOptions.Deactivate_events_mirroring_2020, settings.PaneDDDFileSaveOptions.IgnoreOverlappedManualEntriesInRenewalCards);

                DriverInfringementRules computing = new DriverInfringementRules();
                // Rules are computed for updatFrom to wrStart with week averages for fromDay to
                // toDay, using the user's time zone.
                computing.ComputeInfris(guEvents, updatFrom, wrStart, false, driverId, selfDriver, lawSettings,
                    this.LoadWeeksAverages(dss, driverId, fromDay, toDay, showUtc, timeZoneInfoId, infoHandler), showUtc, settings.PaneUser.UserTimeZone);

                // Replaces the stored span updatFrom to wrStart, tagged with the database
                // timestamp taken when the events were loaded.
                StoreInfringements(dss, computing.Infringements, driverId, lawSettings, updatFrom, wrStart,
                    guEvents.DbTimestampAtLoadTime);

                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Law ids of 0 or less map to law 0. For example, a header law of -1 gives (Laws)0.
        /// </summary>
        private LawSettings LoadLawSettings(long lawId)
        {
            return LoadLawSettings((Laws)(lawId > 0 ? (int)lawId : 0));
        }


        private LawSettings LoadLawSettings(Laws law)
        {
            // The field is read once into a local, so a call running in parallel that replaces the
            // cache cannot swap the object this call returns.
            var lastLawSettings = _lastLawSettings;
            if (lastLawSettings == null || law != lastLawSettings.Law)
            {
                lastLawSettings = new LawSettings(_properties.GSettings, law, false);
                _lastLawSettings = lastLawSettings;
            }

            return lastLawSettings;
        }

        /// <summary>
        /// Adds a header row, one row per severity summary and a total row, all dated fromDay. The
        /// total sums the summaries: Min and Driver get the driver sum, Max and Company the company
        /// sum. Example: summaries of 50/100 and 30/60 give Driver 80 and Company 160.
        /// </summary>
        private void AddSeveritySummaryForDriver(
            List<InfringementIllustrated> infringements, 
            InfringementCollectionTotals infringementCollectionTotals,
            LawSettings lawSettings, DriverHeaderValues headerValues, DriverMirrorDataInfo mirrorDataInfo,
            DateTime fromDay, ref int sequenceId)
        {
            DateTime d = fromDay;
            var headerIllustrated = GetNewInfringementIllustrated(d, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
            headerIllustrated.SetInfringementSummaryHeader(lawSettings);
            infringements.Add(headerIllustrated);

            List<InfringementSummary> infringementSummary 
                = InfractionTexts.GetInfringementSummaries(infringementCollectionTotals, lawSettings,
                    lawSettings.TariffName, true, false);

            var totalDriver = 0f;
            var totalCompany = 0f;
            foreach (var summary in infringementSummary)
            {
                var illustrated = GetNewInfringementIllustrated(d, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                illustrated.SetInfringementSummaryLine(summary);
                infringements.Add(illustrated);

                totalDriver += summary.TotalDriver;
                totalCompany += summary.TotalCompany;
            }

            var totalIllustrated = GetNewInfringementIllustrated(d, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
            totalIllustrated.SetSeverityClassSummaryLineTotal(infringementCollectionTotals);
            totalIllustrated.Amount.Min = totalIllustrated.Amount.Driver = totalDriver;
            totalIllustrated.Amount.Max = totalIllustrated.Amount.Company = totalCompany;
            infringements.Add(totalIllustrated);
        }

        /// <summary>
        /// Adds one line for each severity class with a positive total, in the order MI, SI, VSI,
        /// MSI. An overall prognosis line follows when the totals report one for the range.
        /// </summary>
        private void AddPrognosisLines(List<InfringementIllustrated> infringements, InfringementCollectionTotals infringementCollectionTotals,
            LawSettings lawSettings, DriverHeaderValues headerValues, DriverMirrorDataInfo mirrorDataInfo,
            DateTime fromDay, DateTime toDay, ref int sequenceId)
        {
            if (infringementCollectionTotals.TotalMI > 0)
            {
                var illustrated = GetNewInfringementIllustrated(fromDay, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                illustrated.SetSeverityClassPrognosisLine(
                    InfractionTexts.InfringementSeverityText(InfringementSeverity.MI), infringementCollectionTotals.TotalMI);
                infringements.Add(illustrated);
            }

            if (infringementCollectionTotals.TotalSI > 0)
            {
                var illustrated = GetNewInfringementIllustrated(fromDay, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                illustrated.SetSeverityClassPrognosisLine(
                    InfractionTexts.InfringementSeverityText(InfringementSeverity.SI), infringementCollectionTotals.TotalSI);
                infringements.Add(illustrated);
            }

            if (infringementCollectionTotals.TotalVSI > 0)
            {
                var illustrated = GetNewInfringementIllustrated(fromDay, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                illustrated.SetSeverityClassPrognosisLine(
                    InfractionTexts.InfringementSeverityText(InfringementSeverity.VSI), infringementCollectionTotals.TotalVSI);
                infringements.Add(illustrated);
            }

            if (infringementCollectionTotals.TotalMSI > 0)
            {
                var illustrated = GetNewInfringementIllustrated(fromDay, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                illustrated.SetSeverityClassPrognosisLine(
                    InfractionTexts.InfringementSeverityText(InfringementSeverity.MSI), infringementCollectionTotals.TotalMSI);
                infringements.Add(illustrated);
            }

            if (infringementCollectionTotals.HasPrognosis(fromDay, toDay, out var crime6Period,
                out var severity, out var crime2year))
            {
                var illustrated = GetNewInfringementIllustrated(fromDay, sequenceId++, headerValues, mirrorDataInfo, lawSettings);
                var severityPrognosis
                    = InfractionTexts.GetSeverityPrognosis(crime6Period, severity, crime2year, false, 1);
                illustrated.SetSeverityClassPrognosisLine(severityPrognosis, null);
                // A prognosis severity of 3 or more marks the line red.
                if (severity >= 3)
                {
                    illustrated.IsSummaryLineRed = true;
                }

                infringements.Add(illustrated);
            }
        }

        /// <summary>
        /// Builds an empty row for a day with the driver's shared header, mirror data, law settings
        /// and the advise texts current at the time of the call.
        /// </summary>
        private InfringementIllustrated GetNewInfringementIllustrated(DateTime day,
            int sequenceId, DriverHeaderValues headerValues, DriverMirrorDataInfo mirrorDataInfo, LawSettings lawSettings)
        {
            InfringementIllustrated infri = new InfringementIllustrated(day);
            infri.SequenceId = sequenceId;
            infri.HeaderValues = headerValues;
            infri.MirrorDataInfo = mirrorDataInfo;
            infri.LawSettings = lawSettings;
            infri.AdviseText1 = _adviseText1;
            infri.AdviseText2 = _adviseText2;
            return infri;
        }

        /// <summary>
        /// Updates the driver's balance data first, then builds the week-average table on the same
        /// connection while it is still open. The connection closes when the method returns.
        /// </summary>
        private IEnumerable<IWeekAverageForInfringement> LoadWeeksAverages(DataStoreService dss, long driverId, DateTime wrStart, DateTime wrEnd, bool displayUtc, string timeZoneInfoId, UpdateInfo infoHandler)
        {
            using (SqlConnection con = new SqlConnectionWrapper(dss.GetSqlConnectionString(), IsolationLevel.Unspecified).Connection)
            {
                ClientAdapter.UpdateDBDriverListSaldo(con, new long[] { driverId }, infoHandler, displayUtc, timeZoneInfoId);
                return new DriverWeekAverageLawTbl(
                    con,
                    this._properties.GSettings, 
                    driverId, wrStart, wrEnd, false, displayUtc, timeZoneInfoId);
            }
        }

        /// <summary>
        /// Opens its own connection and writes the infringements for from to to under the law
        /// settings hash and infringement version. It returns the Store result.
        /// </summary>
        public static int StoreInfringements<T>(DataStoreService dss, IList<T> infris, long driverId,
            LawSettings lawSettings, DateTime from, DateTime to, long toStamp) where T : InfringementBase
        {
            using (var con = dss.GetSqlConnection())
            {
                return InfringementBaseLoader.Store(infris, driverId, lawSettings.SettingsHash,
                    lawSettings.InfriVersion, from, to,
                    toStamp, true, con);
            }
        }
        
    }
}
