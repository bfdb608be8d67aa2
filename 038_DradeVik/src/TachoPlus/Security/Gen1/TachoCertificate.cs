/*
 * Checks Gen1 certificates whose signature, opened with a CA public key, recovers their content,
 * and later checks signed data with the recovered key. CertificateGen1 holds the raw 128-byte
 * signature, the 58-byte key remainder and the CA reference. TachoCertificateGen1 looks up the CA
 * key in the shared PublicKeyContainer, opens the signature with BigModPow, rebuilds the 164-byte
 * content, compares its SHA-1 hash and parses it into CertificateContent. A certificate whose CA
 * key is not yet known waits in a static list and is retried when a later certificate adds that
 * key. TachoCryptoProvider wraps the recovered key in an RSACryptoServiceProvider for VerifyData.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using DradeVik.Tplus.Logger;
using java.math;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using ValidationStates = GaltaFen.DataContract.ValidationStates;

namespace TachoPlus.Security.Gen1
{
	public struct CertificateGen1
	{
		readonly OCTET_STRING signature;
		readonly OCTET_STRING pkremainder;
		readonly KID car;

		public OCTET_STRING  Signature 
		{
			get { return signature; }
		}

		public OCTET_STRING PKremainder
		{
			get { return pkremainder; }
		}

		public KID CertificationAuthorityReference
		{
			get { return car; }
		}

		/// <summary>
		/// Reads in fixed order: 128 signature bytes, 58 remainder bytes, then the CA reference, so
		/// the buffer must be positioned at the certificate start.
		/// </summary>
		public CertificateGen1(IBsBuffer b) 
		{
			signature = new OCTET_STRING(b, 128);
			pkremainder = new OCTET_STRING(b, 58);
			car = new KID(b);
		}

		public override string ToString()
		{
			return car.ToString();
		}
	}

	public class CertificateContent
	{
		readonly INTEGER_U8 certificateProfileIdentifier;
		readonly KID car;
		readonly CertificateHolderAuthorisation cha;
		readonly DateTime certificateEndOfValidity;
		readonly KID chr;
		readonly PublicKey publicKey;
		readonly PublicKey resolvedByKey;

		public INTEGER_U8 CertificateProfileIdentifier
		{
			get { return certificateProfileIdentifier; }
		}

		public CertificateHolderAuthorisation CertificateHolderAuthorisationVal
		{
			get { return cha; }
		}

		public DateTime CertificateEndOfValidity
		{
			get { return certificateEndOfValidity; }
		}

		public KID CertificateHolderReference
		{
			get { return chr; }
		}

		public PublicKey PublicKeyVal
		{
			get { return publicKey; }
		}

		public PublicKey ResolvedByKey
		{
			get { return resolvedByKey; }
		}

		/// <summary>
		/// Parses the recovered content in field order; the new key takes its root source from the
		/// key that verified it, so resolvedByKey must be non-null.
		/// </summary>
		public CertificateContent(IBsBuffer b, PublicKey resolvedByKey)
		{
			certificateProfileIdentifier = new INTEGER_U8(b);
			car = new KID(b);
			cha = new CertificateHolderAuthorisation(b);
			certificateEndOfValidity = (DateTime)new TimeReal(b);
			chr = new KID(b);
			publicKey = new PublicKey(b, resolvedByKey.RootKeySource);
			this.resolvedByKey = resolvedByKey;
		}

		public override string ToString()
		{
			return chr.ToString() + " " + certificateProfileIdentifier + " " + certificateEndOfValidity;
		}
	}

	public class TachoCertificateGen1 : IComparable
	{
		Log log;
		readonly CertificateGen1 cert;
		CertificateContent certContent;
		ValidationStates status;
		/// <summary>
		/// Shared by all instances: keys are waiting certificates ordered by CompareTo, values the
		/// CA reference each one needs, searched with IndexOfValue when a new key arrives.
		/// </summary>
		static SortedList unresolvedCAs = new SortedList();

		/// <summary>
		/// Singleton shared with every certificate; Verify reads CA keys from it and adds each
		/// newly verified key.
		/// </summary>
		PublicKeyContainer	pkc;
		PublicKey pk;
		TachoCryptoProvider trsa;

		public CertificateGen1 Cert
		{
			get { return cert; }
		}

		public CertificateContent CertContent
		{
			get { return certContent; }
		}

		public ValidationStates Status
		{
			get { return status; }
		}

		public TachoCertificateGen1(CertificateGen1 cert)
		{
			log = new Log(this);
			this.cert = cert;
			certContent = null;

			pkc = PublicKeyContainer.GetInstance();
			ResolveCA();
			// Only a missing CA key queues the certificate; any other result is left as it is.
			if (status == ValidationStates.NoPublicKey)
				unresolvedCAs.Add(this, cert.CertificationAuthorityReference.KIDVal);
		}

		static long created;
		/// <summary>
		/// Interlocked keeps numbers distinct even when certificates are built on several threads.
		/// </summary>
		readonly long number = System.Threading.Interlocked.Increment(ref created);

		/// <summary>
		/// Orders by creation, the order the static SortedList uses for its keys. (Hash codes are not
		/// unique: two certificates with the same one made Add throw and the parse of the card fail.)
		/// </summary>
		public int CompareTo(Object obj)
		{
			return number.CompareTo(((TachoCertificateGen1)obj).number);
		}

		/// <summary>
		/// Reruns the whole check and stores its result; the retry pass calls it again once a CA
		/// key becomes known.
		/// </summary>
		public ValidationStates ResolveCA()
		{
			status = Verify();
			return status;
		}

		ValidationStates Verify()
		{
			log.Debug("sign:" + BitConverter.ToString(cert.Signature.Native));
			log.Debug("KID: " + cert.CertificationAuthorityReference.KIDVal);

			try
			{
				pk = pkc.FindKey(cert.CertificationAuthorityReference.KIDVal);
			}
			catch (ApplicationException)
			{
				return ValidationStates.NoPublicKey;
			}

			byte[] exponent = (byte[])pk.RSAKeyPublicExponent;
			byte[] modulus  = (byte[])pk.RSAKeyModulus;
			byte[] data = cert.Signature.Native;

			// Tests the low bit of the last, least significant byte, so an even exponent is
			// rejected before any arithmetic.
			if ((exponent[exponent.Length-1]&0x01) == 0) 
				return ValidationStates.ExponentNotOdd;
			byte[] msg = TachoCryptoProvider.BigModPow(data, exponent, modulus);

			// The recovered block must be exactly 128 bytes framed by 0x6A and 0xBC; a shorter
			// result from BigModPow fails here as well.
			if (msg.Length != 128 || msg[0] != 0x6A || msg[127] != 0xBC) 
				return ValidationStates.DataVerifyFailed;

			// Split of the 128 bytes: msg[1..106] (106 bytes) plus the 58-byte remainder give 164
			// content bytes, and msg[107..126] is the 20-byte hash, leaving msg[127] as the 0xBC
			// trailer.
			byte[] tmp = new byte[164];
			Array.Copy(msg, 1, tmp, 0, 106);
			Array.Copy(cert.PKremainder.Native, 0, tmp, 106, 58);
			byte[] hash = new byte[20];
			Array.Copy(msg, 107, hash, 0, 20);

			certContent = new CertificateContent(new BsBufferItem(tmp), pk);
			byte[] computedHash = TachoCryptoProvider.ComputeHash(tmp);
			for(int i=0;i<computedHash.Length;i++)
				if (computedHash[i] != hash[i])
					return ValidationStates.DataVerifyFailed;

			// A false result from AddKey ends here with Valid; only a true result continues to the
			// retry pass and OkKeyAdded.
			if (!pkc.AddKey(certContent))
				return ValidationStates.Valid;

			//now validate whatever we can
			unresolvedCAs.Remove(this);
			// j is looked up again on every pass because nested ResolveCA calls add keys and
			// remove entries from the shared list; the passes are counted against the entries
			// queued at the start, as the list shrinks with each one resolved.
			for (int i=0, queued=unresolvedCAs.Count;i<queued;i++)
			{
				// Finds a waiting certificate whose CA reference equals this certificate's holder
				// reference; an entry that resolves to Valid without adding a key stays listed, so
				// the queued bound also stops repeated retries of it.
				int j = unresolvedCAs.IndexOfValue(certContent.CertificateHolderReference.KIDVal);
				if (j < 0) break;
				((TachoCertificateGen1)unresolvedCAs.GetKey(j)).ResolveCA(); 
			}
			return ValidationStates.OkKeyAdded;
		}

		public ValidationStates VerifyData(byte[] sign, byte[] data, int offset, int count)
		{
			if (!InitRSA()) return ValidationStates.NoPublicKey;
			if (trsa.VerifyData(sign, data, offset, count))
			{
				log.Info2("Succesfully verified Data ({0} - {1}) using public Key ID:{2}", offset.ToString("X"), count.ToString("X"), certContent.CertificateHolderReference.KIDVal );
				return ValidationStates.Valid;
			}
			else 
			{
				log.Warning("Failed Data ({0} - {1}) verification using public Key ID:{2}", offset.ToString("X"), count.ToString("X"), certContent.CertificateHolderReference.KIDVal);
				return ValidationStates.DataVerifyFailed;
			}
		}

		bool InitRSA()
		{
			// Any status comparing below Valid blocks verification; once built, the provider is
			// reused for later calls.
			if (status < ValidationStates.Valid)
			{
				log.Warning("can not initialize RSACryptoServiceProvider, Certificate is not Valid");
				return false;
			}
			if (trsa != null) return true;
			try
			{
				trsa = new TachoCryptoProvider(certContent.PublicKeyVal);
				return true;
			}
			catch(Exception exc)
			{
				log.Warning("TachoCryptoProvider init failed: " + exc.ToString());
				return false;
			}
		}

	}

	public class TachoCryptoProvider
	{
		Log log;
		RSACryptoServiceProvider rsa;
		
		public TachoCryptoProvider(PublicKey pk)
		{
			log = new Log(this);
			try
			{
				// trim leading zero in exponent, because .NET complains
				int j=0;
				// Example: an exponent stored as 00 00 01 00 01 stops with j = 2 and gives expNew
				// = 01 00 01.
				for (; j<pk.RSAKeyPublicExponent.Native.Length;j++)
				{
					if (pk.RSAKeyPublicExponent.Native[j] > 0)
						break;
				}
				byte[] expNew = new byte[pk.RSAKeyPublicExponent.Native.Length - j];
				Array.Copy(pk.RSAKeyPublicExponent.Native, j, expNew, 0, expNew.Length);

				RSAParameters rsaParam = new RSAParameters();
				rsaParam.Modulus  = (byte[])pk.RSAKeyModulus;
				rsaParam.Exponent = expNew;
				rsa  = new RSACryptoServiceProvider();
				rsa.ImportParameters(rsaParam);
			}
			catch(Exception exc)
			{
				log.Warning("RSACryptoServiceProvider init failed: " + exc.ToString());
				throw exc;
			}
		}

		public bool VerifyData(byte[] sign, byte[] data, int offset, int count)
		{
			try
			{
				SHA1 sha1 = new SHA1CryptoServiceProvider();
				byte[] hash = sha1.ComputeHash(data, offset, count);
				// Hashes only data[offset .. offset+count-1]; any exception, such as a bad range,
				// is logged and reported as a failed check.
				return rsa.VerifyHash(hash, null, sign);
			}
			catch(Exception exc)
			{
				log.Warning("RSA Verify data Exception: " + exc.ToString());
				return false;
			}
		}

		public static byte[] ComputeHash(byte[] data)
		{
			SHA1 sha1 = new SHA1CryptoServiceProvider();
			return sha1.ComputeHash(data);
		}

		// RSA Primitive Algorithm
		public static byte[] BigModPow(byte[] val, byte[] exp, byte[] mod)
		{
			// Sign 1 makes java.math read each array as an unsigned big-endian magnitude, so a
			// leading byte of 0x80 or more is not taken as negative.
			BigInteger bi_val = new BigInteger(1,ToSByteAry(val));
			BigInteger bi_exp = new BigInteger(1,ToSByteAry(exp));
			BigInteger bi_mod = new BigInteger(1,ToSByteAry(mod));
			BigInteger bi_res = bi_val.modPow(bi_exp, bi_mod);
			// toByteArray gives two's-complement bytes, adding a leading 0x00 when the top bit is
			// set and dropping leading zero bytes, so the length can differ from the modulus
			// length.
			return ToByteAry(bi_res.toByteArray());
		}

		private static byte[] ToByteAry(sbyte[] val)
		{
			byte[] ary = new byte[val.Length];
			for(int i=0;i<val.Length;i++)
				ary[i] = (byte)val[i];
			return ary;
		}

		private static sbyte[] ToSByteAry(byte[] val)
		{
			sbyte[] ary = new sbyte[val.Length];
			for(int i=0;i<val.Length;i++)
				ary[i] = (sbyte)val[i];
			return ary;
		}

	}
}
