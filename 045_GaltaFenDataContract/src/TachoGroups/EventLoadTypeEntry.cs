/*
 * Holds the load type entered for one event, linked to that event by EventId. Each property has a
 * column name constant giving its storage field name.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class EventLoadTypeEntry : IEventExtension
    {
        #region Constants

        public const string EventIdColumn = "event_id";
        public const string LoadTypeEnteredColumn = "load_type_entered";

        #endregion


        [DataMember]
        public Int64 EventId { get; set; }

        [DataMember]
        public LoadType LoadTypeEntered { get; set; }

        /// <summary>
        /// Prints only the load type, using the enum's default string form.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}", LoadTypeEntered);
        }

    }
}
