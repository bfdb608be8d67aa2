using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Collections;

namespace TachoPlus.Fleet {
	/// <summary>
	/// EntityFilter,<br/>
	/// Eine einfache Klasse für die Umsetzung von einem Key zu einem String
	/// </summary>
	public class EntityFilter {
		/// <summary>
		/// Pairs a numeric key with a display label and an optional group string.
		/// </summary>
		private long _pk;
		private string _label;

		/// <summary>
		/// Chains to the two-argument constructor first, then sets the group.
		/// </summary>
		public EntityFilter(long pk, string label, string grp):this(pk, label) {
			_grp = grp;
		}

		/// <summary>
		/// Stays empty, not null, when the two-argument constructor is used.
		/// </summary>
		private string _grp = string.Empty;
		public EntityFilter(long pk, string label) {
			_pk = pk;
			_label = label;
		}
		/// <summary>
		/// Der Wert, welcher anzuzeigen ist
		/// </summary>
		public string Value {
			get {
				return _label;
			}
		}
		/// <summary>
		/// Zusätzlcihe Zeichenfolge
		/// </summary>
		public string Group {
			get {
				return _grp;
			}
		}
		/// <summary>
		/// Der Wert, welche den Event definiert
		/// </summary>
		public long Key {
			get {
				return _pk;
			}
		}
	}
}
