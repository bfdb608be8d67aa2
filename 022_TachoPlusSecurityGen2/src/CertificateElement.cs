/*
 * Base classes of the parts of a Gen2 certificate (Annex 1C appendix 11). Every part has a name
 * and a tag. A simple part is one application-tagged byte string (profile identifier, references,
 * authorisation, dates, public point, signature); a compound part is an application-tagged
 * construction of other parts (certificate, body, public key). GetContents(o, tag, name) takes the
 * content bytes out of a parsed application-tagged element and rejects any other tag.
 */
using Org.BouncyCastle.Asn1;

using DradeVik.Tplus.Utils;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TachoPlus.Security.Gen2
{
    public abstract class CertificateElement
    {
        protected CertificateElement(string name, int tag)
        {
            ElementName = name;
            ElementTag = tag;
        }

        public string ElementName
        {
            get;
        }

        public int ElementTag
        {
            get;
        }

        /// <summary>
        /// The contents of the application-tagged element o, which must carry tag; an element of
        /// another tag (or no application-tagged element at all) throws
        /// TachographCertificateException naming the part.
        /// </summary>
        public static byte[] GetContents(Asn1Encodable o, int tag, string name)
        {
            DerApplicationSpecific element = o as DerApplicationSpecific ?? (o?.ToAsn1Object() as DerApplicationSpecific);

            if (element == null || element.ApplicationTag != tag)
            {
                throw new TachographCertificateException("Invalid tag for certificate " + name);
            }

            return element.GetContents();
        }

        public abstract Asn1Object ToAsn1Object();

        public virtual string ToString(string prefix)
        {
            return prefix + ElementName;
        }
    }

    public abstract class SimpleCertificateElement : CertificateElement
    {
        protected SimpleCertificateElement(string name, int tag) : base(name, tag)
        {
        }

        public abstract byte[] GetContents();

        /// <summary>
        /// The part as a primitive application-tagged element holding GetContents().
        /// </summary>
        public override Asn1Object ToAsn1Object()
        {
            return new DerApplicationSpecific(ElementTag, GetContents());
        }

        public override string ToString()
        {
            byte[] contents = GetContents();
            return contents.BytesToShortHexString(0, contents.Length);
        }

        public override string ToString(string prefix)
        {
            return prefix + ElementName + " " + ToString();
        }
    }

    public abstract class CompoundCertificateElement : CertificateElement
    {
        protected CompoundCertificateElement(string name, int tag) : base(name, tag)
        {
        }

        /// <summary>
        /// The parts in their order of encoding.
        /// </summary>
        protected abstract IEnumerable<CertificateElement> GetElements();

        /// <summary>
        /// The part as a constructed application-tagged element holding its parts in order.
        /// </summary>
        public override Asn1Object ToAsn1Object()
        {
            return new DerApplicationSpecific(ElementTag, new Asn1EncodableVector(GetElements().Select(e => (Asn1Encodable)e.ToAsn1Object()).ToArray()));
        }

        /// <summary>
        /// The name, then each part on a line of its own, indented under it.
        /// </summary>
        public override string ToString(string prefix)
        {
            StringBuilder text = new StringBuilder(prefix + ElementName);
            foreach (CertificateElement element in GetElements())
            {
                text.AppendLine();
                text.Append(element.ToString(prefix + "  "));
            }
            return text.ToString();
        }

        public override string ToString()
        {
            return ToString("");
        }
    }
}
