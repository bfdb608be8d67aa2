/*
 * Static class holding a private dictionary that maps each type to its PropertyInfo collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ExportCommons.Controls
{
    public static class Helper
    {
        private static readonly IDictionary<Type, ICollection<PropertyInfo>> _Properties = new Dictionary<Type, ICollection<PropertyInfo>>();
    }
}
