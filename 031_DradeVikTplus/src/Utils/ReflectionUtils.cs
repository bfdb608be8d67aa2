/*
 * Reflection helpers: members over a whole class hierarchy (including the private members of base
 * classes, which Type.GetMethods/GetProperties leave out), the generic-definition test the parse
 * tree viewer uses, a typed delegate for a compiled script method, default values of a type, and a
 * plain text listing of an object's public properties for the parser's debug views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DradeVik.Tplus.Utils
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// The methods matching flags declared on type and on each of its base classes, the type's own
        /// first. Private methods of base classes are included.
        /// </summary>
        public static IEnumerable<MethodInfo> GetAllMethods(Type type, BindingFlags flags)
        {
            var methods = new List<MethodInfo>();
            for (Type current = type; current != null; current = current.BaseType)
            {
                methods.AddRange(current.GetMethods(flags | BindingFlags.DeclaredOnly));
            }

            return methods;
        }

        /// <summary>
        /// The properties of type matching flags. With includeBaseClassMembers the base classes are
        /// searched too (each level as if DeclaredOnly were set), the type's own properties first; a
        /// property redeclared lower down (override, new) is listed once, in its most derived form.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetAllProperties(Type type, BindingFlags flags, bool includeBaseClassMembers = true)
        {
            if (!includeBaseClassMembers)
                return type.GetProperties(flags);

            var properties = new List<PropertyInfo>();
            var names = new HashSet<string>();
            for (Type current = type; current != null; current = current.BaseType)
            {
                foreach (PropertyInfo property in current.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    if (names.Add(property.Name))
                        properties.Add(property);
                }
            }

            return properties;
        }

        /// <summary>
        /// True when toCheck is, or derives from, a type built from the generic definition generic:
        /// IsSubclassOfRawGeneric(typeof(List&lt;&gt;), typeof(MyList)) for class MyList : List&lt;int&gt;.
        /// </summary>
        public static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            while (toCheck != null && toCheck != typeof(object))
            {
                Type current = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (current == generic)
                    return true;

                toCheck = toCheck.BaseType;
            }

            return false;
        }

        /// <summary>
        /// The value a field of type holds before it is set: null for reference and nullable types,
        /// the zero value for other value types.
        /// </summary>
        public static object GetDefault(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// A Func&lt;T, R&gt; calling the static method with one parameter. The argument and the result
        /// are converted, so the method may take a base type of T or return a type convertible to R.
        /// </summary>
        public static Func<T, R> BuildFuncAccessorStatic<T, R>(MethodInfo method)
        {
            ParameterExpression argument = Expression.Parameter(typeof(T), "arg");
            Expression call = Expression.Call(method, Expression.Convert(argument, method.GetParameters()[0].ParameterType));
            return Expression.Lambda<Func<T, R>>(Expression.Convert(call, typeof(R)), argument).Compile();
        }

        /// <summary>
        /// Lists the readable public instance properties of obj, one "Name: value" line each ("\n"
        /// between lines), every line starting with indent. With memberNamesToShow only those are
        /// listed; memberNamesToIgnore are left out; with skipNotInit properties whose value is null
        /// are left out. Byte arrays are shown as hex ("0A-FF"), other collections as one line per
        /// element ("[0] value") below the property, so large arrays make the text long. A getter that
        /// throws shows the exception's message.
        /// </summary>
        public static string ShowPublicProperty(object obj, string indent = "", string[] memberNamesToShow = null, string[] memberNamesToIgnore = null, bool skipNotInit = false)
        {
            if (obj == null)
                return string.Empty;

            var lines = new List<string>();
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetGetMethod() == null || property.GetIndexParameters().Length > 0)
                    continue;
                if (memberNamesToShow != null && !memberNamesToShow.Contains(property.Name))
                    continue;
                if (memberNamesToIgnore != null && memberNamesToIgnore.Contains(property.Name))
                    continue;

                object value;
                try
                {
                    value = property.GetValue(obj, null);
                }
                catch (TargetInvocationException ex)
                {
                    lines.Add($"{indent}{property.Name}: ({(ex.InnerException ?? ex).Message})");
                    continue;
                }

                if (value == null && skipNotInit)
                    continue;

                if (value is IEnumerable collection && !(value is string) && !(value is byte[]))
                {
                    lines.Add($"{indent}{property.Name}:");
                    int index = 0;
                    foreach (object item in collection)
                    {
                        lines.Add($"{indent}  [{index++}] {ValueText(item)}");
                    }
                }
                else
                {
                    lines.Add($"{indent}{property.Name}: {ValueText(value)}");
                }
            }

            return string.Join("\n", lines);
        }

        private static string ValueText(object value)
        {
            if (value == null)
                return "null";
            if (value is byte[] bytes)
                return BitConverter.ToString(bytes);
            return value.ToString();
        }
    }
}
