/*
 * Lists each TachographTypes enum member as a name and numeric value pair.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Instrument {
	public class TachographConvertor
	{
		public List<TachographType> GetTachographTypes() {
			List<TachographType> toReturn = new List<TachographType>();
			var values = Enum.GetValues(typeof(TachographTypes));
			foreach(object typeEnum in values) {
				toReturn.Add(new TachographType() {
					Text = Enum.GetName(typeof(TachographTypes), typeEnum),
					Value = (ushort)typeEnum
				});
			}

			return toReturn;
		}
		
	}
}
