/*
 * Text and raw-byte field types that each claim a fixed run of bytes from an IBsBuffer through the
 * BsBufferItem base constructor, which advances the buffer's Pos. ISO8859_STRING decodes its bytes
 * with an ISO-8859 part chosen by number and renders them for display or for CSV. IA5_STRING
 * reuses it with the default encoding and outputs only the bare text.
 */
using System;
using System.Text;

namespace DradeVik.Tplus.TachographBaseTypes
{
  // OCTET STRING is a container for binary data
  public class OCTET_STRING : BsBufferItem {
    public OCTET_STRING(IBsBuffer b, int size) : base(b, size) {}
  }

  // ISO-8859-xx are standard ASCII encodings
  public partial class ISO8859_STRING : BsBufferItem
  {
    private const string defaultcp = "ISO-8859-1";
    readonly int codepage;
    Encoding encoding;
		string msg = "";

    public ISO8859_STRING(IBsBuffer b, int size, int codepage) : base(b, size)
    {
      this.codepage = codepage;
			// If the named encoding cannot be obtained, the default encoding is used instead and
			// msg is set to "?". ToString and ToCSV then report that fallback.
			if (codepage>0)
			try { 
				encoding=System.Text.Encoding.GetEncoding("ISO-8859-" + codepage);
	     } catch (Exception) {
				encoding=System.Text.Encoding.GetEncoding(0);
				msg = "?";
			}
			else
	      encoding=System.Text.Encoding.GetEncoding(0);
    }

    string RemoveNonPrintable(string s)
    {
      s=s.Replace("\u000C", "\\f");
      s=s.Replace("\n", "\\n");
      s=s.Replace("\r", "\\r");
      s=s.Replace("\v", "\\v");
      s=s.Replace("\0", "");
      return s;
    }

    protected string CsvText() {
      string s;
      s = encoding.GetString(Buffer, Start, Length);
      // The text is not quoted, so a ';' inside it becomes ',' to keep it in one CSV field.
      return s.Replace(";", ",");
    }
    /// <summary>
    /// Trim runs before the escaping, and NUL is not whitespace. So AB followed by a space and two
    /// NULs keeps its space and becomes "AB ".
    /// </summary>
    protected string StringText() {
      string s;
      s = encoding.GetString(Buffer, Start, Length).Trim(); 
      return RemoveNonPrintable(s);
    }
    public override string ToCSV()
    {
      return String.Join(";", new string[]{CsvText(), codepage.ToString(), 
          msg == "?" ? "unencoded" : "encoded"});
    }
    public override string ToString()
    {
      return StringText() + (msg == "?" ? " Cp:" + codepage.ToString() + "?" : "");
    }
  }

  // IA5 is another ASCII encoding
  public class IA5_STRING : ISO8859_STRING
  {
    public IA5_STRING(IBsBuffer b, int size) : base(b, size, 0) {}
    public override string ToCSV()  { return CsvText();  }
    public override string ToString()  { return StringText(); }
  }
}
