namespace DradeVik.Tplus.Entities.Collections
{
	/// <summary>
	/// Description résumée de ReferenceDataCollection.
	/// </summary>
	public class ReferenceDataCollection : EntitiesCollection
	{
		/// <summary>
		/// Adds nothing to the base; the duplicate handling and null-on-bad-index indexer come from
		/// EntitiesCollection.
		/// </summary>
		public ReferenceDataCollection() {}
	}
}
