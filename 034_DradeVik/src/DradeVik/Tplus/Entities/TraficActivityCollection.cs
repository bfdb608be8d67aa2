/*
 * Set copies four fields into the existing element instead of replacing it, so existing references
 * to that element see the update.
 */
using System.Collections.Generic;

using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
	public class TraficActivityCollection : List<TraficActivity>
	{
		
		public void Set(int index, TraficActivity tract)
		{
			this[index].Activity = tract.Activity;
			this[index].StartUtc = tract.StartUtc;
			this[index].EndUtc = tract.EndUtc;
			this[index].NextUtc = tract.NextUtc;
		}

	}
}
