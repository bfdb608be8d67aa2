/*
 * Byte codes for tachograph equipment kinds, from cards and vehicle units to certificate
 * authorities.
 */
namespace DradeVik.Tplus { 
    public enum EquipmentType : byte
    {
        /// <summary>
        /// NationCA and Empty share 0, so formatting 0 may give either name; 0xFF is the only code
        /// above 19.
        /// </summary>
        NationCA = 0,
        Empty = 0,
		DriverCard = 1,
		WorkshopCard = 2,
		ControlCard = 3,
		CompanyCard = 4,
		ManufacturingCard = 5,
		VehicleUnit = 6,
		MotionSensor = 7,
		GNSSFacility = 8,
		RemoveCommunicationModule = 9,
		ITSInterfaceModule = 10,
		Plaque = 11,
		M1N1Adapter = 12,
		EuropeanRootCaERCA = 13,
		MemberStateCaMSCA = 14,
		ExternalGNSSConnection = 15,
		Unused = 16,
		DriverCardSign = 17,
		WorkshopCardSign = 18,
		VehicleUnitSign = 19,
        InvalidOrCertificateId = 0xFF
    }
}
