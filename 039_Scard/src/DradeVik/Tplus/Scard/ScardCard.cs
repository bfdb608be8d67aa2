/*
 * Reads and writes elementary files of a smart card through ISO 7816 APDUs, which it sends through
 * a shared ScardServer, and collects the read results in one in-memory buffer. A read selects the
 * file by ID and, when signing, first starts a card hash. It then fetches the content in READ
 * BINARY blocks and appends a record of ID, status, two-byte size and data to the buffer. When
 * signing, a 128-byte signature record follows that record. The APDU command string is built once
 * in the constructor and reused for every command. Responses carry the status word in their first
 * two bytes, which swok checks, and the payload from offset 2.
 */
using System;
using System.Diagnostics;
using System.IO;

using DradeVik.Tplus.Logger;
using TachoPlus.SmartCardApi;

namespace DradeVik.Tplus.Scard
{
	public class ScardCard
	{
		/// <summary>
		/// Upper bound for maxsize in ReadFileSigned; a larger request is clamped to this value.
		/// </summary>
		public const int MAXFIDSIZE = 65790;

		Log log;
		ScardServer server;
		/// <summary>
		/// Pass-through command string made once in the constructor; methods declare local byte
		/// arrays also named apdu, so this.apdu always means this string.
		/// </summary>
		string apdu;
		/// <summary>
		/// Records from every read on this card are appended here one after another; nothing in
		/// this class clears it.
		/// </summary>
		MemoryStream buffer;

		/// <summary>
		/// When true, a file still longer than maxsize is only logged as truncated; otherwise the
		/// read aborts with an exception.
		/// </summary>
		bool allowTruncate;
		public bool AllowTruncate
		{
			get { return allowTruncate; }
			set { allowTruncate = value; }
		}
		
		public MemoryStream Buffer
		{
			get { return buffer; }
		}


		public ScardCard(ScardServer server)
		{
			log = new Log(this);
			this.server = server;
			
      // create APDU handle
      apdu = server.MakeCmd(ScCmds.Card_ISOAPDU);
      
      // create local file buffer
      buffer = new MemoryStream();
		}

		#region selects

		/// <summary>
		/// Select an application (ISO)
		/// </summary>
		public bool SelectAID(byte[] aid)
		{
			// SELECT by name: CLA 00, INS A4, P1 04, P2 0C, then Lc and the AID bytes; true only
			// if the card answers 90 00.
			byte[] apdu = new byte[5+aid.Length];
			apdu[0] = 0x00;
			apdu[1] = 0xA4;
			apdu[2] = 0x04;
			apdu[3] = 0x0C;
			apdu[4] = (byte)aid.Length;
			aid.CopyTo(apdu, 5);
			return swok(server.Cmd(this.apdu, apdu));
		}


		/// <summary>
		/// Selects an elementary file by its two-byte ID, high byte first; e.g. 0x0502 gives data
		/// bytes 05 02.
		/// </summary>
		bool SelectFID(ushort fid)
		{
			byte[] apdu = new byte[7] {0x00, 0xA4, 0x02, 0x0C, 0x02, 0, 0};
			apdu[5] = (byte)(fid >> 8);
			apdu[6] = (byte)(fid & 0xFF);
			return swok(server.Cmd(this.apdu, apdu));
		}

		#endregion

		#region file reads

		/// <summary>
		/// Counts files that yielded at least one byte; unselectable files (-1) and empty files (0)
		/// are not counted, and an exception ends the loop and propagates.
		/// </summary>
		public int ReadFiles(ushort fidstart, ushort fidend)
		{
			int read = 0;
			for (ushort fid = fidstart; fid <= fidend; fid++)
			{
				if (ReadFile(fid) > 0) read++;
			}
			return read;
		}
		
		/// <summary>
		/// The ReadFile overloads pass skipsign true and so skip hash and signature; the
		/// ReadFileSigned overloads without the flag perform both.
		/// </summary>
		public int ReadFile(ushort fid)
		{
			return ReadFileSigned(fid, 0, MAXFIDSIZE, true);
		}


		public int ReadFileSigned(ushort fid)
		{	
			return ReadFileSigned(fid, 0, MAXFIDSIZE, false);
		}

        
		public int ReadFile(ushort fid, int size)
		{
			return ReadFileSigned(fid, size, size, true);
		}


		public int ReadFileSigned(ushort fid, int size)
		{
			return ReadFileSigned(fid, size, size, false);
		}

        
		public int ReadFile(ushort fid, int minsize, int maxsize)
		{
			return ReadFileSigned(fid, minsize, maxsize, true);
		}


