/*
 * Exception that carries a message and the ValidateInfo passed by the code that throws it.
 */
using System;
using TachoPlus.Parser;

namespace Tplus.Reader
{
	public class ParseErrorException : Exception
	{
        public ValidateInfo ValidateInfo { get; }

        public ParseErrorException(string message, ValidateInfo validateInfo)
			: base(message)
		{
            ValidateInfo = validateInfo;
        }
	}
}
