/*
 * Wraps the SCardComand entry of scard32.dll in a lazily created singleton. The singleton turns
 * command enums into comma-separated strings, sends them with optional binary input, and keeps
 * timing and byte statistics. Cmd throws ApplicationException with the library's own error text
 * when the return value is non-zero, while UnthrowCmd returns the raw result. Creating the
 * instance also creates a StatusForm, shows it and leaves it hidden.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

using DradeVik.Tplus.Logger;
using TachoPlus.SmartCardApi;

namespace DradeVik.Tplus.Scard
{
	public class ScardServer
	{
		const int WM_SC_CARD = 0x401;
		// variables

		Log log;
		private static ScardServer theOneScardServer = null;
		StatusForm statusform;

		// statistics:
		/// <summary>
		/// tick count at startup
		/// </summary>
		int startTime;
		/// <summary>
		/// time for last cmd only
		/// </summary>
		int cmdTime;
		/// <summary>
		/// transmitted bytes per last cmd only
		/// </summary>
		int cmdBytes;
		/// <summary>
		/// total time ticks
		/// </summary>
		int totTime;
		/// <summary>
		/// total transmitted bytes
		/// </summary>
		int totBytes;
		
		//
		// Kernel DLL functions are used to accomplish access and control for Scard.
		//
		[DllImport("scard32.dll")]
		private static extern int SCardComand(ref IntPtr Handle, string Cmd, ref int CmdLen, byte[] DataIn, ref int DataInLen, byte[] DataOut, ref int DataOutLen);


		private ScardServer()
		{
			Trace.TRACE(0, "ScardServer 1");
			log = new Log(this);
			Trace.TRACE(0, "ScardServer 2");
			ResetStatistics();
			Trace.TRACE(0, "ScardServer 3");
			statusform = new StatusForm(this);		
			Trace.TRACE(0, "ScardServer 4");
			statusform.Show();
			Trace.TRACE(0, "ScardServer 5");
			statusform.Visible = false;
			Trace.TRACE(0, "ScardServer 6");
		}


		public StatusForm Statusform
		{
			get { return statusform; }
		}


		/// <summary>
		/// Creates the instance on first call; if the constructor throws, null is returned and the
		/// next call tries again.
		/// </summary>
		public static ScardServer getInstance()
		{
			if(theOneScardServer == null)
			{
				try
				{
					theOneScardServer = new ScardServer();
				}
				catch
				{
					return null;
				}
			}
			
			return theOneScardServer;
		}


		public void ResetStatistics()
		{
			startTime = Environment.TickCount;
			totTime = 0;
			totBytes = 0;
		}
		

		public string ShowStatistics()
		{
			// Rates are bytes per second from millisecond times, e.g. 4096 bytes in 32 ms gives
			// 128000; a zero time yields 0 instead of a division, and the total uses long so bytes
			// times 1000 stays in range.
			return string.Format("Total: Time(ms) {0} TransferTime {1} Bytes:{2} Rate(/s): {3} | Last: Time(ms): {4} Bytes:{5} Rate: {6}", Environment.TickCount - startTime, totTime, totBytes, totTime > 0 ? (long)totBytes * 1000 /totTime : 0, cmdTime, cmdBytes, cmdTime > 0 ? cmdBytes *1000 / cmdTime : 0);
		}


		/// <summary>
		/// required to initialize receiving events
		/// </summary>
		public void RegisterWnd(IntPtr handle, int msgid)
		{
			Trace.TRACE(0, "ScardServer.RegisterWND()");
			// Sends System,AddHWndMsg,<handle>,<msgid>.
			Cmd(MakeCmd(ScCmds.System_AddHWndMsg, handle.ToString(), msgid.ToString()));
			Trace.TRACE(0, "ScardServer.RegisterWND return");
		}


		public void ReleaseWnd(IntPtr handle)
		{
			Cmd(MakeCmd(ScCmds.System_DelHWnd, handle.ToString()));
		}


		/// <summary>
		/// System_DelHWnd with argument "1234" gives "System,DelHWnd,1234".
		/// </summary>
		public string MakeCmd(ScCmds scmd, params string[] args)
		{
			// note that arg numbers start with 0
			string cmd = scmd.ToString().Replace("_", ",");

			foreach(string arg in args)
			{
				cmd += "," + arg;
			}

			return cmd;
		}


		public ScCmdRet Cmd(string cmd)
		{
			return Cmd(IntPtr.Zero, cmd, null);
		}


		public ScCmdRet Cmd(IntPtr handle, string cmd)
		{
			return Cmd(handle, cmd, null);
		}

		
		public ScCmdRet Cmd(string cmd, byte[] datain)
		{
			return Cmd(IntPtr.Zero, cmd, datain);
		}


		/// <summary>
		/// On a non-zero return value the code is translated by a second, non-throwing command
		/// System,ConvertErrCode,&lt;code&gt;, and that command's decoded text goes into the
		/// exception message.
		/// </summary>
		public ScCmdRet Cmd(IntPtr handle, string cmd, byte[] datain)
		{
			ScCmdRet ret = UnthrowCmd(handle, cmd, datain);
			if (ret.Retval != 0) 
			{
				// get error message
				ScCmdRet mesg = UnthrowCmd(handle, "System,ConvertErrCode," + ret.Retval, null);

				string err = "SCardComand Error " + ret.Retval + ": " + mesg;
				log.Error(err);
				throw new ApplicationException(err);
			}
			return ret;
		}
		

		ScCmdRet UnthrowCmd(IntPtr handle, string cmd, byte[] datain)
		{
			ScCmdRet ret;
			int size = cmd != null?cmd.Length:0;
			int insize = datain != null?datain.Length:0;
			// At most 8192 bytes come back; outsize goes in as the capacity and returns as the
			// actual length, which sizes Data.
			byte[] dataout = new byte[8192];
			int outsize = dataout.Length;

			log.Debug2("SCardComand: {0} {1}", handle.ToString(), cmd);
			if (insize > 0)
			{
				log.Debug3(" SCardComand Data: {0}", Encoding.Default.GetString(datain));
				log.Debug3(" SCardComand HexData: {0}", BitConverter.ToString(datain));
			}
			
			// do it
			int time = Environment.TickCount;
			ret.Retval = SCardComand(ref handle, cmd, ref size, datain, ref insize, dataout, ref outsize);
			cmdTime = Environment.TickCount - time;
			// Counts input plus output bytes of this call; the totals grow until ResetStatistics.
			cmdBytes = insize + outsize;
			totTime += cmdTime;
			totBytes += cmdBytes;

			ret.Data = new byte[outsize]; // APDU! (own length byte != ASCIIZ/length)
			Array.Copy(dataout, 0, ret.Data, 0, outsize);
			
			log.Debug2(" SCardComand return value: {0} Time(ms): {1} Rate(/s): {2} Data: {3} ", ret.Retval.ToString(), cmdTime, cmdTime > 0 ? cmdBytes*1000/cmdTime : 0, ret.ToString());
			if (insize > 0)
			{
				log.Debug3(" SCardComand return HexData: {0}", BitConverter.ToString(ret.Data));			
			}

			return ret;
		}
	}


	/// <summary>
	/// result of a card command: return value and response data
	/// </summary>
	public struct ScCmdRet
	{
		public int Retval;
		public byte[] Data;

		public override string ToString()
		{
			return Encoding.Default.GetString(Data);
		}

		/// <summary>
		/// Trims trailing CR and LF characters, then splits on CRLF, so "a\r\nb\r\n" yields "a" and
		/// "b".
		/// </summary>
		public string[] ToStringLines()
		{
			Regex r = new Regex("\r\n");
			return r.Split(ToString().TrimEnd("\r\n".ToCharArray()));
		}
	}
}