		public int ReadFileSigned(ushort fid, int minsize, int maxsize)
		{
			return ReadFileSigned(fid, minsize, maxsize, false);
		}

        
		/// <summary>
		/// Returns the number of data bytes read, or -1 if the file can't be selected; throws
		/// ApplicationException on minsize above maxsize, on a hash, read or signature failure, or
		/// on an over-long file without AllowTruncate.
		/// </summary>
		public int ReadFileSigned(ushort fid, int minsize, int maxsize, bool skipsign)
		{
			if (maxsize > MAXFIDSIZE) maxsize = MAXFIDSIZE;

			if (minsize > maxsize)
			{
				string msg = string.Format("SCardFileRead Parameter Error min FID size{0} > max FID size {1}", minsize, maxsize);
				log.Error(msg);
				throw new ApplicationException(msg);
			}

			if (!SelectFID(fid)) return -1;

			if (!skipsign)
			{
				log.Debug("performing hash");
				// MFSecHash
				if (!swok(server.Cmd(apdu, new byte[] {0x80, 0x2A, 0x90, 0x00})))
				{
					string msg = "SCardFileRead perform security hash error";
					log.Error(msg);
					throw new ApplicationException(msg);
				}
			}
      
			log.Debug("reading FID: {0,4:X}", fid);

			// Record header: FID high and low byte, status 0 for data, then a two-byte size
			// placeholder patched once the length is known.
			long pos = buffer.Position;
			buffer.WriteByte((byte)(fid >> 8));   // FID
			buffer.WriteByte((byte)(fid & 0xFF)); // FID
			buffer.WriteByte(0); // Status
			long posSize = buffer.Position;
			buffer.WriteByte(0); // size
			buffer.WriteByte(0); // size

			int size = 0;
			try
			{
				size = readEF(minsize, maxsize);
			}
			catch (Exception e)
			{
				// Rewinds to the record start and cuts the stream length back to it.
				buffer.Position = pos;
				buffer.SetLength(pos);
				throw e;
			}

			// Writes the real size big-endian over the placeholder and moves back to the end so
			// later writes append; 300 bytes gives 01 2C.
			long posEnd = buffer.Position;
			buffer.Position = posSize;
			buffer.WriteByte((byte)(size >> 8)); // size
			buffer.WriteByte((byte)(size & 0xFF)); // size
			buffer.Position = posEnd;

			if (!skipsign)
			{
				log.Debug("computing signature");
				// MFSecSignExt
				ScCmdRet ret = server.Cmd(apdu, new byte[] {0x00, 0x2A, 0x9E, 0x9A, 0x80});
				if (!swok(ret))
				{
					string msg = string.Format("SCardFileRead get Signature error SW1:{0} SW2:{1}", ret.Data[0].ToString("X"), ret.Data[1].ToString("X"));
					log.Error(msg);
					// Cuts off this file's data record before throwing, so the buffer ends where
					// this read began.
					buffer.SetLength(pos);
					throw new ApplicationException(msg);
				}

				// The signature record uses status 1 and fixed size 128 (00 80); the 128 bytes
				// follow the two status bytes of the response.
				buffer.WriteByte((byte)(fid >> 8));   // FID
				buffer.WriteByte((byte)(fid & 0xFF)); // FID
				buffer.WriteByte(1); // Status
				buffer.WriteByte(0); // size
				buffer.WriteByte(128); // size
				buffer.Write(ret.Data, 2, 128);
			}
			
			return size;
		}


		/// <summary>
		/// Works in phases: 255-byte blocks below minsize, 255-byte blocks up to maxsize, then
		/// sizes 128 down to 1 for the remainder. Example with minsize 0 and a 300-byte file: one
		/// 255 block succeeds, the next fails, then 32, 8, 4 and 1 succeed, giving 300.
		/// </summary>
		int readEF(int minsize, int maxsize)
		{
			ushort pos = 0;
			// first read big blocks
			byte size = 0xFF;
			// This phase uses ReadEFblock, so a card error below minsize throws; with minsize 300,
			// one 255 block is read here and the other 45 bytes in the next step.
			while (pos + size <= minsize) // first READ, record must be < minsize!!!
			{
				ScCmdRet ret = ReadEFblock(pos, size);
				if (!swok(ret)) break; // normal ending
				buffer.Write(ret.Data, 2, size);
				pos += size;
			}
      
			// now read the remaining required block
			if (pos < minsize)
			{
				// What is left below minsize is less than 255 here, so the byte cast keeps the
				// value.
				size = (byte)(minsize - pos);
				ScCmdRet ret = ReadEFblock(pos, size);
				if (swok(ret))
				{
					buffer.Write(ret.Data, 2, size);
					pos += size;
				}
			}

			// now read the possible rest until maximum
			size = 0xFF;
			ScCmdRet r;
			// Past minsize a failed block just ends the phase, since the file may be shorter than
			// maxsize.
			while (pos + size <= maxsize)
			{
				if (!swok(r=UnthrowReadEFblock(pos, size))) break; // normal ending
				buffer.Write(r.Data, 2, size);
				pos += size;
			}
      
			// now try with smaller size
			for (size = 0x80; size > 0; size >>=1)
			{
				if (pos + size <= maxsize)
				{
					r = UnthrowReadEFblock(pos, size);
					if (swok(r))
					{
						buffer.Write(r.Data, 2, size);
						pos += size;
					}
				}
			}

			// After the loops, a successful one-byte read at pos means the file extends past
			// maxsize.
			log.Debug(" read {0} bytes from file", pos);

			// check for end != maxsize, i.e., too big
			if (swok(UnthrowReadEFblock(pos, 1))) // try reading 1 byte
			{
				// error:
				// not all read!!
				if (AllowTruncate)
				{
					log.Warning("truncated read at max size {0}", pos);
				}
				else
				{
					string msg = string.Format("aborted read at max size {0}", pos);
					log.Error(msg);
					throw new ApplicationException(msg);
				}
			}
			
			return pos;
		}


