/*
 * XML-serializable group that ties an infringement number and TatbestandNr to the list of Infri
 * amount records belonging to it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DradeVik.Tplus.Entities
{
    [System.Serializable()]
    public class Infritype
    {
        public Infritype(int infriNumber, string tatbestandNr,
            List<Infri> infri)
        {
            this.InfriNumber = infriNumber;
            this.TatbestandNr = tatbestandNr;
            this.Infri = infri;
        }

        public Infritype() { }

        public override string ToString() => InfriNumber.ToString();

        [XmlElement(ElementName = "InfriNumber")]
        public int InfriNumber { get; set; }

        [XmlElement(ElementName = "TatbestandNr")]
        public string TatbestandNr { get; set; }

        /// <summary>
        /// The list is written as an Infri wrapper element that holds one Infri element per entry.
        /// </summary>
        [XmlArrayItem(ElementName = "Infri")]
        [XmlArray(ElementName = "Infri")]
        public List<Infri> Infri { get; set; }
    }
}
