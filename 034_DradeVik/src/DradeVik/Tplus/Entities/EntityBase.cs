/*
 * Abstract entity base whose change notifications can be silenced by a settable flag; both
 * OnPropertyChanged overloads check it, and the string overload forwards to the args overload.
 */
namespace DradeVik.Tplus.Entities
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public abstract class EntityBase : IEntity, INotifyPropertyChanged
    {
        [NonSerialized]
        private bool suppressEntityEvents;

        /// <summary>
        /// True whenever IsNotNull is false, including on a fresh instance where it defaults to
        /// false.
        /// </summary>
        public virtual bool IsNew
        {
            get
            {
                return !this.IsNotNull;
            }
        }

        public virtual bool IsNotNull { get; set; }

        public Version Version
        {
            get
            {
                return new Version(0, 0, 0, 0);
            }
        }

        [Bindable(false), Browsable(false), XmlIgnore]
        public bool SuppressEntityEvents
        {
            get { return this.suppressEntityEvents; }
            set { this.suppressEntityEvents = value; }
        }

        /// <summary>
        /// The field target marks the event's backing delegate, so subscribers are not serialized
        /// with the entity.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (!this.suppressEntityEvents)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!this.suppressEntityEvents)
            {
                // With no subscribers, raising is a no-op.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, e);
                }
            }
        }
    }
}
