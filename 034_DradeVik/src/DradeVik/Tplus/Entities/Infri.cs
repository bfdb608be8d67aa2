/*
 * XML-serializable record of the amounts tied to one infringement kind: a lower and upper bound, a
 * base amount, increase values and a TBNumber. Null amounts are written as nil elements because
 * IsNullable is set.
 */
using System.Xml.Serialization;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Entities
{
    [System.Serializable()]
    public class Infri 
    {
        /// <summary>
        /// Stores each argument unchanged; no checks are made on the amounts.
        /// </summary>
        public Infri(
            InfringementKind kind,
            double? infringement_min,
            double? infringement_max,
            double? basis_amount,
            double? increase_amount,
            double? increase,
            string tbNumber)
        {
            this.Kind = kind;
            this.Infringement_min = infringement_min;
            this.Infringement_max = infringement_max;
            this.Basis_amount = basis_amount;
            this.Increase_amount = increase_amount;
            this.Increase = increase;
            this.TBNumber = tbNumber;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances before it sets
        /// the properties.
        /// </summary>
        public Infri() { }

        public override string ToString() => Kind.ToString();

        [XmlElement(ElementName = "Kind")]
        public InfringementKind Kind { get; set; }

        /// <summary>
        /// The element names match the property names, so renaming a property does not change the
        /// XML.
        /// </summary>
        [XmlElement(ElementName = "Infringement_min", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public double? Infringement_min { get; set; }

        [XmlElement(ElementName = "Infringement_max", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public double? Infringement_max { get; set; }

        [XmlElement(ElementName = "Basis_amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public double? Basis_amount { get; set; }

        [XmlElement(ElementName = "Increase_amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public double? Increase_amount { get; set; }

        [XmlElement(ElementName = "Increase", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public double? Increase { get; set; }

        [XmlElement(ElementName = "TBNumber", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string TBNumber { get; set; }
    }
}
