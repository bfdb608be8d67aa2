using System;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace TachoPlus.Parser
{
    /// <summary>
    /// Record holding additional odometer data for the IMS, followed by one sub-structure chosen by
    /// the IMS source byte.
    /// </summary>
    public class AdditionalDataToIMSRecordNode : Nodes.BsNode
    {
        public string Name { get; private set; }

        /// <summary>
        /// GMT
        /// </summary>
        public DateTime EntryTime { get; private set; }
        public uint VehicleOdometer { get; private set; }
        public IMSsource ImsSource { get; private set; }
        public AdditionalDataToIMSOdometer DTCOIndependentOdometer { get; private set; }
        public AdditionalDataToIMSVehiclePosition OdometerViaPositions { get; private set; }
        public AdditionalDataToIMSRFU ReservedForFutureUse { get; private set; }

        public AdditionalDataToIMSRecordNode(string name)
        {
            Name = name;
        }

        protected override bool ValidateDetails()
        {
            // Field order follows the byte layout: time, 24-bit odometer, one source byte, then
            // the sub-structure; each read advances the position.
            EntryTime = new TimeReal(this);
            VehicleOdometer = new INTEGER_U24(this);
            ImsSource = (IMSsource)(byte)new SIntB(this);

            Text = $"{Name} {ImsSource} {EntryTime}";

            #region Parse Sub Structure

            //A value of other(0) shall indicate that the information about the IMS source
            //onboard the vehicle is not available.
            //A value of position(2) shall indicate that the changes of the odometer
            //information above and below the one kilometre threshold are monitored
            //via positions.
            //A value of independent_odometer_DTCO3(3) shall indicate that the
            //changes of the odometer information are monitored via"Additional data
            //to IMS" function, e.g. using additional tachograph on board(Refer to
            //clause 3.139 Definitions) (see Appendix 7, requirement 323bis).
            DTCOIndependentOdometer = null;
            OdometerViaPositions = null;
            ReservedForFutureUse = null;

            if (ImsSource == IMSsource.DTCO3)
            {
                DTCOIndependentOdometer = new AdditionalDataToIMSOdometer(this);
            }
            else if (ImsSource == IMSsource.Position)
            {
                OdometerViaPositions = new AdditionalDataToIMSVehiclePosition(this);
            }
            else
            {
                ReservedForFutureUse = new AdditionalDataToIMSRFU(this);
            }

            #endregion

            return true;
        }

        public override string ToString()
        {
            var Result = $"AdditionalDataToIMSRecord: {EntryTime} Km: {VehicleOdometer} ";
            // Uses the same branch as parsing, so the property dereferenced here is the one that
            // was assigned.
            if (ImsSource == IMSsource.DTCO3)
            {
                Result += DTCOIndependentOdometer.ToString();
            }
            else if (ImsSource == IMSsource.Position)
            {
                Result += OdometerViaPositions.ToString();
            }
            else
            {
                Result += ReservedForFutureUse.ToString();
            }
            return Result;
        }
    }
}
