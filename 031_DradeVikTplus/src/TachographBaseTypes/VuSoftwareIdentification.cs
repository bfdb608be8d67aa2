/*
 * Reads the software part of a VU identification: a 4-character version string followed by an
 * installation time. ToString prints the version, a space, and then the installation date and
 * time.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// VuSoftwareIdentification as a type in VuIdentification
    /// </summary>
    public class VuSoftwareIdentification
    {
        public IA5_STRING VuSoftwareVersion { get; }

        public TimeReal VuSoftInstallationDate { get; }
        public VuSoftwareIdentification(IBsBuffer b)
        {
            this.VuSoftwareVersion = new IA5_STRING(b, 4);
            this.VuSoftInstallationDate = new TimeReal(b);
        }
        public override string ToString()
        {
            return (string)VuSoftwareVersion + " " + this.VuSoftInstallationDate.ToDateTimeString();
        }
    }
}
