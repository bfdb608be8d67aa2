/*
 * Name (Annex 1B/1C): codePage (1 byte, the n of ISO/IEC 8859-n) followed by 35 bytes of text in
 * that code page, 36 bytes in all. HolderName is surname then first names, both Name, 72 bytes.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public class NameCP
    {
        public const int SIZE = 36;

        public byte CodePage { get; }

        public ISO8859_STRING Name { get; }

        public NameCP(IBsBuffer b)
        {
            CodePage = new INTEGER_U8(b);
            Name = new ISO8859_STRING(b, SIZE - 1, CodePage);
        }

        public string ToCSV()
        {
            return Name.ToCSV();
        }

        public override string ToString()
        {
            return Name.ToString();
        }

        public static implicit operator string(NameCP name)
        {
            return name?.ToString();
        }
    }

    public class HolderName
    {
        public NameCP HolderSurname { get; }

        public NameCP HolderFirstNames { get; }

        public HolderName(IBsBuffer b)
        {
            HolderSurname = new NameCP(b);
            HolderFirstNames = new NameCP(b);
        }

        public override string ToString()
        {
            return $"{HolderSurname}, {HolderFirstNames}";
        }
    }
}
