/*
 * Marker attribute; UnitTestCompareContractResolver ignores any member carrying it when writing or
 * reading test JSON.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;

namespace DradeVik.Tplus.Utils.NewtonsoftJson
{
    [AttributeUsageAttribute(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class JsonUnitTestIgnoreAttribute : Attribute
    {
        public JsonUnitTestIgnoreAttribute()
        {

        }
    }
}
