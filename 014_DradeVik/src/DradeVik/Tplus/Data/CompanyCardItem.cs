/*
 * Wraps one DataRow as a typed company card whose setters write straight into the row, and saves
 * through CompanyCardSet.
 */
using System.Data;
namespace DradeVik.Tplus.Data
{
	public class CompanyCardItem {
		DataRow _row;
		
		public CompanyCardItem(DataRow row) {
			_row = row;
		}
		
		public string IxIdentification { 
			get {
				// A DBNull cell makes this cast, like the other getters, throw
				// InvalidCastException.
				return (string)_row["ix_identification"];
			}
		}
		public long Groupid {
			get {
				return (long)_row["groupid"];
			}
			set {
				_row["groupid"] = value;
			}
		}
		public string LongName {
			// Reads the same label column as Label, so setting Label changes this too.
			get {
				return (string)_row["label"];
			}
		}
		public string Label {
			get {
				return (string)_row["label"];
			}
			set {
				_row["label"] = value;
			}
		}
		public string Name {
			get {
				return (string)_row["name"];
			}
		}
		public string Number {
			get {
				return (string)_row["number"];
			}
		}
		public bool IsActive {
			get {
				return (bool)_row["is_activ"];
			}
			set {
				_row["is_activ"] = value;
			}
		}

		public bool IsReadOnly {
			get {
				return false;
			}
		}
		public bool Save() {
			// Returns the result of CompanyCardSet.SaveCompanyCard for this card.
			return CompanyCardSet.SaveCompanyCard(this);
		}
	}
}
