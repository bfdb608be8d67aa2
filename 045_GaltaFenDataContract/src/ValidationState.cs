/*
 * Pairs a display text with a ushort value for a validation state lookup. It also adds an
 * extension that merges a new ValidationStates value into a running one, ranking states by their
 * enum order around SignatureOk.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class ValidationState
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public ushort Value { get; set; }
    }

    public static class ValidationStatesUtils
    {
        /// <summary>
        /// Values below SignatureOk count as errors. A new error replaces the current state when it
        /// is lower, which includes any current non-error, so the lowest error wins. A new
        /// non-error replaces the current state only when the current state is not an error and the
        /// new one is higher. Once an error is recorded, later non-error states leave it unchanged.
        /// Any other combination returns the current state as given.
        /// </summary>
        public static ValidationStates GetValidationState(this ValidationStates currentState, ValidationStates validationState)
        {
            if(validationState < ValidationStates.SignatureOk) //Error
            {
                currentState = (currentState < validationState)?currentState:validationState;
            }
            else if(currentState >= ValidationStates.SignatureOk && validationState > currentState)
            {
                currentState = validationState;
            }

            return currentState;
        }
    }
}
