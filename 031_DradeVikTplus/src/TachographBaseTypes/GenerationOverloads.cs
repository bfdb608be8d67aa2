/*
 * The parser passes the data generation (DataStructureVersion) where the record files of the 1.0.2
 * snapshot take bool isGen2. These constructors take the generation: Gen2 means Gen2Version1 and
 * later. Records whose layout changed again in Gen2v2 (the place record) hand the generation on.
 * VuEventRecordArray is the fault array read as events (with the similar-events byte).
 */
using System;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// The comparison relies on the declared order of DataStructureVersion: every value at or above
    /// Gen2Version1 counts as Gen2, including any later Gen2 version.
    /// </summary>
    internal static class Generation
    {
        internal static bool IsGen2(DataStructureVersion gen) => gen >= DataStructureVersion.Gen2Version1;
    }

    public partial class VuFaultRecord
    {
        /// <summary>
        /// The fault or event choice passes through unchanged; only the generation is turned into
        /// the bool the other constructor takes.
        /// </summary>
        public VuFaultRecord(IBsBuffer b, bool isEvent, DataStructureVersion gen)
            : this(b, isEvent, Generation.IsGen2(gen))
        {
        }
    }

    public sealed partial class VuFaultRecordArray
    {
        /// <summary>
        /// The factory passes isEvent false, so each record is read as a fault. It ignores the size
        /// argument and sets true as the tuple's second item for every record. ReadRecords runs
        /// after the base constructor has stored the buffer and the factory.
        /// </summary>
        public VuFaultRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuFaultRecord, bool>(new VuFaultRecord(bsBuffer, false, gen), true))
        {
            ReadRecords();
        }
    }

    /// <summary>
    /// This type shares VuFaultRecord with the fault array but passes isEvent true, which is the
    /// case where the record reads the similar-events byte. It therefore cannot reuse
    /// VuFaultRecordArray's factory.
    /// </summary>
    public sealed class VuEventRecordArray : RecordArray<VuFaultRecord>
    {
        public VuEventRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuFaultRecord, bool>(new VuFaultRecord(bsBuffer, true, gen), true))
        {
            ReadRecords();
        }
    }

    public partial class VuIdentification
    {
        /// <summary>
        /// This constructor maps the generation to the bool flag and chains to it.
        /// </summary>
        public VuIdentification(IBsBuffer b, DataStructureVersion gen)
            : this(b, Generation.IsGen2(gen))
        {
        }
    }

    public sealed partial class VuIdentificationRecordArray
    {
        /// <summary>
        /// Each record is built from the generation, so Gen1 and Gen2 identification layouts go
        /// through the overload above.
        /// </summary>
        public VuIdentificationRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuIdentification, bool>(new VuIdentification(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed partial class VuIntelligentTransportSystemConsentRecordArray
    {
        /// <summary>
        /// The record exists in Gen2 data only and has one layout.
        /// </summary>
        public VuIntelligentTransportSystemConsentRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : this(buffer)
        {
        }
    }

    public sealed partial class VuPowerSupplyInterruptionRecordArray
    {
        /// <summary>
        /// The record exists in Gen2 data only and has one layout.
        /// </summary>
        public VuPowerSupplyInterruptionRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : this(buffer)
        {
        }
    }

    public partial class VuOverSpeedingEventRecord
    {
        /// <summary>
        /// This constructor maps the generation to the bool flag and chains to it.
        /// </summary>
        public VuOverSpeedingEventRecord(IBsBuffer b, DataStructureVersion gen)
            : this(b, Generation.IsGen2(gen))
        {
        }
    }

    public sealed partial class VuOverSpeedingEventRecordArray
    {
        /// <summary>
        /// Each record is built with the same generation that the whole array was given.
        /// </summary>
        public VuOverSpeedingEventRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuOverSpeedingEventRecord, bool>(new VuOverSpeedingEventRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public partial class VuPlaceDailyWorkPeriodRecord
    {
        /// <summary>
        /// This constructor sets its properties itself instead of chaining. It keeps the buffer
        /// order of card number first, then place. The full generation, not just the bool, goes to
        /// FullCardNumberAndGeneration, which reads its generation byte only for Gen2, and to
        /// PlaceRecord, whose layout changed again in Gen2v2.
        /// </summary>
        public VuPlaceDailyWorkPeriodRecord(IBsBuffer buffer, DataStructureVersion gen)
        {
            this.IsGen2 = Generation.IsGen2(gen);
            this.FullCardNumber = new FullCardNumberAndGeneration(buffer, gen);
            this.Place = new PlaceRecord(buffer, gen, true);
        }
    }

    public sealed partial class VuPlaceDailyWorkPeriodRecordArray
    {
        /// <summary>
        /// Records are read in the order the buffer holds them, each built with the array's
        /// generation.
        /// </summary>
        public VuPlaceDailyWorkPeriodRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuPlaceDailyWorkPeriodRecord, bool>(new VuPlaceDailyWorkPeriodRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed partial class VuSensorPairedRecordArray
    {
        /// <summary>
        /// SensorPaired takes the generation directly, so no bool mapping happens here.
        /// </summary>
        public VuSensorPairedRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<SensorPaired, bool>(new SensorPaired(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public partial class VuTimeAdjustmentRecord
    {
        /// <summary>
        /// This constructor maps the generation to the bool flag and chains to it.
        /// </summary>
        public VuTimeAdjustmentRecord(IBsBuffer buffer, DataStructureVersion gen)
            : this(buffer, Generation.IsGen2(gen))
        {
        }
    }

    public sealed partial class VuTimeAdjustmentRecordArray
    {
        /// <summary>
        /// The time adjustment layout is chosen per record through the overload above.
        /// </summary>
        public VuTimeAdjustmentRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuTimeAdjustmentRecord, bool>(new VuTimeAdjustmentRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public partial class WorkshopCardApplicationIdentification
    {
        /// <summary>
        /// This constructor maps the generation to the bool flag and chains to it.
        /// </summary>
        public WorkshopCardApplicationIdentification(IBsBuffer b, DataStructureVersion gen)
            : this(b, Generation.IsGen2(gen))
        {
        }
    }

    public partial class WorkshopCardCalibrationRecord
    {
        /// <summary>
        /// This constructor maps the generation to the bool flag and chains to it.
        /// </summary>
        public WorkshopCardCalibrationRecord(IBsBuffer b, DataStructureVersion gen)
            : this(b, Generation.IsGen2(gen))
        {
        }
    }
}
