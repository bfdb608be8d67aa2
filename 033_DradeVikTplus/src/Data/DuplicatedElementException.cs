/*
 * Thrown by SelectionRule.AddElement when the same property is added twice.
 */
using System;

namespace DradeVik.Tplus.Data
{
	internal class DuplicatedElementException : ApplicationException
	{
		internal DuplicatedElementException(string message)
			: base(message)
		{
		}

		internal DuplicatedElementException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
