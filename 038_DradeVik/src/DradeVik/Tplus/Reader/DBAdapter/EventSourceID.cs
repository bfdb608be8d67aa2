/*
 * Holds a 16-byte event source identifier in a BsBufferItem: byte 0 carries the EventSourceTypes
 * value and the bytes from offset 1 carry a vehicle registration. It can be built from raw bytes
 * or from a vehicle registration, and converts implicitly to its string and byte-array forms.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.BufferStructure;
using DradeVik.Tplus.Reader.FileStructure;

namespace DradeVik.Tplus.Reader.DBAdapter
{
    public struct EventSourceID
    {
        private const int length = 16;
        private BsBufferItem thisItem;

        public EventSourceID(byte[] id)
        {
            thisItem = new BsBufferItem(id);
            thisItem.SetEndPos(length);
        }

        public EventSourceID(VehicleRegistrationIdentification vehicle )
        {
            byte[] id = new byte[length];

            // The vehicle bytes are copied from offset 1, leaving later bytes zero; a registration
            // longer than 15 bytes makes Array.Copy throw.
            id[0] = (Byte)EventSourceTypes.VUMessage; 

            Array.Copy(vehicle.Native, 0, id, 1, vehicle.Native.Length);

            thisItem = new BsBufferItem(id);
            thisItem.SetEndPos(length);
        }

        public EventSourceTypes EventSourceType { get { return (EventSourceTypes)thisItem.Buffer[0]; } }
        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get
            {
                // Each read moves the item's Pos back to just after the type byte before parsing,
                // so repeated reads return the same registration.
                thisItem.Pos = thisItem.Start + 1; 
                return new VehicleRegistrationIdentification(thisItem);
            }
        }

        public byte[] Native { get { return thisItem.Native; } }
        public int Length { get { return length; } }

        override public string ToString()
        {
            return thisItem.ToString();
        }

        public static implicit operator string(EventSourceID bsval)
        {
            return bsval.ToString();
        }

        public static implicit operator byte[](EventSourceID bsval)
        {
            return bsval.Native;
        }
    }
}
