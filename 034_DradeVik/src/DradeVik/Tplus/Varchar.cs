namespace DradeVik.Tplus
{
	/// <summary>
	/// Beschreibung für tplus.Varchar3.
	/// </summary>
	public class Varchar3
	{
		/// <summary>
		/// These classes carry no data and are used only as column types for the mapped properties.
		/// </summary>
		public Varchar3 () {}
	}

	/// <summary>
	/// Beschreibung für tplus.Varchar20.
	/// </summary>
	public class Varchar20
	{
		public Varchar20 () {}
	}

	/// <summary>
	/// Beschreibung für tplus.Varchar50.
	/// </summary>
	public class Varchar50
	{
		public Varchar50() {}
	}

	public class Varchar80
	{
		public Varchar80 () {}
	}

	public class Varchar100
	{
		public Varchar100()	{}
	}
}
