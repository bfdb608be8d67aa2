/*
 * Parses one activity change entry inside a TREP02 block. In the event pass it becomes a download
 * event timestamped on the parent block's day. ValidateDetails reads an ActivityChangeInfo and
 * keeps its text as the node message.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// class representing the Tachograph activity value container
    /// </summary>
    public class VuActivityChangeInfoNode : BsNode
    {
        #region Attributes
        private ActivityChangeInfo info;
        private ReaderEvent revnt;
        #endregion

        #region Properties
        #region Info
        public ActivityChangeInfo Info
        {
            get { return info; }
        }
        #endregion
        #endregion


        /// <summary>
        /// DD_T_W_Activity_V1.FIN.10
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text="VuActivityChangeInfo";
            info = new ActivityChangeInfo(this);
            msg = info.ToString();
        }

        /// <summary>
        /// Add Activity data
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing activity to list: ");
            Event ev = new Event();
            ev.Actuator = new Actuator();
            ev.EventSource = new EventSource();
            // The parent must be a TREP02Node. Its date, with the time part dropped, plus the
            // entry's time offset gives the event time.
            ev.DateTime = ((TREP02Node)this.Parent).CurrentDateTime.Date.Add(info.Time);
            ev.ValidationState = list.CurrentValidationState;
            ev.Comment = msg;
            ev.Reference = new ReferenceData();
            ev.EventType = EventTypes.Download;
            // Bits 8 to 15 of the bitmap are shifted down, masked with 0xF8 to keep their top five
            // bits, and OR-ed onto SlotFirst. For example, a bitmap of 0x9A00 gives 0x9A & 0xF8 =
            // 0x98.
            ev.EventSubType = (EventSubtypes)((int)EventSubtypes.SlotFirst | ((info.Bitmap >> 8) & 0xF8));
            ev.Value = "-";
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);

            return true;
        }
    }
}
