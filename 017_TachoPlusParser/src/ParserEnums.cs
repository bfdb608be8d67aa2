/*
 * Byte codes for high-resolution trigger kinds and for the states of two input pins.
 */
namespace TachoPlus.Parser
{
    public enum HighResTriggerTypes : byte
    {
        AccGt3mps2 = 0x01,
        Speed0 = 0x02
    }

    public enum InputStates : byte
    {
        Pin1Low = 0x00,
        Pin1High = 0x01,
        Pin2Low = 0x10,
        Pin2High = 0x11,
    }
}
