namespace DradeVik.Tplus.Data {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Threading;



    /// <summary>
    /// For a given parameter in a command, the column name, value and db type. Most properties Get-only as these 
    /// are constant after instantiation.
    /// </summary>
    public class SqlCommandCustomParameter
    {
        /// <summary>
        /// the sql parameter string for this column's value
        /// </summary>
        public string ParamName { get => "@" + Column; }

        /// <summary>
        /// the sql statement text portion to set this column to its value (at the next available parameter index
        /// </summary>
        public string UpdateSetLine { get => Column + " = " + ParamName; }

        /// <summary>
        /// the column name in the Sql table presumably different than prop name 
        /// </summary>
        public string Column { get; set; }

        /// <summary>
        /// member's value
        /// </summary>
        public object ParamValue { get; set; }

        /// <summary>
        /// member's type, must be a type tharr can processed correctly by sql server. e.g it cannot be the member's custom .NET class
        /// </summary>
        public DbType ParamType { get; set; }
    }

    /// <summary>
    /// Class to aggregate a number of SqlException in the event that they can be retried, e.g Deadlock.
    /// inspiration from github
    /// </summary>
    public class SqlExceptionWrapper {
        internal int MaxTries { get; set; }
        public int LoopDelayMs { get; set; }

        /// <summary>
        /// The number of tries before the function will end
        /// </summary>
        internal int RemainingTries { get; set; }

        /// <summary>
        /// Used in the While statement for the function to rerun if !Loop
        /// </summary>
        public bool Loop => RemainingTries > 0;
        /// <summary>
        /// True after at least one failure has been counted.
        /// </summary>
        public bool IsRetrying => RemainingTries < MaxTries;

        public List<SqlException> Exceptions { get; }
        internal string ExceptionError { get; private set; }


        /// <summary>
        /// maxTries is the total number of attempts including the first, so the default 3 means at
        /// most two retries, each attempt reported through CheckSqlException.
        /// </summary>
        public SqlExceptionWrapper(int maxTries = 3, int loopDelayMs = 1000)
        {
            if (maxTries < 1)
                throw new ArgumentOutOfRangeException(nameof(maxTries), maxTries, "must be > 0");
            if (loopDelayMs < 0)
                throw new ArgumentOutOfRangeException(nameof(loopDelayMs), loopDelayMs, "must be >= 0");

            MaxTries = maxTries;
            LoopDelayMs = loopDelayMs;

            RemainingTries = MaxTries;
            // Holds every caught exception in order, so the thrown AggregateException carries the
            // whole history.
            Exceptions = new List<SqlException>(maxTries);
            ExceptionError = "none";
        }

        /// <summary>
        /// Example of Executing Sql requests that may go into deadlock, will be retried a number of times.
        /// </summary>
        /// <returns></returns>
        static bool Example()
        {
            var wrapper = new SqlExceptionWrapper(3, 1000);

            while (wrapper.Loop)
            {
                try
                {
                }
                catch (SqlException ex)
                {
                    wrapper.CheckThrowAggregateException(ex);
                    continue;
                }
                return true;  //Reached here if no error
            }
            return false;
        }

        /// <summary>
        /// Do a function that requires a SqlConnection and where some exceptions are retriable.
        /// </summary>
        /// <typeparam name="T">type of the argument</typeparam>
        /// <typeparam name="Result">Type of the result</typeparam>
        /// <param name="funcBody">Fn reference</param>
        /// <param name="funcArgs">Argument</param>
        /// <param name="maxTries">Number of tries</param>
        /// <param name="loopDelayMs">delay in msec</param>
        /// <returns></returns>
        internal static Result Do<T, Result>(Func<T, Result> funcBody, T funcArgs, int maxTries = 3, int loopDelayMs = 1000)
        {
            var wrapper = new SqlExceptionWrapper(maxTries, loopDelayMs);

            while (wrapper.Loop)
            {
                try
                {
                    // A success on any attempt returns at once, and the earlier recorded failures
                    // are dropped.
                    return funcBody(funcArgs); //Reached here if no error
                }
                catch (SqlException ex)
                {
                    // Throws when the error must be reported or attempts are exhausted; otherwise
                    // the loop tries again.
                    wrapper.CheckThrowAggregateException(ex);
                    // Wait LoopDelayMs before the next attempt.
                    Thread.Sleep(wrapper.LoopDelayMs);
                    continue;
                }
            }

            // Not reached in practice, because the last failed attempt makes
            // CheckThrowAggregateException throw.
            return default;
        }

        /// <summary>
        /// Used when an exception and are handled or not
        /// </summary>
        /// <remarks>
        /// If `CheckSqlException` returns true, we should pass along the accumulated errors  rather than
        /// propagate the exception. This makes error handling easier on the calling code since they can respond to all
        ///  exceptions under a single try/catch block, rather than maintaining a with one for Sql handling, and one for
        /// everything else since SqlExceptionWrapper may have gone into deadlock already. This is called by the loop
        /// </remarks>
        internal void CheckThrowAggregateException(SqlException ex)
        {
            // A true result means stop: either a non-retryable error was found or no attempts
            // remain.
            if (CheckSqlException(ex))
                //Retriable exception but no more retries, throw
                throw new AggregateException(ExceptionError, Exceptions);
        }

        /// <summary>
        /// Determines how the passed in ex is handled in the exception handler
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public bool CheckSqlException(SqlException ex)
        {
            Exceptions.Add(ex);

            // Counted before classifying, so every call uses up one attempt, even for a
            // non-retryable error.
            RemainingTries--;
            Debug.WriteLine($"--!!-- SqlExceptionWrapper {DateTime.Now} thread:{Thread.CurrentThread.Name} loop:{Exceptions.Count} server:{ex.Server} proc:{ex.Procedure} msg:{ex.Message}");


            SqlError reportError = null;
            SqlError retryError = null;

            for (var i = 0; i < ex.Errors.Count; i++)
            {
                Debug.WriteLine($"       SqlError class:{ex.Errors[i].Class} num:{ex.Errors[i].Number} msg{ex.Errors[i].Message}");

                // below 10 are purely informational, typically trace/debug statements from T-SQL code
                if (ex.Errors[i].Class < 10)
                    continue;

                // classes 13, 16-22 and 24 are treated as retryable
                if (ex.Errors[i].Class == 13 || (ex.Errors[i].Class >= 16 && ex.Errors[i].Class <= 22) ||
                    ex.Errors[i].Class == 24)
                    retryError = ex.Errors[i];
                // anything else likely related and can be reported to caller
                else if (ex.Errors[i].Class > 10)
                    reportError = ex.Errors[i];
            }

            // A reportable error wins over any retryable one and ends the loop even when attempts
            // remain.
            if (reportError != null)
            {
                ExceptionError = reportError.Message;
                return true;
            }
            else
            {
                if (retryError != null)
                    ExceptionError = retryError.Message;

                // Example: with maxTries 3, the first two retryable failures return false and the
                // third returns true, which causes a throw.
                if (Loop)
                    return false;
                else
                    return true;
            }
        }
    }
}
