namespace DradeVik.Tplus.Data
{
    using System.Reflection;

    /// <summary>
    /// Sort order on a mapped property and its full column name
    /// </summary>
    internal struct Order
    {
        internal bool Descending;
        private PropertyInfo _propInfo;
        private string _colName;

        internal PropertyInfo Property
        {
            get { return _propInfo; }
        }

        internal string ColName
        {
            get { return _colName; }
        }

        internal Order(PropertyInfo propInfo, bool desc)
        {
            Descending = desc;
            // The column name is worked out once when the order is built, not on every read of
            // ColName.
            _colName = Util.GetColumnNameFull(propInfo);
            _propInfo = propInfo;
        }
    }
}
