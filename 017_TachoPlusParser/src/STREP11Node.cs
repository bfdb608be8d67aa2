/*
 * Parses the record block tagged 0x11 into speed profiles. The block holds a 15-byte border-zone
 * string, a 16-bit profile count, and then that many profiles. ValidateDetails reads every field
 * in input order, passing the node itself as the IBsBuffer so each base-type constructor advances
 * the same read position. Every SpeedProfile keeps a reference to the one shared border-zone
 * string so its Csv can append it. AddNodeDetails adds no speed data and only tags the scan data's
 * reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System;
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuSpeedProfilesRecordArray 
    /// Note: This record type shall not be used within restricted files.
    /// </summary>
    /// <seealso cref="BsNode" />
    public class STREP11Node : TachoPlus.Parser.Nodes.BsNode
    {
        public OCTET_STRING SpeedBorderZones { get; private set; }
        public ushort NoOfSpeedProfiles { get; private set; }
        public List<SpeedProfile> SpeedProfileList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 11: VuSpeedProfiles";
            // If Check fails, nothing else in the block is read and validation reports false.
            if (!this.Check(1, 0x11))
            {
                return false;
            }
            // The border zones are read once, before the count, and shared by every profile in the
            // block.
            this.SpeedBorderZones = new OCTET_STRING(this, 15);
            this.NoOfSpeedProfiles = new INTEGER_U16(this);
            this.SpeedProfileList = new List<SpeedProfile>(this.NoOfSpeedProfiles);
            // Parsing stops early once ParseError is set, but the method still returns true with
            // the profiles read so far.
            for (ushort i = 0; i < this.NoOfSpeedProfiles && !this.ParseError; i++)
            {
                this.SpeedProfileList.Add(new SpeedProfile(this, this.SpeedBorderZones));
            }
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }

    }
    /// <summary>
    /// SpeedProfileRecordArray 
    /// </summary>
    public class SpeedProfile
    {
        public OCTET_STRING SpeedBorderZones { get; private set; }
        public FullCardNumber FullCardNumberVal { get; private set; }
        public TimeReal CardInsertionTime { get; private set; }
        public TimeReal CardWithdrawalTime { get; private set; }
        public ushort[] SpeedPeriodZones { get; private set; }
        /// <summary>
        /// Fields are read in this fixed order: card number, insertion time, withdrawal time, then
        /// sixteen 16-bit zone values. Reordering these lines would shift every later read.
        /// </summary>
        internal SpeedProfile(IBsBuffer buffer, OCTET_STRING speedBorderZones)
        {
            this.SpeedBorderZones = speedBorderZones;
            this.FullCardNumberVal = new FullCardNumber(buffer);
            this.CardInsertionTime = new TimeReal(buffer);
            this.CardWithdrawalTime = new TimeReal(buffer);
            SpeedPeriodZones = new ushort[16];
            for (int i = 0; i < 16; i++)
            {
                this.SpeedPeriodZones[i] = new INTEGER_U16(buffer);
            }
        }
        public override string ToString()
        {
            return $"SpeedProfile ({this.FullCardNumberVal} {this.CardInsertionTime.ToDateTimeString()} - {this.CardWithdrawalTime.ToDateTimeString()} : {this.Csv})";
        }

        public string Csv
        {
            get {

                // The first field is the card session length in seconds. For example, an insertion
                // at 08:00:00 and a withdrawal at 09:00:00 give "3600".
                string ret = ((DateTime)this.CardWithdrawalTime - (DateTime)this.CardInsertionTime).TotalSeconds.ToString();

                foreach (var item in this.SpeedPeriodZones)
                {
                    // Each zone value is written multiplied by three. A stored 10 becomes ";30".
                    ret += ";" + (item * 3).ToString();
                }

                // The ";br" marker separates the sixteen zone values from the border bytes that
                // follow.
                ret += ";br";

                // The shared buffer is walked from Start for Length bytes, which is 15 here, and
                // each byte is written as its number. The full string has 1 + 16 + 1 + 15 = 33
                // fields.
                for (int i = this.SpeedBorderZones.Start; i < (this.SpeedBorderZones.Start + this.SpeedBorderZones.Length); i++)
                {
                    ret += ";" + this.SpeedBorderZones.Buffer[i];
                }
                return ret;
            }
        }
    }
}
