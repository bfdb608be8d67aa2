using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// The cards seen in one slot of a vehicle unit, each with the time it was inserted and
    /// withdrawn, so that VU events can be given the card (actuator) in the slot at their time.
    /// Items keep the order they were added in.
    /// </summary>
    public class ActuatorsLog
    {
        public class ActuatorItem
        {
            public ActuatorItem(DateTime insertion, DateTime withdrawal, Actuator actuator)
            {
                Insertion = insertion;
                Withdrawal = withdrawal;
                Actuator = actuator;
            }

            public DateTime Insertion { get; }

            public DateTime Withdrawal { get; }

            public Actuator Actuator { get; }

            /// <summary>
            /// Set once an event has been booked on this card session.
            /// </summary>
            public bool HasInsertedEvents { get; set; }

            /// <summary>
            /// Insertion and withdrawal both count as in the slot.
            /// </summary>
            public bool IsInSlotAt(DateTime time) => Insertion <= time && time <= Withdrawal;
        }

        private readonly List<ActuatorItem> _items = new List<ActuatorItem>();

        public int Count => _items.Count;

        /// <summary>
        /// The actuator of the idx-th card session, null outside the range.
        /// </summary>
        public Actuator this[int idx] => idx >= 0 && idx < _items.Count ? _items[idx].Actuator : null;

        public void Add(DateTime insertion, DateTime withdrawal, Actuator actuator)
        {
            _items.Add(new ActuatorItem(insertion, withdrawal, actuator));
        }

        /// <summary>
        /// The card session at the time; when sessions overlap, the one inserted last before it.
        /// Null when no card was in the slot.
        /// </summary>
        public ActuatorItem GetActuatorItemAtGivenTime(DateTime time)
        {
            return _items.Where(x => x.IsInSlotAt(time)).OrderBy(x => x.Insertion).LastOrDefault();
        }

        /// <summary>
        /// The first session of the card with this number (nation and card number, as the
        /// actuator's identification holds it); null for an empty card number or an unknown card.
        /// </summary>
        public ActuatorItem Get(FullCardNumber fullCardNumber)
        {
            if (fullCardNumber == null || fullCardNumber.IsEmpty)
                return null;
            var identification = fullCardNumber.NativeNoType;
            return _items.FirstOrDefault(x => ByteArrayComparer.CompareWithNullCheck(x.Actuator?.CurrentIdentification?.Identification, identification));
        }
    }
}
