/*
 * Parses and assembles a certificate body, which holds seven parts in a fixed order from profile
 * identifier to expiration date. GetInstance wraps the input as an application-specific object
 * with tag 0x4E and descends to the sequence inside its first entry. It then hands each of that
 * sequence's seven entries to the matching element's GetInstance. The copy constructors derive a
 * body that differs only in its authority reference or expiration date. GetElements returns the
 * parts in the same order they are parsed.
 */
using Org.BouncyCastle.Asn1;
using System.Collections.Generic;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateBody : CompoundCertificateElement
    {
        #region Static

        private static readonly string Name = "Body";

        private static readonly int Tag = 0x4E; //78;

        /// <summary>
        /// Entries are read by position, so element[0] must be the profile identifier and
        /// element[6] the expiration date. If the first entry of the outer sequence is not a
        /// DerApplicationSpecific, the as-cast yields null and the GetObject call throws
        /// NullReferenceException. PrimitiveBody keeps the wrapper the parts came from.
        /// </summary>
        public static TachographCertificateBody GetInstance(Asn1Encodable o)
        {
            DerApplicationSpecific crtbod = new DerApplicationSpecific(Tag, o);

            DerApplicationSpecific inner = Asn1Sequence.GetInstance(crtbod.GetObject(Asn1Tags.Sequence))[0] as DerApplicationSpecific;

            if (inner.ApplicationTag != Tag)
            {
                throw new TachographCertificateException("Invalid tag for certificate body");
            }

            Asn1Sequence element = Asn1Sequence.GetInstance(inner.GetObject(Asn1Tags.Sequence));

            return new TachographCertificateBody(TachographCertificateProfileIdentifier.GetInstance(element[0]),
                                                 TachographCertificateAuthorityReference.GetInstance(element[1]),
                                                 TachographCertificateHolderAuthorisation.GetInstance(element[2]),
                                                 TachographCertificatePublicKey.GetInstance(element[3]),
                                                 TachographCertificateHolderReference.GetInstance(element[4]),
                                                 TachographCertificateEffectiveDate.GetInstance(element[5]),
                                                 TachographCertificateExpirationDate.GetInstance(element[6]))
            {
                PrimitiveBody = crtbod
            };
        }
        #endregion

        /// <summary>
        /// Reuses every part of body except the authority reference. The parts are shared objects,
        /// not copies, and PrimitiveBody of the result stays null.
        /// </summary>
        public TachographCertificateBody(TachographCertificateBody body, TachographCertificateAuthorityReference certificateAuthorityReference) :
            this(body.CertificateProfileIdentifier, certificateAuthorityReference, body.CertificateHolderAuthorisation, body.CertificatePublicKey, body.CertificateHolderReference, body.CertificateEffectiveDate, body.CertificateExpirationDate)
        { }

        /// <summary>
        /// Like the previous constructor, but it also swaps in exd. Profile, authorisation, key,
        /// holder reference and effective date are kept from body.
        /// </summary>
        public TachographCertificateBody(TachographCertificateBody body, TachographCertificateAuthorityReference certificateAuthorityReference, TachographCertificateExpirationDate exd) :
            this(body.CertificateProfileIdentifier, certificateAuthorityReference, body.CertificateHolderAuthorisation, body.CertificatePublicKey, body.CertificateHolderReference, body.CertificateEffectiveDate, exd)
        { }

        /// <summary>
        /// Stores the parts as given, with no null or consistency checks.
        /// </summary>
        public TachographCertificateBody(TachographCertificateProfileIdentifier certificateProfileIdentifier,
                                         TachographCertificateAuthorityReference certificateAuthorityReference,
                                         TachographCertificateHolderAuthorisation certificateHolderAuthorisation,
                                         TachographCertificatePublicKey certificatePublicKey,
                                         TachographCertificateHolderReference certificateHolderReference,
                                         TachographCertificateEffectiveDate certificateEffectiveDate,
                                         TachographCertificateExpirationDate certificateExpirationDate) : base(Name, Tag)
        {
            this.CertificateProfileIdentifier = certificateProfileIdentifier;
            this.CertificateAuthorityReference = certificateAuthorityReference;
            this.CertificateHolderAuthorisation = certificateHolderAuthorisation;
            this.CertificatePublicKey = certificatePublicKey;
            this.CertificateHolderReference = certificateHolderReference;
            this.CertificateEffectiveDate = certificateEffectiveDate;
            this.CertificateExpirationDate = certificateExpirationDate;
        }

        public TachographCertificateProfileIdentifier CertificateProfileIdentifier
        {
            get;
        }

        public TachographCertificateAuthorityReference CertificateAuthorityReference
        {
            get;
        }

        public TachographCertificateHolderAuthorisation CertificateHolderAuthorisation
        {
            get;
        }

        public TachographCertificatePublicKey CertificatePublicKey
        {
            get;
        }

        public TachographCertificateHolderReference CertificateHolderReference
        {
            get;
        }

        public TachographCertificateEffectiveDate CertificateEffectiveDate
        {
            get;
        }

        public TachographCertificateExpirationDate CertificateExpirationDate
        {
            get;
        }

        /// <summary>
        /// Set only by GetInstance, so bodies built by any constructor have null here. It holds the
        /// wrapper the parts were parsed from, not a re-encoding of them.
        /// </summary>
        public DerApplicationSpecific PrimitiveBody
        {
            get;
            private set;
        }

        /// <summary>
        /// The order must match the positions GetInstance reads, profile identifier first and
        /// expiration date last, so that a parsed body and a built one list their parts alike.
        /// </summary>
        protected override IEnumerable<CertificateElement> GetElements()
        {
            return new List<CertificateElement>
            {
                CertificateProfileIdentifier, CertificateAuthorityReference, CertificateHolderAuthorisation, CertificatePublicKey, CertificateHolderReference, CertificateEffectiveDate, CertificateExpirationDate
            };
        }

        public override string ToString()
        {
            return "";
        }
    }
}
