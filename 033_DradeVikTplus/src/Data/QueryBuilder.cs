/*
 * Holds query conditions built from mapped properties. A ValueConstraint pairs a property, a
 * comparison value and an operator with the DBMap attribute found on that property, and refuses
 * properties that have none. ValueConstraintCompound joins several constraints under one
 * JunctionBool, read by index and Count.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

using DradeVik.Data;
namespace DradeVik.Tplus.Data
{
    #region (ValueConstraint)
    class ValueConstraint
    {
        private DradeVik.Data.DBMap _elmMap;
        private PropertyInfo _propInfo;
        private object _elmValue;
        private GaltaFen.DataContract.Comparison _operation;

        internal ValueConstraint(PropertyInfo propInfo, object propValue, GaltaFen.DataContract.Comparison op)
        {
            // Fails with ArgumentNullException when no property is given.
            if (propInfo == null)
            {
                throw new ArgumentNullException();
            }

            // Only the first DBMap attribute found is used; a property without one is rejected
            // with ArgumentException.
            DradeVik.Data.DBMap[] dbMapCustomAttribut = (DradeVik.Data.DBMap[])propInfo.GetCustomAttributes(typeof(DradeVik.Data.DBMap), true);
            if (dbMapCustomAttribut.Length < 1)
            {
                throw new ArgumentException();
            }

            _elmMap = dbMapCustomAttribut[0];
            _operation = op;
            _elmValue = propValue;
            _propInfo = propInfo;
        }

        internal GaltaFen.DataContract.Comparison Operation
        {
            get
            {
                return _operation;
            }
        }

        internal DBMap DbMap
        {
            get
            {
                return _elmMap;
            }
        }

        internal PropertyInfo Property
        {
            get
            {
                return _propInfo;
            }
        }

        internal object ConstVal
        {
            get
            {
                return _elmValue;
            }
        }
    }
    #endregion

    #region (ValueConstraintCompound)
    /// <summary>
    /// Constraints combined by a single junction; all terms share the same operator.
    /// </summary>
    class ValueConstraintCompound
    {
        private ValueConstraint[] _constr;
        private JunctionBool _junction;

        internal ValueConstraint this[int idx]
        {
            get
            {
                return _constr[idx];
            }
        }

        internal JunctionBool Junction
        {
            get
            {
                return _junction;
            }
        }

        internal int Count
        {
            get
            {
                return _constr.Length;
            }
        }

        internal ValueConstraintCompound(ValueConstraint term1, ValueConstraint term2, JunctionBool junction)
        {
            _constr = new ValueConstraint[2];
            _constr[0] = term1;
            _constr[1] = term2;
            _junction = junction;
        }

        /// <summary>
        /// Keeps a reference to the caller's array, so later changes to that array show through the
        /// indexer and Count.
        /// </summary>
        internal ValueConstraintCompound(ValueConstraint[] constr, JunctionBool junction)
        {
            _constr = constr;
            _junction = junction;
        }
    }
    #endregion
}
