using System;
using System.Collections.Generic;
using System.Linq;

namespace GaltaFen.DataContract.TachographBaseTypes
{
    /// <summary>
    /// A code paired with a display name.
    /// </summary>
    public class SealManufacturerCode
    {
		#region Life Cycle

		/// <summary>
		/// Initialises a new instance of the <see cref="SealManufacturerCode"/> class. 
		/// </summary>
		/// <param name="code">The code.</param>
		/// <param name="name">The name.</param>
		public SealManufacturerCode(string code, string name)
		{
			// Neither argument is checked, and a null code would make GetManufacturerName throw.
			this.Code = code;
			this.Name = name;
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the code.
		/// </summary>
		/// <value>The code.</value>
		public string Code { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		#endregion

    }

    /// <summary>
    /// The lookup list is built once, in the static constructor.
    /// </summary>
    public static class SealManufacturerCodeList
    {
        static SealManufacturerCodeList()
        {
			// The list has a public setter, so replacing it changes every later lookup.
			List = new List<SealManufacturerCode> {
				new SealManufacturerCode("RP", "Royal Pack"),
				new SealManufacturerCode("PR", "Precintia Seguridad"),
				new SealManufacturerCode("UN", "Unisto AG"),
				new SealManufacturerCode("BP", "Bednorz GmbH"),
                new SealManufacturerCode("KE", "KISSLING ELEKTROTECHNIK GMBH"),
                new SealManufacturerCode("DL", "Dilogics Europa S.L."),
                new SealManufacturerCode("AS", "Acme Seals Ltd"),
                new SealManufacturerCode("MF", "Mega Fortris Group")
			};
        }

		/// <summary>
		/// Lists this instance.
		/// </summary>
		/// <returns></returns>
		public static List<SealManufacturerCode> List { get; set; }

        /// <summary>
        /// Gets the name of the manufacturer.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public static string GetManufacturerName(string code)
        {
            // Matches ignoring case, so "rp" finds "RP", and the first match wins if codes repeat.
            var model = List.Where(x => x.Code.Equals(code, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            if (model != null)
            {
                return model.Name;
            }
            else
            {
                // Unknown codes return "UNK" instead of null, so callers get no null.
                return "UNK";
            }
        }
    }
}
