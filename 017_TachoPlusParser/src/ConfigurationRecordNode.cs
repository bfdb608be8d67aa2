/*
 * Reads one configuration record, a TimeReal time stamp followed by a 16-bit data identifier, and
 * shows both as the node text.
 */
using System;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser
{
    public class ConfigurationRecordNode : Nodes.BsNode
    {
        public string Name { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public ushort DataIdentifier { get; private set; }


        public ConfigurationRecordNode(string name)
        {
            Name = name;
        }

        protected override bool ValidateDetails()
        {
            TimeStamp = new TimeReal(this);
            DataIdentifier = (ushort)new INTEGER_U16(this);
            // Interpolating this calls ToString, so both fields must be read before this line.
            Text = $"ConfigurationRecord {Name} {this}";
            return true;
        }

        public override string ToString()
        {
            return $"{TimeStamp} DataIdentifier(ISO 14229-1): {DataIdentifier}";
        }

    }
}
