namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Where InputControl puts its title relative to its field.
    /// </summary>
    public enum LabelPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
