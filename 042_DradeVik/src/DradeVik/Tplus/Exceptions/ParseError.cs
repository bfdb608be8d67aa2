#region Using

using System;
using System.Resources;

#endregion

namespace DradeVik.Tplus.Exceptions
{
    /// <summary>
    ///     解析错误
    /// </summary>
    public class ParseError : Exception
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        public ParseError()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="buffer">The buffer.</param>
        public ParseError(string message, byte[] buffer = null)
            : base(message)
        {
            // Only this constructor sets Buffer, because its setter is private; every other
            // constructor leaves it null. The caller's array is kept by reference, so later writes
            // to it show through.
            Buffer = buffer;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        /// <param name="messageNbr">The message NBR.</param>
        /// <param name="message">The message.</param>
        public ParseError(int messageNbr, string message)
            : base(message)
        {
            // MessageNbr stays 0 when any other constructor is used. The message goes to the base
            // unformatted.
            MessageNbr = messageNbr;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        /// <param name="messageNbr">The message NBR.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The args.</param>
        public ParseError(int messageNbr, string message, params object[] args)
            : this(messageNbr, message)
        {
            // A call with no extra arguments, such as (5, "x"), binds to the two-argument
            // constructor, so Args stays null rather than empty. Args are kept apart and never
            // merged into Message.
            Args = args;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ParseError(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParseError" /> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ParseError(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the buffer.
        /// </summary>
        public byte[] Buffer { get; private set; }

        /// <summary>
        ///     Gets or sets the message NBR.
        /// </summary>
        /// <value>The message NBR.</value>
        public int MessageNbr { get; set; }

        /// <summary>
        ///     Gets or sets the args.
        /// </summary>
        /// <value>The args.</value>
        public object[] Args { get; set; }

        #endregion
    }
}
