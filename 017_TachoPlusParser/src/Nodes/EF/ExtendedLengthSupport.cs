namespace TachoPlus.Parser.Nodes.EF
{
    /// <summary>
    /// Matches a two-bit mask: both protocols is 1 or 2, which gives 3.
    /// </summary>
    public enum ExtendedLengthSupport
    {
        NoSupport = 0,
        SupportT1Protocol = 1,
        SupportT0Protocol = 2,
        /// <summary>
        /// Card that is both Driver and Workshop.
        /// </summary>
        SupportT0AndT1Protocol = 3, //This one can happen if the card is Driver&Workshop.
    }
}
