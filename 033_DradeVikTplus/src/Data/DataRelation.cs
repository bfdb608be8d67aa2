/*
 * Describes a join between two DBMap-mapped properties. SelectionRule turns each one into a SQL
 * JOIN clause and into a System.Data relation between DataSet tables.
 */
using System;
using System.Reflection;

using DradeVik.Data;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Data
{
	internal class DataRelation
	{
        private PropertyInfo _left = null;
        private PropertyInfo _right = null;
        private Comparison _operation;

        private string _name;
        private RelationJoin _rightJoin = RelationJoin.None;

        #region constructors
        /// <summary>
        /// Both properties must be non-null, else ArgumentNullException, and must carry a DBMap
        /// attribute, else ArgumentException. The name is the right table.column, then '#', then
        /// the left table.column, e.g. Customers.Id#Orders.CustomerId; PrepareDataSet uses it as
        /// the relation name.
        /// </summary>
        internal DataRelation(PropertyInfo propLeft, PropertyInfo propRight, Comparison op)
        {
            if (propLeft==null || propRight==null)
                throw new ArgumentNullException();
            if((propLeft.GetCustomAttributes(typeof(DBMap),true)).Length <1 ||
                (propRight.GetCustomAttributes(typeof(DBMap),true)).Length <1)
                throw new ArgumentException();
            _left = propLeft;
            _right = propRight;
            _operation = op;
            DBMap dbLeft = Util.GetDBMap(propLeft);
            DBMap dbRight = Util.GetDBMap(propRight);

            _name = dbRight.Table + "." + dbRight.Column + "#" + dbLeft.Table + "." + dbLeft.Column;
        }

        /// <summary>
        /// Without this overload the join kind stays None, which SelectionRule renders as a plain
        /// JOIN.
        /// </summary>
        internal DataRelation(PropertyInfo propLeft, PropertyInfo propRight, Comparison op, RelationJoin join) : this(propLeft, propRight,op)
        {
            _rightJoin = join;
        }
        #endregion

        internal RelationJoin RelationJoin
        {
            get { return _rightJoin; }
        }

        internal string Name
        {
            get { return _name; }
        }

        internal PropertyInfo Left
        {
            get { return _left; }
        }

        internal PropertyInfo Right
        {
            get { return _right; }
        }

        internal Comparison Operation
        {
            get { return _operation; }
        }
	}

}
