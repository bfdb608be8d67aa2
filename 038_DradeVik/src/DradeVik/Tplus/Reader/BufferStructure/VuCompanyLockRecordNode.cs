/*
 * Parses one company lock record from a TREP01 block. In the event pass it emits a lock-in event
 * and a lock-out event. Both use a workshop-type actuator built from the company card number, name
 * and address. Both also carry the record's index label as their value.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Vu Company Lock Record Node
    /// </summary>
    public class VuCompanyLockRecordNode : BsNode
    {
        #region Attributes
        /// <summary>
        /// One-based index label given by TREP01Node.
        /// </summary>
        private string name;
        private VuCompanyLocksRecord vuCompanyLocksRecord;
        private ReaderEvent revnt1;
        private ReaderEvent revnt2;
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

        #region VuCompanyLocksRecord
        /// <summary>
        /// Vu Company Locks Record Value
        /// </summary>
        public VuCompanyLocksRecord VuCompanyLocksRecordVal
        {
            get { return vuCompanyLocksRecord; }
        }
        #endregion
        #endregion

        /// <summary>
        /// returns VuCompanyLockRecordNode element
        /// 
        /// also adds readereventdata to list
        /// </summary>
        public VuCompanyLockRecordNode(string name)
            : base()
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuCompanyLockRecordNode "+name+":";
            // The record is read at the current position, and its bytes move this node's Pos so
            // that AddOptionalChild accepts the node.
            this.vuCompanyLocksRecord = new VuCompanyLocksRecord(this);
        }

        /// <summary>
        /// Adds Event Locks
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing Vu Company Locks to list: ");
            Actuator act = new Actuator();
            act.IdentityNumber = vuCompanyLocksRecord.CompanyCardNumber.Native;
            // The name and address are joined with no separator.
            act.Name = vuCompanyLocksRecord.CompanyName.ToString()
                + vuCompanyLocksRecord.CompanyAddress.ToString();
            act.Type = ActuatorTypes.WorkShop;
            Event ev = new Event();
            ev.EventSource = new EventSource();
            ev.Reference = new ReferenceData();
            ev.Actuator = act;
            // This is the state set by TREP01's signature check, which runs before its children
            // are visited.
            ev.ValidationState = list.CurrentValidationState;
            ev.DateTime = vuCompanyLocksRecord.LockInTime;
            ev.Comment = "Company Lock In" ;
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.VuCompanyLockIn;
            // The index label, for example "2" for the second lock record, is what pairs the
            // lock-in and lock-out events.
            ev.Value =name;
            revnt1 = new ReaderEvent(ev);
            list.EventList.Add(revnt1);
    
            ev = new Event();
            ev.EventSource = new EventSource();
            ev.Reference = new ReferenceData();
            ev.Actuator = act;
            ev.ValidationState = list.CurrentValidationState;
            // The second event reuses the actuator and label but takes the lock-out time.
            ev.DateTime = vuCompanyLocksRecord.LockOutTime;
            ev.Comment = "Company Lock Out";
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.VuCompanyLockOut;
            ev.Value =name;

            revnt2 = new ReaderEvent(ev);
            list.EventList.Add(revnt2);

            // Returning true lets the traversal continue with the sibling records.
            return true;
        }
    }
}
