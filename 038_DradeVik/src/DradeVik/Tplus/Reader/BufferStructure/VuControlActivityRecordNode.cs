/*
 * Parses one control activity record from a TREP01 block. In the event pass it adds a single
 * control event whose actuator is the control card's holder, typed as a viewer. The record's
 * readable text becomes the event comment and its CSV form the event value.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Vu Control Activity Record Node
    /// </summary>
    public class VuControlActivityRecordNode : BsNode
    {
        #region Attributes
        /// <summary>
        /// One-based index label given by TREP01Node; it is used only in the node text.
        /// </summary>
        private string name;
        private VuControlActivityRecord vuControlActivityRecord;
        private ReaderEvent revnt;
        #endregion

        #region Properties
        #region Name
        /// <summary>
        /// Record Name
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        #endregion

        #region VuControlActivityRecord
        /// <summary>
        /// Vu Control Activity Record Value
        /// </summary>
        public VuControlActivityRecord VuControlActivityRecordVal
        {
            get { return vuControlActivityRecord; }
        }
        #endregion
        #endregion

        /// <summary>
        /// returns VuControlActivityRecordNode element
        /// 
        /// also adds readereventdata to list
        /// </summary>
        public VuControlActivityRecordNode(string name)
            : base()
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuControlActivityRecordNode " + name + ":";

            // The record is read at the current position, and the bytes it consumes move this
            // node's Pos forward.
            this.vuControlActivityRecord = new VuControlActivityRecord(this);
        }

        /// <summary>
        /// Adds Event Controls
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing Vu Company Locks to list: ");
            Actuator act = new Actuator();
            act.IdentityNumber = vuControlActivityRecord.ControlCardNumber.Native;
            // The actuator name is the owner identification taken from the control card number.
            act.Name = vuControlActivityRecord.ControlCardNumber.CardNumber.OwnerIdentification.ToString();
            act.Type = ActuatorTypes.Viewer;

            Event ev = new Event();
            ev.EventSource = new EventSource();
            ev.Reference = new ReferenceData();
            ev.Actuator = act;
            // This copies the state from TREP01's signature check, which runs before this child is
            // visited.
            ev.ValidationState = list.CurrentValidationState;
            ev.DateTime = vuControlActivityRecord.ControlTime;
            ev.Comment = vuControlActivityRecord.ToString();
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.ControlEvent;
            // The CSV form goes into the value, while the readable text is kept in the comment.
            ev.Value = vuControlActivityRecord.ToCSV();
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);

 
            // Returning true lets the traversal continue with the sibling records.
            return true;
        }
    }
}
