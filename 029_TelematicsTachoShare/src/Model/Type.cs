/*
 * Record kind used to name the V1B_C1B format.
 */
namespace Telematics.TachoShare.Model
{
    public enum Type
    {
        VEHICLE, DRIVER
    }
}