		/// <summary>
		/// Throwing variant, used where the bytes are required.
		/// </summary>
		ScCmdRet ReadEFblock(ushort pos, byte size)
		{
			ScCmdRet ret = UnthrowReadEFblock(pos, size);
			if (!swok(ret))
			{
				string msg = string.Format("SCardFileRead Error SW1:{0} SW2:{1}", ret.Data[0].ToString("X"), ret.Data[1].ToString("X"));
				log.Error(msg);
				throw new ApplicationException(msg);
			}
			return ret;
		}
		
		/// <summary>
		/// READ BINARY: INS B0, offset big-endian in P1/P2, Le = size.
		/// </summary>
		ScCmdRet UnthrowReadEFblock(ushort pos, byte size)
		{
			byte[] apdu = new byte[5];
			apdu[0] = 0x00;
			apdu[1] = 0xB0;
			apdu[2] = (byte)(pos >> 8);
			apdu[3] = (byte)(pos & 0xFF);
			apdu[4] = size;
			return server.Cmd(this.apdu, apdu);
		}

		#endregion

		#region file writes

		/// <summary>
		/// Returns false when selection fails or a block write reports a bad status word; the
		/// select is outside the try, so an exception from the server during it propagates.
		/// </summary>
		public bool WriteFile(ushort fid, byte[] data)
		{
			if (!SelectFID(fid))
			{
				string msg = string.Format("SCardFileWrite Error, FID ({0}) does not exist", fid);
				log.Error(msg);
				return false;
			}

			try
			{
				WriteEF(data);
			}
			catch (ApplicationException)
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Same split as reading: full 255-byte blocks, then one remainder; 600 bytes go as 255,
		/// 255, 90, and empty data sends nothing.
		/// </summary>
		void WriteEF(byte[] data)
		{
			ushort pos = 0;
			// first write big blocks
			byte size = 0xFF;
			while (pos + size <= data.Length)
			{
				WriteEFblock(pos, size, pos, data);
				pos += size;
			} 
			// now write the remaining block
			if (pos < data.Length)
			{
				size = (byte)(data.Length - pos);
				WriteEFblock(pos, size, pos, data);
				pos += size;
			}

			log.Debug2(" written {0} bytes to FID", pos);
		}


		void WriteEFblock(ushort pos, byte size, ushort datapos, byte[] data)
		{
			ScCmdRet ret = UnthrowWriteEFblock(pos, size, datapos, data);
			if (!swok(ret))
			{
				string msg = string.Format("SCardFileWrite Error SW1:{0} SW2:{1}", ret.Data[0].ToString("X"), ret.Data[1].ToString("X"));
				log.Error(msg);
				throw new ApplicationException(msg);
			}
		}
		

		/// <summary>
		/// UPDATE BINARY: INS D6, file offset in P1/P2, Lc = size, followed by size bytes of data
		/// starting at datapos.
		/// </summary>
		ScCmdRet UnthrowWriteEFblock(ushort pos, byte size, ushort datapos, byte[] data)
		{
			byte[] apdu = new byte[5+size];
			apdu[0] = 0x00;
			apdu[1] = 0xD6;
			apdu[2] = (byte)(pos >> 8);
			apdu[3] = (byte)(pos & 0xFF);
			apdu[4] = size;
			Array.Copy(data, datapos, apdu, 5, size);
			return server.Cmd(this.apdu, apdu);
		}
		
		#endregion

		#region helpers

		/// <summary>
		/// True only for a response of at least two bytes that starts with 90 00.
		/// </summary>
		bool swok(ScCmdRet ret)
		{
			return (ret.Data.Length >= 2 && ret.Data[0] == 0x90 && ret.Data[1] == 0x00);
		}

		#endregion
	}
}
