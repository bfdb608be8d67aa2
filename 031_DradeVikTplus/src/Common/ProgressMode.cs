namespace DradeVik.Tplus.Common
{
    /// <summary>
    /// What a ProgressInfo report means: Clear resets, Marquee shows activity without a total,
    /// Rate and DetailProgressByMax give Current of Total (with a remaining Duration), Done ends.
    /// </summary>
    public enum ProgressMode
    {
        Clear,
        Marquee,
        Rate,
        DetailProgressByMax,
        Done,
    }
}
