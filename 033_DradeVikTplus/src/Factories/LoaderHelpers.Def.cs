namespace DradeVik.Tplus.Factories
{
    using System;

    /// <summary>
    /// The value helper of the loaders, in a file of its own: the SQL Server CLR assembly's loaders
    /// (042's EventLoaderServer) call it too, without the id allocation of LoaderHelpers.cs.
    /// </summary>
    public static partial class LoaderHelpers
    {
        internal static T Def<T>(this object val, T def = default(T))
        {
            // Both null and DBNull give the default. Any other value is cast directly, so a type
            // mismatch throws InvalidCastException.
            if (val == null || val is DBNull) return def;
            return (T)val;
        }
    }
}
