/*
 * Exception types for parsing and storing data. ParseError can carry the raw buffer, a message
 * number with format arguments, or an inner exception, and IncompleteData is a ParseError built
 * from a message and buffer.
 */
using System;
using System.Runtime.Serialization;

namespace DradeVik.Tplus.Exceptions
{
    public class IncompleteData : ParseError
    {
        public IncompleteData(string message, byte[] buffer) : base(message, buffer)
        {
        }
    }


    public class ParseError : Exception
    {
        public ParseError()
        {
        }

        public ParseError(string message, byte[] buffer = null) : base(message)
        {
            Buffer = buffer;
        }

        public ParseError(int messageNbr, string message) : base(message)
        {
            MessageNbr = messageNbr;
        }

        /// <summary>
        /// Chains to the number-and-message constructor so MessageNbr is set, then keeps the
        /// arguments in Args.
        /// </summary>
        public ParseError(int messageNbr, string message, params object[] args) : this(messageNbr, message)
        {
            Args = args;
        }

        public ParseError(string message, Exception inner) : base(message, inner)
        {
        }

        protected ParseError(SerializationInfo info, StreamingContext context)
        {
        }

        public int MessageNbr { get; set; }
        /// <summary>
        /// Buffer has no setter, so only the message-and-buffer constructors fill it; every other
        /// constructor leaves it null.
        /// </summary>
        public byte[] Buffer { get; }
        public object[] Args { get; set; }
    }

    public class StoreOutOfSequence : Exception
    {
        private string sourceText;

        public string SourceText {get { return sourceText; } }
        
        /// <summary>
        /// The message is the fixed prefix followed by the source text, while SourceText keeps the
        /// text alone for callers.
        /// </summary>
        public StoreOutOfSequence(string sourceText) : base("StoreOutOfSequenceError " + sourceText)
        {
            this.sourceText = sourceText;    
        }
    }

    public class NotDBMappedException : ApplicationException
    {
        public NotDBMappedException(string message) : base(message)
        {
        }

        public NotDBMappedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class UnknownInputType : Exception
    {
        public UnknownInputType()
        {
        }
    }
}
