using System;
using System.Windows.Forms;

namespace Galvira.SmartCard
{
    /// <summary>
    /// Polls the reader for the state of a secure PIN entry: 0x40 means no key yet; other values
    /// as PC/SC part 10 GET_KEY_PRESSED.
    /// </summary>
    public delegate byte CardKeyPressedFetcher(object aSender, EventArgs aEventArgs);

    /// <summary>
    /// The dialogs an application supplies for PIN entry on the reader's own keypad.
    /// </summary>
    public interface ICardDialogs
    {
        DialogResult EnterPinSecure(IWin32Window aOwner, CardPinControl aPinControl, CardKeyPressedFetcher aKeyFetcher,
            string sHeading, string sPrompt, string sCardTerminalName, bool fCanCancel);
    }
}
