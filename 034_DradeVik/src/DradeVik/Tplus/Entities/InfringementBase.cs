/*
 * Describes one detected infringement with its period, amounts and overtime values. It is
 * serialized through DataContractSerializer, and only the DataMember properties take part.
 * Instances are ordered and keyed by DbSetId, Start, Type and Number. A CRC64 over the serialized
 * form lets a caller detect whether any data member changed since the previous check.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Utils.NewtonsoftJson;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;

namespace DradeVik.Tplus.Entities
{
    [DataContract( Name = "InfringementBase", Namespace = "http://www.dradevik.ch" )]
    public class InfringementBase : IComparable<InfringementBase>
                                  , IComparable
                                  , IPrimaryKeyString
    {
        static readonly object _locker = new object();
        
        /// <summary>
        /// New instances start with Careless set to true.
        /// </summary>
        public InfringementBase()
        {
            Careless = true;
        }

        #region fields/properties

        [DataMember]
        public GaltaFen.DataContract.Infringements.InfringementType Type { get; set; }

        public bool IsDummy => Type == GaltaFen.DataContract.Infringements.InfringementType.Dummy;

        [DataMember]
        public GaltaFen.DataContract.Infringements.InfringementNumber Number { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public string AdditionalText { get; set; }

        [DataMember]
        public GaltaFen.DataContract.Infringements.InfringementKind Infrikind { get; set; }

        [DataMember]
        public double InfriAmount { get; set; }

        [DataMember]
        public float Over { get; set; }

        [DataMember]
        public TimeSpan Overtime { get; set; }

        [DataMember]
        public TimeSpan Overtime2 { get; set; }

        [DataMember]
        public TimeSpan Overtime3 { get; set; }

        [DataMember]
        public TimeSpan Overtime4 { get; set; }

        [DataMember]
        public TimeSpan BigPausTime { get; set; }

        [DataMember]
        public TimeSpan InjuryValue { get; set; }

        [DataMember]
        public int CountOcurrences { get; set; }

        [DataMember]
        public virtual bool BlindOut { get; set; }

        [DataMember]
        public bool Careless { get; set; }

        [DataMember]
        public DateTime ExactPoint { get; set; }

        [DataMember]
        public bool Coincidence { get; set; }

        [DataMember]
        public int TEBloc { get; set; }

        [DataMember]
        public bool TEBlocMarc { get; set; }

        [DataMember]
        public bool IsHighestFineInBlock { get; set; }

        /// <summary>
        /// Properties from here on carry no DataMember, so they are neither serialized nor part of
        /// the change hash.
        /// </summary>
        public GaltaFen.DataContract.Calendar.InfringementSeverity SeverityClass { get; set; }

        public bool BlindOutOverride { get; set; }

        public long DbSetId { get; set; }

        public long ValuesHash { get; set; }

        public long FirstToStamp { get; set; }

        public long ToStamp { get; set; }

        public int? EventSourceId { get; set; }

        public TimeSpan? MaxRestDuration { get; set; }

        public EventSourcesIdentifications EventSourceIdObj { get; set; }

        /// <summary>
        /// The id and identification object are taken only when the event's source has an
        /// identification whose CountryOfEstablishment is neither 0 nor UNK. Otherwise the previous
        /// values stay.
        /// </summary>
        public void SetEventSourceId(Event eve)
        {
            if (eve?.EventSource?.CurrentIdentification != null &&
                eve.EventSource?.CurrentIdentification.CountryOfEstablishment                  != 0 &&
                eve.EventSource?.CurrentIdentification.CountryOfEstablishment                  != GaltaFen.DataContract.TachoGroups.NationNumeric.UNK)
            {
                EventSourceId    = eve.EventSource.CurrentIdentification.Id;
                EventSourceIdObj = eve.EventSource.CurrentIdentification;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Zero when End is not after Start.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (End > Start)
                    return End - Start;
                return new TimeSpan();
            }
        }

        /// <summary>
        /// Shows a single time when Start equals End, or a range otherwise; both forms end with a
        /// colon and a space.
        /// </summary>
        public string  DateTimeFromToText
        {
            get
            {
                if (Start == End)
                {
                    return $"{Start:dd.MM.yy HH:mm}: ";
                }
                return $"{Start:dd.MM.yy HH:mm} - {End:dd.MM.yy HH:mm}: ";
            }
        }

        private ulong _oldHash = 0;
        
        /// <summary>
        /// Compares the current hash with the one stored by the previous call, then stores the new
        /// one. A second call without changes returns false. The first call returns true unless the
        /// hash is 0.
        /// </summary>
        public bool HashHasChanged()
        {
            var    newHash = BuildValuesHash();
            var result     = !(newHash == _oldHash);
            _oldHash       = newHash;
            return result;
        }
        public ulong BuildValuesHash()
        {
            return Checksum.Crc64Checksum(Serialize(this));
        }

        /// <summary>
        /// A new serializer is built per call, and the static lock lets only one write run at a
        /// time across all instances.
        /// </summary>
        private static byte[] Serialize(InfringementBase instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(InfringementBase));
                lock (_locker)
                {
                    serializer.WriteObject(ms, instance);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A Start inside the inclusive range always counts. Divided daily or weekly periods count
        /// for any range. DoublemannpostenBisLocal also counts when End lies in the range or the
        /// period spans it.
        /// </summary>
        public bool IsInDateRange(DateTime fromDate, DateTime toDate)
        {
            if (Start >= fromDate && Start <= toDate)
            {
                return true;
            }

            if (Number == GaltaFen.DataContract.Infringements.InfringementNumber.DailyPeriodDivided ||
                Number == GaltaFen.DataContract.Infringements.InfringementNumber.WeeklyPeriodDivided)
            {
                return true;
            }

            if (Number      == GaltaFen.DataContract.Infringements.InfringementNumber.DoublemannpostenBisLocal && 
                ((End       >= fromDate && End       <= toDate) ||
                 (Start     <= fromDate && End       >= toDate)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches only on equal Number, Type and Start; every other field is ignored.
        /// </summary>
        public virtual bool ContainsSameNumberAndTypeAndStart(IEnumerable<InfringementBase> infris)
        {
            return infris.
                   Cast<InfringementBase>().
                   Where(item => item.Number == Number && item.Type == Type && item.Start == Start).
                   Any();
        }


        [JsonUnitTestIgnore]
        [CompareIgnore]
        public Func<InfringementBase, IDbConnection, int> PersistOverrideFunction { get; set; } = null;

        #endregion

        #region IComparable<InfringementBase> Members

        /// <summary>
        /// Uses the same four keys, in the same order, as PrimaryKeyString. other must not be null.
        /// </summary>
        public virtual int CompareTo(InfringementBase other)
        {
            int result = 0;

            result = DbSetId.CompareTo(other.DbSetId);
            if (result == 0)
            {
                result = Start.CompareTo(other.Start);
            }
            if (result == 0)
            {
                result = Type.CompareTo(other.Type);
            }
            if (result == 0)
            {
                result = Number.CompareTo(other.Number);
            }

            return result;
        }

        public string PrimaryKeyString => $"Infri DbSetId: {DbSetId} Start: {Start} Type: {Type} Number: {Number}";

        #endregion

        /// <summary>
        /// An object of another type throws InvalidCastException.
        /// </summary>
        public virtual int CompareTo(object obj)   =>  CompareTo((InfringementBase)obj);

        public override string ToString() =>
                $"Infri DbSetId: {DbSetId} Start: {Start} Type: {Type} Number: {Number} End: {End} TEBloc: {TEBloc}";
    }
}
