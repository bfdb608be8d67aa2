/*
 * Parses one certificate and keeps it in first- or second-generation form. The form is chosen from
 * the array size given at construction.
 */
using TachoPlus.Security;
using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes;

public class CertificateNode : BsNode
{
    private CertificateGen1 _certificateGen1;

    public string Name { get; }
    public TachoCertificateGen1 CertificateGen1Content { get; private set; }
    public TachographCertificate CertificateContentGen2 { get; private set; }

    /// <summary>
    /// -1 by default, which keeps Gen1 parsing unless Gen is set elsewhere.
    /// </summary>
    private readonly int _certificateArraySize;

    public CertificateNode(string name, int certificateArraySize = -1, bool ignoreParseError = false)
    {
        Name = name;
        IgnoreParseError = ignoreParseError;
        _certificateArraySize = certificateArraySize;
        // Only sizes above 194 switch the node to Gen2; any smaller or default size leaves the
        // parse on the Gen1 path.
        if (certificateArraySize > 194)
        {
            Gen = DataStructureVersion.V2_0;
        }
    }

    /// <summary>
    /// Prefers the Gen1 certificate's status, then Gen2's, and reports NotVerified when neither was
    /// parsed.
    /// </summary>
    public ValidationStates GetCertificateValidationState
    {
        get
        {
            if (CertificateGen1Content != null)
            {
                return CertificateGen1Content.Status;
            }

            if (CertificateContentGen2 != null)
            {
                return CertificateContentGen2.Status;
            }

            return ValidationStates.NotVerified;
        }
    }

    protected override bool ValidateDetails()
    {
        Text = Name + " Certificate";

        if (Gen >= DataStructureVersion.V2_0)
        {
            // The Gen2 certificate is built from the buffer at the current offset, so Pos is
            // advanced by hand by exactly the given size.
            CertificateContentGen2 = TachographCertificate.GetInstance(this, Pos,_certificateArraySize);
            Pos += _certificateArraySize;
        }
        else
        { 
            // The Gen1 reader consumes its own bytes; its result is wrapped for the public
            // property.
            _certificateGen1 = new CertificateGen1(this);
            CertificateGen1Content = new TachoCertificateGen1(_certificateGen1);
        }

        return true;
    }
}
