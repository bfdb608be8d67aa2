/*
 * Parses the record block tagged 0x12 into high-resolution speed records. Each record has a
 * trigger type, a trigger time, and two 240-byte speed strings, one before the trigger and one
 * after it. The constructor also scans both strings for peak speed and the largest
 * sample-to-sample change. AddNodeDetails expands each record into timestamped SpeedInfo entries
 * in ScanData.Speeds and tags the reference type as BS. CsvPre and CsvPost flatten the summary
 * values, and CsvTest re-parses those strings for a readable dump.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuHighResolutionSpeedEventRecords 
    /// </summary>
    public class STREP12Node : TachoPlus.Parser.Nodes.BsNode
    {
        /// <summary>
        /// This is a single byte, so a block can hold at most 255 records. The byte loop counter
        /// below cannot overflow.
        /// </summary>
        public byte NoOfHighResSpeedRecords { get; private set; }
        public List<HighResSpeedRecord> HighResSpeedRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 12: HighResSpeedRecords";
            if (!this.Check(1, 0x12))
            {
                return false;
            }
            this.NoOfHighResSpeedRecords = new INTEGER_U8(this);
            this.HighResSpeedRecordList = new List<HighResSpeedRecord>();
            // The loop stops at the first ParseError, and validation still returns true with the
            // records collected so far.
            for (byte i = 0; i < this.NoOfHighResSpeedRecords && !this.ParseError; i++)
            {
                this.HighResSpeedRecordList.Add(new HighResSpeedRecord(this));

            }
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Records are expanded in the order they were read, so ScanData.Speeds receives them
            // in file order.
            foreach (var item in this.HighResSpeedRecordList)
            {
                item.AddNodeDetails(buffer);
            }
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }

    }
    /// <summary>
    /// HighResSpeedRecord 
    /// </summary>
    public class HighResSpeedRecord
    {
        public HighResTriggerTypes HighResTriggerType { get; private set; }
        public TimeReal HighResTriggerTime { get; private set; }
        public byte SpeedMaxPre { get; private set; }
        public int AccMaxPre { get; private set; }        
        public OCTET_STRING SpeedPre { get; private set; }
        public byte SpeedMaxPost { get; private set; }
        public int AccMaxPost { get; private set; }
        public OCTET_STRING SpeedPost { get; private set; }

        /// <summary>
        /// Both speed strings are read from the buffer first. The maxima and accelerations are then
        /// computed from the bytes they reference.
        /// </summary>
        public HighResSpeedRecord(IBsBuffer buffer)
        {
            this.HighResTriggerType = (HighResTriggerTypes)(byte)new INTEGER_U8(buffer);
            this.HighResTriggerTime = new TimeReal(buffer);
            this.SpeedPre = new OCTET_STRING(buffer, 240);
            this.SpeedPost = new OCTET_STRING(buffer, 240);

            // prev is deliberately not reset between the two loops. The first post-trigger
            // difference is therefore taken against the last pre-trigger sample.
            byte prev = 0;
            for (int i = 0; i < 240; i++)
            {
                var speedAtOffset = this.SpeedPre.Buffer[this.SpeedPre.Start + i];
                this.SpeedMaxPre = System.Math.Max(this.SpeedMaxPre, speedAtOffset);
               
                // The first pre sample has no predecessor, so it only counts toward the maximum.
                if(i > 0)
                {
                    int acc = speedAtOffset - prev;
                    // The signed difference is kept, but comparison uses magnitude, and on a tie
                    // the earlier value wins. For example, samples 50, 52, 47 give changes +2 and
                    // -5, so AccMaxPre becomes -5.
                    if(System.Math.Abs(acc) > System.Math.Abs(this.AccMaxPre) )
                    {
                        this.AccMaxPre = acc;
                    }
                }
                prev = speedAtOffset;
            }
            for (int i = 0; i < 240; i++)
            {
                var speedAtOffset = this.SpeedPost.Buffer[this.SpeedPost.Start + i];
                this.SpeedMaxPost = System.Math.Max(this.SpeedMaxPost, speedAtOffset);
                // At i = 0 this compares against the final pre-trigger sample, so the post loop
                // checks 240 changes where the pre loop checks 239.
                int acc = speedAtOffset - prev;
                if (System.Math.Abs(acc) > System.Math.Abs(this.AccMaxPost))
                {
                    this.AccMaxPost = acc;
                }
                prev = speedAtOffset;
            }
        }
        public override string ToString()
        {
            // The value shown is whichever of AccMaxPre and AccMaxPost has the larger magnitude.
            // Pre wins ties.
            return "HighResSpeedRecord (" + this.HighResTriggerTime.ToDateTimeString() +" "+ this.HighResTriggerType.ToString()+" "+ ((System.Math.Abs(AccMaxPre) > System.Math.Abs(AccMaxPost) ? AccMaxPre : AccMaxPost).ToString()) + " m/s2):" ;
            
        }

        /// <summary>
        /// Each record adds 480 entries: 240 pre samples, one trigger sample, and 239 post samples.
        /// The SpeedInfo type depends on whether the trigger was AccGt3mps2.
        /// </summary>
        public void AddNodeDetails(ScanData buffer)
        {
            for (int i = 0; i < 240; i++)
            {
                var speedAtOffset = this.SpeedPre.Buffer[this.SpeedPre.Start + i];
                // Pre samples are spaced 250 ms apart, ending just before the trigger. For
                // example, i = 0 falls 60 s before the trigger, and i = 239 falls 250 ms before
                // it.
                var speedInfo = new SpeedInfo(this.HighResTriggerType == HighResTriggerTypes.AccGt3mps2 ? SpeedInfoType.HiResSpeedAccPre : SpeedInfoType.HiResSpeedZeroPre, ((System.DateTime)this.HighResTriggerTime).AddMilliseconds(-60000 + i * 250), speedAtOffset);
                buffer.Speeds.Add(speedInfo);
            }

            // The trigger instant takes the sample at the post string's start offset.
            var triggerSpeedInfo = new SpeedInfo(this.HighResTriggerType == HighResTriggerTypes.AccGt3mps2 ? SpeedInfoType.HiResSpeedAcc : SpeedInfoType.HiResSpeedZero, this.HighResTriggerTime, this.SpeedPre.Buffer[this.SpeedPost.Start]);
            buffer.Speeds.Add(triggerSpeedInfo);

            // Starting at 1 skips the post sample already emitted as the trigger entry. i = 1
            // lands 250 ms after the trigger and i = 239 lands 59.75 s after it.
            for (int i = 1; i < 240; i++)
            {
                var speedAtOffset = this.SpeedPost.Buffer[this.SpeedPost.Start + i];
                var speedInfo = new SpeedInfo(this.HighResTriggerType == HighResTriggerTypes.AccGt3mps2 ? SpeedInfoType.HiResSpeedAccPost : SpeedInfoType.HiResSpeedZeroPost, ((System.DateTime)this.HighResTriggerTime).AddMilliseconds(i * 250), speedAtOffset);
                buffer.Speeds.Add(speedInfo);
            }
        }

        public string CsvPre
        {
            get
            {

                // The format is "max;acc;samples". CsvTest decodes the third field as Base64, so
                // it relies on ToCSV producing Base64 text.
                return string.Join(";"
                    , new string[] { 
                        this.SpeedMaxPre.ToString()
                        ,this.AccMaxPre.ToString()
                        ,(this.SpeedPre.ToCSV())}
                    );
            }
        }
        public string CsvPost
        {
            get
            {

                return string.Join(";"
                    , new string[] { 
                        this.SpeedMaxPost.ToString()
                        ,this.AccMaxPost.ToString()
                        ,(this.SpeedPost.ToCSV())}
                    );
            }
        }

        /// <summary>
        /// CsvTest rebuilds the pre and post summaries from CsvPre and CsvPost and lists each
        /// decoded sample with its change from the previous one.
        /// </summary>
        public string CsvTest
        {
            get
            {
                string dbg = "Csv decoded Pre:";
                var speeds = this.CsvPre.Split(';');
                var maxSpeed = byte.Parse(speeds[0]);
                var maxAcceleration = int.Parse(speeds[1]);
                var specd = System.Convert.FromBase64String(speeds[2]);
                // Seeding with the first sample makes the first listed delta 0.
                byte prevSpeedAt = specd[0];
                dbg += "\n\tMax speed: " + maxSpeed;
                dbg += "\n\tMax acceleration: " + maxAcceleration;
                for (int i = 0; i < specd.Length; i++)
                {
                    dbg += "\n\tspeed " + i +": " + specd[i] + " delta: "+ (specd[i] - prevSpeedAt);
                    prevSpeedAt = specd[i];
                }

                dbg += "\n\tCsv decoded Post:";
                speeds = this.CsvPost.Split(';');
                maxSpeed = byte.Parse(speeds[0]);
                maxAcceleration = int.Parse(speeds[1]);
                // prevSpeedAt is not reset here, so the first post delta is measured against the
                // last pre sample, matching how AccMaxPost is computed.
                specd = System.Convert.FromBase64String(speeds[2]);
                dbg += "\n\tMax speed: " + maxSpeed;
                dbg += "\n\tMax acceleration: " + maxAcceleration;
                for (int i = 0; i < specd.Length; i++)
                {
                    dbg += "\n\tspeed " + i + ": " + specd[i] + " delta: " + (specd[i] - prevSpeedAt);
                    prevSpeedAt = specd[i];
                }
                return dbg;
            }
        }
    }
}
