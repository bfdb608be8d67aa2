/*
 * Reads a byte written as hexadecimal text in JSON and formats bytes as hex text; writing through
 * the converter throws NotSupportedException.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Telematics.TachoShare
{
    public class ByteHexConverter : JsonConverter<byte>
    {
        public override void WriteJson(JsonWriter writer, byte value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override byte ReadJson(JsonReader reader, Type objectType, byte existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			return Read((String)reader.Value);
		}

		/// <summary>
		/// Parses base-16 text, so "0B" and "0x0B" both give 11; text that cannot be parsed gives 0
		/// instead of throwing.
		/// </summary>
		public static byte Read(string input)
		{
			try
			{
				return Convert.ToByte(input, 16);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Two upper-case digits after "0x", so 11 gives "0x0B".
		/// </summary>
		public static string Write(byte input)
		{
			return String.Format("0x{0:X2}", input);
		}
	}
}
