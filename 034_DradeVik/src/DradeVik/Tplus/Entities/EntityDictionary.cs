using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Dictionary zur Zwischenspeicherung von Actuators
	/// </summary>
	public class ActuatorsDictionary : EntityDictionary<Actuator>
	{
		public bool Contains(Actuator actuator)
		{
			// An entity without an identification string counts as absent, even when the byte
			// identification is set.
			if (actuator == null || actuator.CurrentIdentification?.IdentificationStr == null)
			{
				return false;
			}

			return this.EntitiesDictionary.ContainsKey(actuator.CurrentIdentification.Identification);
		}
	}



	/// <summary>
	/// Dictionary zur Zwischenspeicherung von EventSources
	/// </summary>
	public class EventSourcesDictionary : EntityDictionary<EventSource>
	{
		public bool Contains(EventSource eventSource)
		{
			if (eventSource == null || eventSource.CurrentIdentification?.IdentificationStr == null)
			{
				return false;
			}

			return this.EntitiesDictionary.ContainsKey(eventSource.CurrentIdentification.Identification);
		}
	}



	public class EntityDictionary<T>
	{
		/// <summary>
		/// Byte array keys are compared through this comparer. Without it, two equal arrays would
		/// be different keys.
		/// </summary>
		private static ByteArrayComparer _byteArrayComparer = new ByteArrayComparer();

		/// <summary>
		/// Bestückung des Dictionary
		/// </summary>
		public Dictionary<byte[], T> EntitiesDictionary { get; } = new Dictionary<byte[], T>(_byteArrayComparer);

		/// <summary>
		/// Adds an entity, if none with this identification inside is available
		/// </summary>
		/// <param name="replaceIfExisting">removes an existing one and add the new one</param>
		public virtual bool AddIfNotExists(T value, byte[] identification, bool replaceIfExisting = false)
		{
			bool added = false;
			T toCheck;
			// Returns true only when a new key was inserted. A replacement still returns false.
			if(this.EntitiesDictionary.TryGetValue(identification, out toCheck))
			{
				if(replaceIfExisting)
				{
					this.EntitiesDictionary[identification] = value;
				}
			}
			else
			{
				this.EntitiesDictionary.Add(identification, value);
				added = true;
			}

			return added;          
		}

		/// <summary>
		/// Add or update value
		/// </summary>
		/// <param name="identification">identification als 12 Byte-Array</param>
		/// <returns>any object wether or not with this identification is inside</returns>
		public virtual T this[byte[] identification]
		{
			get
			{
				// A null key gives default(T) instead of throwing.
				return identification != null && EntitiesDictionary.TryGetValue(identification, out T ret) ? ret : default(T);
			}
			set
			{
				// Null entities are refused on set, but nothing guards against a null
				// identification here.
				if (value == null)
					throw new ArgumentException("trying to add a null entity to the dictionary");
				// Both branches have the same effect, which is to insert or overwrite the entry.
				if (!EntitiesDictionary.TryGetValue(identification, out T ret))
					EntitiesDictionary.Add(identification, value);
				else
					EntitiesDictionary[identification] = value;
			}
		}
	}
}
