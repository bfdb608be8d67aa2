/*
 * Carries a progress percentage, 1 at start and 100 at end.
 */
using System;

namespace DradeVik.Tplus
{
    public class ProgressEventArgs : EventArgs
	{
		private readonly int current;
		
		
		public ProgressEventArgs(int current) 
		{
			this.current = current;
		}
		
		public int Current
		{
			get { return current; }
		}
	}
}
