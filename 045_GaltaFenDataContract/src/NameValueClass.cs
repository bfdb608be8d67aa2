/*
 * Pairs a text name with a long value; with no DataContract attribute, every public property is
 * serialized.
 */
using System.Runtime.Serialization;

namespace GaltaFen.DataContract {
    public class NameValueClass {

        public string Name {
            get;
            set;
        }

        public long Value {
            get;
            set;
        }
    }
}
