/*
 * Turns three enums into lists of name and value pairs, one entry for each value Enum.GetValues
 * returns, in that order. All three methods run the same loop and differ only in the enum, the
 * target type and the value cast.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Export
{
    public class ExportConvertor
    {
        public List<ReferenceType> GetReferenceTypes()
        {
            var result = new List<ReferenceType>();
            var types = Enum.GetValues(typeof(ReferenceTypes));
            foreach (var type in types)
            {
                // Unboxing the enum value straight to byte works only if ReferenceTypes has byte
                // as its underlying type; otherwise the cast throws InvalidCastException.
                result.Add(new ReferenceType()
                {
                    Text = Enum.GetName(typeof(ReferenceTypes), type),
                    Value = (byte)type
                });
            }

            return result;
        }

        public List<ValidationState> GetValidationStates()
        {
            var result = new List<ValidationState>();
            var types = Enum.GetValues(typeof(ValidationStates));
            foreach (var type in types)
            {
                // The ushort unboxing here and in GetParsedStates likewise needs each enum's
                // underlying type to be ushort.
                result.Add(new ValidationState()
                {
                    Text = Enum.GetName(typeof(ValidationStates), type),
                    Value = (ushort)type
                });
            }

            return result;
        }

        public List<ParsedState> GetParsedStates()
        {
            var result = new List<ParsedState>();
            var types = Enum.GetValues(typeof(DBParsedStates));
            foreach (var type in types)
            {
                result.Add(new ParsedState()
                {
                    Text = Enum.GetName(typeof(DBParsedStates), type),
                    Value = (ushort)type
                });
            }

            return result;
        }
    }
}
