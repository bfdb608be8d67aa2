/*
 * Parses the record block tagged 0x13 into revolution profiles. It first reads fifteen 16-bit
 * border values and a 16-bit profile count, then reads that many profiles. Each profile has a card
 * number, insertion and withdrawal times, and sixteen 16-bit zone values. Every profile holds a
 * reference to the same border array, which its Csv appends after a ";br" marker. AddNodeDetails
 * only tags the scan data's reference type as BS.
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
    /// VuRevolutionProfilesRecordArray
    /// </summary>
    public class STREP13Node : TachoPlus.Parser.Nodes.BsNode
    {
        public ushort[] RevolutionBorderZonesX8 { get; private set; }
        public ushort NoOfRevolutionProfiles { get; private set; }
        public List<RevolutionProfile> RevolutionProfileList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 13: VuRevolutionProfiles";
            if (!this.Check(1, 0x13))
            {
                return false;
            }
            this.RevolutionBorderZonesX8 = new ushort[15];
            // If ParseError occurs part way through, the remaining border entries stay 0 and the
            // count is still read next.
            for (int i = 0; i < 15 && !this.ParseError; i++)
            {
                this.RevolutionBorderZonesX8[i] = new INTEGER_U16(this);
            }
            this.NoOfRevolutionProfiles = new INTEGER_U16(this);
            this.RevolutionProfileList = new List<RevolutionProfile>(this.NoOfRevolutionProfiles);
            // This loop also stops at the first ParseError, but validation returns true either
            // way.
            for (ushort i = 0; i < this.NoOfRevolutionProfiles && !this.ParseError; i++)
            {
                // The array is passed by reference, not copied, so every profile sees the same
                // fifteen border values.
                this.RevolutionProfileList.Add(new RevolutionProfile(this, this.RevolutionBorderZonesX8));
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
    /// RevolutionProfileRecordArray 
    /// </summary>
    public class RevolutionProfile
    {
        public ushort[] RevolutionBorderZonesX8 { get; private set; }
        public FullCardNumber FullCardNumber { get; private set; }
        public TimeReal CardInsertionTime { get; private set; }
        public TimeReal CardWithdrawalTime { get; private set; }
        public ushort[] RevolutionPeriodZones { get; private set; }
        /// <summary>
        /// The read order is fixed: card number, insertion time, withdrawal time, then sixteen zone
        /// values. Changing it would misalign every following field.
        /// </summary>
        internal RevolutionProfile(IBsBuffer buffer, ushort[] revolutionBorderZonesX8)
        {
            this.RevolutionBorderZonesX8 = revolutionBorderZonesX8;
            this.FullCardNumber = new FullCardNumber(buffer);
            this.CardInsertionTime = new TimeReal(buffer);
            this.CardWithdrawalTime = new TimeReal(buffer);
            this.RevolutionPeriodZones = new ushort[16];
            for (int i = 0; i < 16; i++)
            {
                this.RevolutionPeriodZones[i] = new INTEGER_U16(buffer);
            }
        }
        public string Csv
        {
            get
            {
                string ret;
            
                    // The first Csv field is the session length in seconds, for example 1800 for a
                    // 30-minute card session.
                    var secs = ((DateTime)this.CardWithdrawalTime - (DateTime)this.CardInsertionTime);
                    ret = secs.TotalSeconds.ToString();
                
                foreach (var item in this.RevolutionPeriodZones)
                {
                    // Unlike the speed profiles, the revolution zone values are written unscaled.
                    ret += ";" + item.ToString();
                }
                ret += ";br";
                foreach (var item in this.RevolutionBorderZonesX8)
                {
                    // Each border is written divided by 8 using integer division. For example,
                    // 1000 becomes 125 and 1003 also becomes 125.
                    ret += ";" + (item / 8).ToString();
                }
                return ret;
            }
        }

        public override string ToString()
        {
            return "RevolutionProfile (" + this.CardInsertionTime.ToDateTimeString() + " - " + this.CardWithdrawalTime.ToDateTimeString() + ":" ;
        }
    }
}
