/*
 * Wraps an NCalc expression whose identifiers are read from properties of export items, and
 * compiles user C# snippets into delegates. The constructor parses the text and turns every
 * identifier found by ExpressionParameterExtractionVisitor into an ExpressionParam with its source
 * type, field name or supplement id. EvaluateBoolean then resolves each parameter to a property of
 * the item once, copies the values in and evaluates. EvaluateDouble uses values set beforehand
 * through SetParameterValue. The script helpers place a snippet as a method body in a fixed class,
 * compile it in memory and return a delegate and the compiler messages.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using NCalc;
using NCalc.Handlers;
using NCalc.Visitors;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.TachoGroups;

namespace ExportCommons
{
    /// <summary>
    /// Describes one identifier of an expression: where its value comes from and the property it is
    /// read through.
    /// </summary>
    public class ExpressionParam
    {
        private string _dataSourceFieldName = null;
        public string ParamName { get; set; }
        public PropertyInfo PInfo { get; set; }
        public string DataSourceFieldName
        {
            // Falls back to ParamName while no field name is set, so a plain identifier such as
            // Speed reads the property Speed; assigning null restores the fallback.
            get { return _dataSourceFieldName == null ? ParamName : _dataSourceFieldName; }
            set { _dataSourceFieldName = value; }
        }
        public int? SupplementBaseTypeId { get; set; }
        public AdvancedExportDataSourceType? DataSourceType { get; set; } // NULL => the source ist the same as the expression's main datasource
    }

    public class ExpressionHelper
    {
        public const string SupplementIdParameterPrefix = "_SID_";

        public Expression CompiledExpression { get; set; }
        public bool AreParametersPropertyInfoInitialized { get; set; }
        public List<ExpressionParam> Parameters { get; set; } // parameters can be empty and the Expression can be constant - that way the logic flow is unified for both types of expressions
        public bool HasError { get; set; }
        public bool HasMultipleSources { get; set; }

        public ExpressionHelper(string expressionString)
        {
            CompiledExpression = new Expression(expressionString, ExpressionOptions.IgnoreCaseAtBuiltInFunctions);
            // The handler supplies no value; any parameter request NCalc routes through
            // EvaluateParameter only marks the helper as failed.
            CompiledExpression.EvaluateParameter += delegate (string name, ParameterEventArgs args) 
            {
                HasError = true;
            };
            // HasErrors parses the expression and leaves LogicalExpression set for ParseParameters.
            // When parsing fails, Parameters stays null, so callers must check HasError before
            // evaluating.
            HasError = CompiledExpression.HasErrors();
            if (!HasError)
            {
                ParseParameters();
            }
        }

        /// <summary>
        /// Resolves each parameter once against the runtime type of itemObj, ignoring case. The
        /// flag is set even when a name matched no public instance property, leaving that PInfo
        /// null so EvaluateBoolean then fails on it. Later calls with objects of another type keep
        /// the first lookups.
        /// </summary>
        public void InitializePropertyInfos<T>(T itemObj)
        {
            if (AreParametersPropertyInfoInitialized) return;
            for (int i = 0; i < Parameters.Count; i++)
            {
                var param = Parameters[i];
                if (param.PInfo == null)
                {
                    param.PInfo = GetPropertyInfo(itemObj, param.DataSourceFieldName);
                }
            }
            AreParametersPropertyInfoInitialized = true;
        }

        /// <summary>
        /// TimeSpan values are handed over as seconds so the expression compares plain numbers: a
        /// property of 1 h 30 min becomes 5400, and Drive &gt; 3600 gives true. The result goes
        /// through Convert.ToBoolean, which turns null into false and nonzero numbers into true.
        /// </summary>
        public bool EvaluateBoolean<T>(T item)
        {
            InitializePropertyInfos(item);
            for (int i = 0; i < Parameters.Count; i++)
            {
                var param = Parameters[i];
                var value = param.PInfo.GetValue(item, null);
                if (value is TimeSpan)
                {
                    value = ((TimeSpan) value).TotalSeconds;
                }
                SetParameterValue(param.ParamName, value);
            }
            return Convert.ToBoolean(Evaluate());
        }

        public void SetParameterValue(string paramName, object value)
        {
            CompiledExpression.Parameters[paramName] = value;
        }

        public object Evaluate()
        {
            return CompiledExpression.Evaluate();
        }

        public double EvaluateDouble()
        {
            // Reads no item; it uses whatever values were set through SetParameterValue, and
            // parameters never set stay null.
            return Convert.ToDouble(Evaluate());
        }

        private void ParseParameters()
        {
            // The visitor returns each identifier name only once, so a name used twice in the text
            // gives one parameter.
            Parameters = new List<ExpressionParam>();

            var visitor = new ExpressionParameterExtractionVisitor();
            CompiledExpression.LogicalExpression.Accept(visitor);

            foreach (var parameter in visitor.Parameters)
            {
                var cleanParameter = parameter.Trim();
                AdvancedExportDataSourceType? expressionDataSourceType = null;
                string datasourceFieldName = null;
                int? supplementBaseTypeId = null;
                // A dotted name marks another source: in 2.DriveTime the part before the first dot
                // is parsed as a byte and cast to AdvancedExportDataSourceType, and DriveTime
                // becomes the field name. A prefix that is not a byte, as in a.b, sets HasError,
                // yet the parameter is still added and reads the property named by the full text.
                // HasMultipleSources is set for every dotted name.
                if (cleanParameter.Contains("."))
                {
                    HasMultipleSources = true;
                    var separatorIndex = cleanParameter.IndexOf('.');
                    byte intSourceType;
                    if (byte.TryParse(cleanParameter.Substring(0, separatorIndex), out intSourceType))
                    {
                        expressionDataSourceType = (AdvancedExportDataSourceType) intSourceType;
                        datasourceFieldName = cleanParameter.Substring(separatorIndex + 1);
                    }
                    else
                    {
                        HasError = true;
                    }
                }
                
                // supplement eg. _SID_68_3
                if (cleanParameter.Contains(SupplementIdParameterPrefix))
                {
                    // The first digit run after the prefix is the base type id: _SID_68_3 gives
                    // 68. This overrides any dotted parse, sets the source to DriverSupplement and
                    // clears the field name so DataSourceFieldName falls back to the whole name.
                    // int.Parse throws FormatException if no digit follows the prefix.
                    int index = cleanParameter.IndexOf(SupplementIdParameterPrefix);
                    supplementBaseTypeId = int.Parse(Regex.Match(cleanParameter.Substring(index), @"\d+").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                    expressionDataSourceType = AdvancedExportDataSourceType.DriverSupplement;
                    datasourceFieldName = null;
                }

                // Each name gets an entry now, so SetParameterValue later only overwrites it.
                CompiledExpression.Parameters.Add(cleanParameter, null);
                Parameters.Add(new ExpressionParam
                {
                    ParamName = cleanParameter,
                    PInfo = null,
                    DataSourceType = expressionDataSourceType,
                    DataSourceFieldName = datasourceFieldName,
                    SupplementBaseTypeId = supplementBaseTypeId
                });
            }
        }

        /// <summary>
        /// Gets the code function from the script
        /// </summary>
        /// <param name="script">Code function</param>
        /// <param name="methodFunc">Compiled function if no error occured</param>
        /// <param name="errors">Displays all errors occured during the compilation</param>
        public static bool GetFuncForProcessStringScript(string script, out Func<string, string> methodFunc, out string errors)
        {
            // The script becomes the body of static string ProcessString(string str), so it must
            // return a string and can use str; for example return str.Trim(); compiles into a
            // delegate that trims its input.
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters cp = new CompilerParameters();
            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("System.Core.dll");
            cp.ReferencedAssemblies.Add("Microsoft.CSharp.dll");
            cp.GenerateInMemory = true;
            string codeClass = @"
using System;
namespace TachoPlus
{    
    public class AdvancedExportScript
    {
        public static string ProcessString(string str) 
        {
             " 
                + script + 
                @"
        }
    }
}
";
            // On success errors is null and the method returns true; on failure methodFunc is null
            // and errors holds one line per compiler message.
            methodFunc = GetFunc<string, string>(provider, cp, codeClass, "ProcessString", out errors);

            return methodFunc != null;
        }

        /// <summary>
        /// The script becomes the body of static bool SkipDataRow(DataRow dataRow) and must return
        /// a bool; System.Data.dll is added so DataRow resolves.
        /// </summary>
        public static bool GetFuncForProcessDataRowScript(string script, out Func<DataRow, bool> methodFunc, out string errors)
        {
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters cp = new CompilerParameters();
            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("System.Core.dll");
            cp.ReferencedAssemblies.Add("Microsoft.CSharp.dll");
            cp.ReferencedAssemblies.Add("System.Data.dll");
            cp.GenerateInMemory = true;
            string codeClass = @"
using System;
using System.Data;
namespace TachoPlus
{    
    public class AdvancedExportScript
    {
        public static bool SkipDataRow(DataRow dataRow) 
        {
             "
                + script +
                @"
        }
    }
}
";

            methodFunc = GetFunc<DataRow, bool>(provider, cp, codeClass, "SkipDataRow", out errors);

            return methodFunc != null;
        }

        public static PropertyInfo GetPropertyInfoForDriverSupplement(DriverSupplement driverSupplement, string propertyName, bool isSupplementTimeBased)
        {
            return GetPropertyInfo(driverSupplement, propertyName);
        }

        public static PropertyInfo GetPropertyInfo(object obj, string propertyName)
        {
            // Matches public instance properties by name without regard to case and returns null
            // when none matches; obj must not be null.
            return obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance);
        }

        private static Func<T, R> GetFunc<T, R>(CodeDomProvider provider, CompilerParameters parms, string classCode, string methodName, out string errors)
        {
            Func<T, R> methodFunc;
            CompilerResults results = provider.CompileAssemblyFromSource(parms, classCode);

            // The Errors collection also holds warnings, so a snippet that only produces warnings
            // is rejected too.
            if (results.Errors.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var error in results.Errors)
                {
                    sb.AppendLine(error.ToString());
                }
                errors = sb.ToString();
                methodFunc = null;
            }
            else
            {
                errors = null;
                // The type name must match the namespace and class written into both script
                // templates.
                var typeCompilerResult = results.CompiledAssembly.GetType("TachoPlus.AdvancedExportScript");
                methodFunc = ReflectionUtils.BuildFuncAccessorStatic<T, R>(typeCompilerResult.GetMethod(methodName));
            }

            return methodFunc;
        }

    }

    /// <summary>
    /// Walks an NCalc expression tree and collects the names of all identifiers; function names and
    /// literal values are not collected, only the arguments of a function are visited.
    /// </summary>
    class ExpressionParameterExtractionVisitor : ILogicalExpressionVisitor<object>
    {
        public object Visit(Identifier function)
        {
            Parameters.Add(function.Name);
            return null;
        }
        public object Visit(UnaryExpression expression)
        {
            return expression.Expression.Accept(this);
        }
        public object Visit(BinaryExpression expression)
        {
            expression.LeftExpression.Accept(this);
            return expression.RightExpression.Accept(this);
        }
        public object Visit(TernaryExpression expression)
        {
            // All three branches of a conditional are visited, so an identifier used in any branch
            // becomes a parameter.
            expression.LeftExpression.Accept(this);
            expression.RightExpression.Accept(this);
            return expression.MiddleExpression.Accept(this);
        }
        public object Visit(Function function)
        {
            if (function.Parameters == null) return null;
            return function.Parameters.Accept(this);
        }
        public object Visit(LogicalExpressionList list)
        {
            foreach (var item in list)
            {
                item.Accept(this);
            }
            return null;
        }

        public object Visit(ValueExpression expression)
        {
            return null;
        }
        /// <summary>
        /// A HashSet, so repeated identifiers are kept once.
        /// </summary>
        public HashSet<string> Parameters = new HashSet<string>();

    }
}
