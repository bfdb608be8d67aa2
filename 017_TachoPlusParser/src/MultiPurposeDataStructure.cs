/*
 * Describes one field of a multi-purpose record, and Init reads its one-byte data id and one-byte
 * size from the buffer. Being a struct, it must be initialised in place, as STREP1bNode does on
 * array elements.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Parser
{
    public struct MultiPurposeDataStructure
    {
        public SDataIdentification DataId { get; private set; }
        public SIntB SizeOfDataType { get; private set; }

        public void Init(IBsBuffer b)
        {
            DataId = (SDataIdentification)(byte)BsUtil.Load(b, 1);
            SizeOfDataType = new SIntB(b);
        }

        public override string ToString()
        {
            return $"{DataId.ToString()}({SizeOfDataType.ToString()})";
        }
    }
}
