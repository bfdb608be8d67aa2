/*
 * Signatures for change notifications: ChangeType tells addition, removal or update, and the
 * indexed form also passes the item's position in the collection.
 */
namespace DradeVik.Tplus.Commons
{
    public enum ChangeType { Addition, Removal, Update }

    public delegate void ValueChangedHandler(object sender, object newValue, ChangeType change);
    public delegate void CollectionChangedHandler(object sender, object itemValue, ChangeType change);
    public delegate void IndexedCollectionChangedHandler(object sender, object itemValue, int itemIndex, ChangeType change);
}
