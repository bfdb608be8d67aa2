/*
 * Severity levels, most severe first; LogHandler passes a level when it is at or below ShowLevel.
 */
namespace DradeVik.Tplus.Logger
{
    public enum LevelTypes
	{
		Report,
        Fatal,
        Error,
        Warning,
		Info,
		Info2,
		Debug,
		Debug2,
		Debug3
	}
}
