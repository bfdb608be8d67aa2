using System;

namespace DradeVik.Tplus.Exceptions
{
	/// <summary>
	/// Bescreibung zu tplus Exceptions.
	/// </summary>
	public class UnknownInputType: Exception
	{
		/// <summary>
		/// Carries no message or inner exception; callers learn the cause only from the type.
		/// </summary>
		public UnknownInputType () {}
	}
}
