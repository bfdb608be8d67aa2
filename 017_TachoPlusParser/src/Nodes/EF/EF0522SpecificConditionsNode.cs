/*
 * Reads specific condition records until the bytes given by Header.Size are consumed. For Gen2 and
 * later, a 16-bit newest-record pointer is read first, and the resulting list is reordered around
 * it.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EF0522SpecificConditionsNode : FidBsNode
    {
        #region Properties
        public ushort PointerNewestRecord { get; private set; }
        public List<SpecificConditionRecord> SpecificConditionsList { get; private set; }
        #endregion

        #region Methods
        protected override void ValidateFidDetails()
        {
            Text = "EF 0522: Specific_Conditions";
            // The end position is fixed before any read, so in the Gen2 layout the pointer's two
            // bytes count inside the same size.
            var posEnd = Pos + Header.Size;

            PointerNewestRecord = 0;
            SpecificConditionsList = new List<SpecificConditionRecord>();
            if (Gen >= DataStructureVersion.Gen2v1)
            {
                PointerNewestRecord = (ushort)new INTEGER_U16(this);
                // The loop stops on ParseError, which can leave a partial list.
                while (Pos < posEnd && !ParseError)
                {
                    SpecificConditionsList.Add(new SpecificConditionRecord(this));
                }
                // Passes the pointer and an IsEmpty predicate so that the reordering can also take
                // empty record slots into account.
                SpecificConditionsList = SpecificConditionsList.ReorderListEndingOnIndex(PointerNewestRecord, record => record.IsEmpty);
                // Forces Pos to the declared end even if the last record stopped short of it or
                // ran past it. The Gen1 branch does not do this.
                Pos = posEnd;
            }
            else
            {
                while (Pos < posEnd && !ParseError)
                {
                    SpecificConditionsList.Add(new SpecificConditionRecord(this));
                }
            }
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return VerifySignature(buffer);
        }
        #endregion Methods
    }
}
