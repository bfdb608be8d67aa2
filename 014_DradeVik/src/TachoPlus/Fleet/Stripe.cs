namespace DradeVik.Printing
{
	/// <summary>
	/// A band across a printed page (the header or footer of a GraphDocument page): where it starts,
	/// its height and the margin kept to the body. The archive view and the analysis view draw their
	/// header and footer texts into it.
	/// </summary>
	public class Stripe
	{
		public int X;
		public int Y;
		public int Height;
		public int Margin;
	}
}
