namespace DradeVik.Windows.Forms.Controls
{
    /// <summary> An entry of a combo box: a key for the code and the text shown.</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(object key, string value)
        {
            Key = key;
            Value = value;
        }

        public object Key { get; }

        public string Value { get; }

        public override string ToString()
        {
            return Value ?? "";
        }
    }
}
