/*
 * Plays a Windows system sound by handing a BeepType value to User32's MessageBeep.
 */
using System.Runtime.InteropServices;

enum BeepType : uint
{
    Simple = 0xFFFFFFFF,    // Just the simple beep
    Ok = 0x00000000,  // MB_OK
    Information = 0x00000040,  // MB_ICONINFORMATION
    Error = 0x00000010,  // MB_ICONERROR
    Warning = 0x00000030,  // MB_ICONWARNING
    Confirm = 0x00000020 // MB_ICONQUESTION
};

class ApiWin32
{
    [DllImport("User32.dll")]
    private static extern int MessageBeep(uint uType);

    public static bool Message_Beep(BeepType beepType)
    {
        // The native call reports success as any nonzero result, so zero maps to false.
        return MessageBeep((uint)beepType) != 0;
    }
}
