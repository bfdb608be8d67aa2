/// <summary>
/// Values are the MessageBeep codes, so they are passed straight to the native call; changing a
/// number changes which system sound plays.
/// </summary>
public enum BeepType : uint
{
    /// <summary>
    /// A simple Beep. If the sound card is not available, the sound is generated using the speaker. 
    /// </summary>
    Simple = 0xFFFFFFFF,
    /// <summary>
    /// The Windows Critical Stop sound. Produces the sound specified in the SystemHand sound event. 
    /// </summary>
    Error = 16,
    /// <summary>
    /// The Windows Exclamation sound. Produces the sound specified in the SystemExclamation sound event. 
    /// </summary>
    Exclamation = 48,
    /// <summary>
    /// The Windows Question sound. Produces the sound specified in the SystemQuestion sound event.  
    /// </summary>
    Question = 32,
    /// <summary>
    /// The Windows Asterisk sound. Produces the sound specified in the SystemAsterisk sound event.
    /// </summary>
    Information = 64
}
