using System;
using System.Collections;
using System.Globalization;


namespace DradeVik.Tplus.Entities.Collections
{

	/// <summary>
	/// Description résumée de EntitiesCollection.
	/// </summary>
	public abstract class EntitiesCollection : CollectionBase
	{
		protected bool _hasDuplicates = false;

		/// <summary>
		/// Removes later entries equal to an earlier one, keeping the first occurrence and its
		/// position. Cost is quadratic in Count.
		/// </summary>
		protected void RemoveDuplicates()
		{
			// Skipped when nothing was added since the last pass; Add sets the flag again.
			if (!_hasDuplicates) return;
			if (Count > 0)
			{
				// Every entry is converted to the type of the first one before comparing, so a
				// mixed collection can throw from Convert.ChangeType.
				Type type = InnerList[0].GetType();

				for (int i=0; i<Count-1; i++)
				{
					int j = i+1;
					// j is not advanced after a removal, because RemoveAt shifts the next entry
					// into slot j.
					while (j < Count)
					{
						if (Convert.ChangeType (InnerList[j], type, CultureInfo.CurrentCulture).Equals (
							Convert.ChangeType (InnerList[i], type, CultureInfo.CurrentCulture)))
							InnerList.RemoveAt(j);
						else
							j++;
					}
				}
			}
			_hasDuplicates = false;
		}

		/// <summary>
		/// Add an entity to the collection.
		/// </summary>
		/// <param name="entity">An Entity</param>
		public void Add (IEntity entity)
		{
			InnerList.Add (entity);
			_hasDuplicates = true;
		}

		/// <summary>
		/// Get an entity.
		/// </summary>
		/// <param name="idx">An index.</param>
		/// <returns>If the index is corresponding to an entity, that
		/// entity is returned, else <b>null</b>.</returns>
		public virtual IEntity this [int idx]
		{
			get
			{
				// Out of range indexes give null instead of throwing, so callers must check the
				// result.
				if (idx < 0 || idx >= InnerList.Count) return null;
				return (IEntity) InnerList[idx];
			}
		}
	}
}
