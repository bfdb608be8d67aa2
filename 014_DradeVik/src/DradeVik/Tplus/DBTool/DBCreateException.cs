/*
 * Defines a data exception type whose two constructors pass a message, and optionally the
 * underlying cause, straight to DataException.
 */
using System;
using System.Data;
using DradeVik.Utility;
using DradeVik.Tplus.DBTool;
using DradeVik.Data;
using Tplus.Entities;

namespace DradeVik.Tplus.DBTool
{
	public class DBCreateException : DataException
	{
		public DBCreateException(string message): base(message){}
		public DBCreateException(string message, Exception innerException): base(message, innerException){}
	}
}
