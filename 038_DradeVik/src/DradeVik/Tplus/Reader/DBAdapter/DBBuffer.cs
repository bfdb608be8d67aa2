/*
 * Collects the events produced while a downloaded buffer is parsed, along with reference data for
 * the raw bytes, the current actuator and event source, validation states and authority key
 * identifiers. Nodes append ReaderEvent objects to EventList and set the actors and names.
 * GetEventList or Store then sort the events by time and walk them, tracking which actuator and
 * event source are plugged in so that events without their own identification inherit them. Both
 * walks update the currentActuator and currentEventSource fields, so a second walk starts from
 * whatever the first left behind. ReaderEvent wraps an entity Event and defines the time ordering.
 */
using System;
using System.Text;
using System.Collections;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.DBAdapter
{
	public class DBBuffer
	{
		private DradeVik.Tplus.Logger.Log log;

	    private ArrayList eventList;

        private DradeVik.Tplus.Entities.ReferenceData refData;
        private DradeVik.Tplus.Entities.Actuator currentActuator;
        private DradeVik.Tplus.Entities.EventSource currentEventSource;
        private string bufferDBId;
        private string bufferName;

        private ValidationStates currentValidationState;
        private ValidationStates validationState;

        private string cardAuthorityKID;
        private string nationAuthorityKID;

		
		/// <summary>
		/// The raw buffer becomes the reference data's Data, with the collection time set to local
		/// now and the first and last times set to opposite extremes; every buffer is tied to a
		/// distributor organisation.
		/// </summary>
		public DBBuffer(byte[] buffer)
		{
			log = new Log(this);

            eventList = new ArrayList();

            // The current state starts as NotVerified while the overall state starts as Invalid;
            // nodes copy CurrentValidationState into each event they create.
            currentValidationState = ValidationStates.NotVerified;
            validationState = ValidationStates.Invalid;

            // "none" stays unless a certificate node sets a key identifier.
            this.cardAuthorityKID = "none";
            this.nationAuthorityKID = "none";

            Organisation sbOrg = new Organisation();
            sbOrg.Name = Encoding.Default.GetBytes("DradeVik");
            sbOrg.Type = OrgTypes.Distributor;
            
            refData = new DradeVik.Tplus.Entities.ReferenceData();
            refData.Data = buffer;
            refData.CollectionDateTime = DateTime.Now;
            refData.FirstDateTime = DateTime.MaxValue;
            refData.LastDateTime = DateTime.MinValue;
            refData.Organisation = sbOrg;

            // Placeholder actuator and event source named "Undefined"; unless nodes replace them,
            // these become the defaults captured at the start of each walk.
            currentActuator = new Actuator();
            currentActuator.IdentityNumber = new byte[1]{0x3f};
            currentActuator.Name = "Undefined";
            currentActuator.Type = ActuatorTypes.Undefined;

            currentEventSource = new EventSource();
            currentEventSource.Matric = new byte[1] { 0x3f };
            currentEventSource.Name = "Undefined";
            currentEventSource.Type = EventSourceTypes.Unknown;
        }

        public ValidationStates ValidationState
        {
            get { return validationState; }
            set { validationState = value; }
        }

        public string CardAuthorityKID
        {
            get { return cardAuthorityKID; }
            set { cardAuthorityKID = value; }
        }

        public string NationAuthorityKID
        {
            get { return nationAuthorityKID; }
            set { nationAuthorityKID = value; }
        }

        public ValidationStates CurrentValidationState
        {
            get { return currentValidationState; }
            set { currentValidationState = value; }
        }

        public string BufferDBId
        {
            get { return bufferDBId; }
            set { bufferDBId = value; }
        }
        
        public string BufferName
        {
            get { return bufferName; }
            set { bufferName = value; }
        }

        public DradeVik.Tplus.Entities.ReferenceData RefData
        {
            get { return refData; }
            set { refData = value; }
        }

        public DradeVik.Tplus.Entities.Actuator CurrentActuator
        {
            get { return currentActuator; }
            set { currentActuator = value; }
        }

        public DradeVik.Tplus.Entities.EventSource CurrentEventSource
        {
            get { return currentEventSource; }
            set { currentEventSource = value; }
        }

        /// <summary>
        /// The list itself is returned, so nodes add to it directly and sorting reorders it for
        /// every holder.
        /// </summary>
        public ArrayList EventList
        {
            get { return eventList; }
        }

        /// <summary>
        /// Returns the entity events, not the wrappers, in time order; each points at this buffer's
        /// shared reference data, whose ValidationDateTime is set to UTC now.
        /// </summary>
        public ArrayList GetEventList()
        {
            ArrayList al = new ArrayList(eventList.Count);
            // Sorting first makes insertions and withdrawals apply only to later events. Equal
            // times compare as zero, and ArrayList.Sort does not keep their input order.
            eventList.Sort();
            
            refData.ValidationDateTime = DateTime.UtcNow;

            //in the following the values of the default actors are stored, which are valid for the whole file
            DradeVik.Tplus.Entities.EventSource defaultEventSource = CurrentEventSource; 
            DradeVik.Tplus.Entities.Actuator defaultActuator = CurrentActuator;

            foreach (ReaderEvent revent in eventList) 
            {
                DradeVik.Tplus.Entities.Event dbevent = revent.Dbevent;
                dbevent.Reference = refData;

                EventSubtypes tmpEventSubtype = dbevent.EventSubType;

                // The switch matches exact subtype values, so a subtype built from several flags
                // hits no case and changes no actor.
                switch (tmpEventSubtype)
                {
                    /*ACTUATOR Insertion*/

                    case EventSubtypes.InsertionNow:

                        //a new plugin has been detected: assign all following events to this actors
                        currentActuator = dbevent.Actuator;

                        break;

                    /*ACTUATOR withdrawal*/

                    case EventSubtypes.WithdrawalNow:

                        // A withdrawal reverts to the default only when it refers to the actor
                        // currently set; withdrawing an actor that is not current leaves the
                        // current one in place.
                        if (dbevent.Actuator == currentActuator)
                            currentActuator = defaultActuator;    //plug-out recognized, assign all following events to the default actors

                        break;

                    /*EVENTSOURCE Insertion*/

                    case EventSubtypes.EventSourceInsertionLocal:

                        //a new plugin has been detected: assign all following events to this actors
                        currentEventSource = dbevent.EventSource;

                        break;
                  
                    /*EVENTSOURCE withdrawal*/

                    case EventSubtypes.EventSourceWithdrawalLocal:

                        if (dbevent.EventSource == currentEventSource)
                            currentEventSource = defaultEventSource;  //plug-out recognized, assign all following events to the default actors

                        break;
                        
                        //START   DDD FILE DOWNLOAD

                    case EventSubtypes.EventSourceDownload:
                        break;
                        //END   DDD FILE DOWNLOAD
                }

                /*events without actuator or event source get the currently assigned actors*/
                if (dbevent.ActuatorIdentification == null)
                    dbevent.Actuator = currentActuator;

                // For example, after an InsertionNow for card A at 08:00, an event at 09:00
                // without actuator or source identification gets A and the current source. After
                // A's withdrawal at 10:00, an event at 11:00 gets the default actuator again.
                if (dbevent.EventSourceIdentification == null)
                    dbevent.EventSource = currentEventSource;
                
                revent.Dbevent = dbevent;                    

                al.Add(revent.Dbevent);
                
            }

            return al;
		}

		/// <summary>
		/// Same as Store(object) with no data set, which is the only argument that does not throw.
		/// </summary>
		public bool Store()
		{
            return Store(null);
        }

		public bool Store(object ds)
		{
            // Any non-null argument is rejected with an ArgumentException before anything is
            // sorted or changed.
            if (ds != null)
				throw new ArgumentException("dss in dbadapter!!!");

			// Progress runs from 0 to the event count and is advanced with 1, 2, and so on, one
			// step per event.
			Progress progress = new Progress( "Parser", 0, eventList.Count);

            int tot = 0;



            log.Info("sorting events... ");
            eventList.Sort();

            // Unlike GetEventList, the validation time here is local time.
            refData.ValidationDateTime = DateTime.Now;
            
            log.Info("Storing reference Data ");

            //in the following the values of the default actors are stored, which are valid for the whole file
            DradeVik.Tplus.Entities.EventSource defaultEventSource = CurrentEventSource; 
            DradeVik.Tplus.Entities.Actuator defaultActuator = CurrentActuator;

            int updatestep = 1;
            foreach (ReaderEvent revent in eventList) 
            {
                progress.Update(updatestep++);

                DradeVik.Tplus.Entities.Event dbevent = revent.Dbevent;
                dbevent.Reference = refData;

                switch (dbevent.EventSubType)
                {
                    /*ACTUATOR Insertion*/

                    case EventSubtypes.InsertionNow:

                        //a new plugin has been detected: assign all following events to this actors
                        currentActuator = dbevent.Actuator;

                        break;

                    /*ACTUATOR withdrawal*/

                    case EventSubtypes.WithdrawalNow:

                        // Here a withdrawal is matched by the actors' IdentityNumber values
                        // instead of the actor objects; as in GetEventList, only a match with the
                        // current actor reverts to the default.
                        if (dbevent.Actuator.IdentityNumber == currentActuator.IdentityNumber)
                            currentActuator = defaultActuator;    //plug-out recognized, assign all following events to the default actors

                        break;

                    /*EVENTSOURCE Insertion*/

                    case EventSubtypes.EventSourceInsertionLocal:

                        //a new plugin has been detected: assign all following events to this actors
                        currentEventSource = dbevent.EventSource;

                        break;
                  
                    /*EVENTSOURCE withdrawal*/

                    case EventSubtypes.EventSourceWithdrawalLocal:

                        // Event source withdrawals are likewise matched through Matric.
                        if (dbevent.EventSource.Matric == currentEventSource.Matric)
                            currentEventSource = defaultEventSource;  //plug-out recognized, assign all following events to the default actors

                        break;
                        
                        //START   DDD FILE DOWNLOAD

                    case EventSubtypes.EventSourceDownload:
                        break;
                        //END   DDD FILE DOWNLOAD
                }

                /*events without actuator or event source get the currently assigned actors*/
                if (dbevent.ActuatorIdentification == null)
                    dbevent.Actuator = currentActuator;

                if (dbevent.EventSourceIdentification == null)
                    dbevent.EventSource = currentEventSource;
                
                revent.Dbevent = dbevent;                    

                int starttick; //for timestamp log

                // Logs each event with its actuator and source identification bytes in hex-dash
                // form via BitConverter.ToString.
                log.Debug3("Storing event: " + revent.Dbevent.DateTime + " " + revent.ToString() +
                            "\tActuator: "+BitConverter.ToString(revent.Dbevent.ActuatorIdentification) +
                            "\tEventSource: "+BitConverter.ToString(revent.Dbevent.EventSource.Matric));

                //Log time (used for rate counting)
                starttick = Environment.TickCount;

                //Log time (used for rate counting)
                starttick = Environment.TickCount - starttick;

                tot += starttick;
            }
            progress.End();


            // The rate is computed only when tot is positive, so the division never runs with a
            // zero divisor; for example, 500 events over 250 ms logs 2000/s.
            if (tot > 0)
                log.Debug("tot save: {0} ms rate: {1}/s", tot, 1000 * (eventList.Count) / (tot));



            // Always returns true; the only failure path is the exception above.
            return true;
		}

	}

    /// <summary>
    /// Wraps one entity Event so the event list can be sorted by time through IComparable.
    /// </summary>
    public class ReaderEvent : IComparable
    {
        private ReaderEvent()
        {
            dbevent = new DradeVik.Tplus.Entities.Event();
        }

        public ReaderEvent(DradeVik.Tplus.Entities.Event dbevent)
        {
            this.dbevent = dbevent;
        }

        DradeVik.Tplus.Entities.Event dbevent;
        public DradeVik.Tplus.Entities.Event Dbevent { get { return dbevent; } set { dbevent = value; } }
            

        /// <summary>
        /// Orders by the event DateTime only; the argument must be a ReaderEvent, otherwise the
        /// cast throws InvalidCastException.
        /// </summary>
        public int CompareTo(object ro)
        {
            ReaderEvent toCompare = (ReaderEvent)ro;
            return dbevent.DateTime.CompareTo(toCompare.dbevent.DateTime);
        }

        public override string ToString()
        {
            // Produces text like "<time>: <type>.<subtype> = <value>", which Store writes to its
            // debug log.
            return dbevent.DateTime + ": " + dbevent.EventType + "." + dbevent.EventSubType + " = " + dbevent.Value;
        }
    }
}
