using System;

namespace DradeVik.Tplus.Exceptions
{
    /// <summary>
    /// 数据映射异常
    /// </summary>
    public class NotDBMappedException : ApplicationException
    {
        /// <summary>Initializes a new instance of the <see cref="NotDBMappedException" /> class.
        /// </summary>
        public NotDBMappedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as InnerException so its original stack trace is not lost.
        /// </summary>
        public NotDBMappedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
