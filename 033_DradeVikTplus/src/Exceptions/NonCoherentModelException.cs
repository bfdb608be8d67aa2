/*
 * An exception that carries the entity types to add, the types to upgrade, and a flag saying
 * whether the database model is newer, all readable through internal properties.
 */
using System;

namespace DradeVik.Tplus.Exceptions
{
    public class NonCoherentModelException : Exception
    {
        /// <summary>
        /// These default to empty arrays, but the constructor overwrites them with whatever it is
        /// passed, including null.
        /// </summary>
        Type[] _types2Add = new Type[0];
        Type[] _types2Upgrade = new Type[0];
        bool _isDbmodelNewer = false;

        internal NonCoherentModelException(Type[] types2Add, Type[] types2Upgrade, bool isDbNewer)
        {
            _types2Add = types2Add;
            _types2Upgrade = types2Upgrade;
            _isDbmodelNewer = isDbNewer;
        }

        /// <summary>
        /// Same as the three-argument form, with the database-newer flag set to false.
        /// </summary>
        internal NonCoherentModelException(Type[] types2Add, Type[] types2Upgrade)
            : this(types2Add, types2Upgrade, false)
        { }

        internal Type[] TypesToAdd
        {
            get { return _types2Add; }
        }

        internal Type[] TypesToUpgrade
        {
            get { return _types2Upgrade; }
        }

        internal bool IsDbModelNewer
        {
            get { return _isDbmodelNewer; }
        }
    }
}
