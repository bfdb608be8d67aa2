/*
 * Keeps drivers' professional qualification data in the database: a catalogue of qualification
 * types, each driver's issued qualifications and one summary header per driver. Three loaders
 * built from one connection string do the database work, and most methods pass a call straight to
 * one of them. SaveDriverProfessionalDriverQualificationsHeaders uses several of the others. For
 * each incoming header it reads the stored header and the driver's issued qualifications, works
 * out how many course modules are still due and the next registration date, and saves the header
 * again.
 */
using System.Collections.Generic;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Driver
{
    public class ProfessionalDriverQualificationWrapper
    {
        private readonly ProfessionalDriverQualificationLoader _professionalDriverQualificationLoader;
        private readonly DriverProfessionalDriverQualificationsLoader _driverProfessionalDriverQualificationsLoader;
        private readonly DriverProfessionalDriverQualificationsHeaderLoader _driverProfessionalDriverQualificationsHeaderLoader;

        /// <summary>
        /// All three loaders are built from the same connection string, so every call made through
        /// this wrapper uses that one database.
        /// </summary>
        public ProfessionalDriverQualificationWrapper(string connectionString)
        {
            _professionalDriverQualificationLoader = new ProfessionalDriverQualificationLoader(connectionString);
            _driverProfessionalDriverQualificationsLoader = new DriverProfessionalDriverQualificationsLoader(connectionString);
            _driverProfessionalDriverQualificationsHeaderLoader = new DriverProfessionalDriverQualificationsHeaderLoader(connectionString);
        }

        public List<ProfessionalDriverQualification> GetAllProfessionalDriverQualification()
        {
            return _professionalDriverQualificationLoader.GetAll();
        }

        public bool SaveProfessionalDriverQualification(ProfessionalDriverQualification professionalDriverQualification)
        {
            return _professionalDriverQualificationLoader.Save(professionalDriverQualification);
        }

        public bool DeleteProfessionalDriverQualification(int id)
        {
            return _professionalDriverQualificationLoader.Delete(id);
        }

        public List<DriverProfessionalDriverQualifications> GetDriverProfessionalDriverQualificationsByDriverId(long driverId)
        {
            return _driverProfessionalDriverQualificationsLoader.GetByDriverId(driverId);
        }

        public int SaveDriverProfessionalDriverQualifications(DriverProfessionalDriverQualifications driverProfessionalDriverQualification)
        {
            // The single record is wrapped in a one-element list for the loader's list-based Save,
            // and the loader's int result is returned unchanged.
            return _driverProfessionalDriverQualificationsLoader.Save(new List<DriverProfessionalDriverQualifications> {driverProfessionalDriverQualification});
        }

        public bool DeleteDriverProfessionalDriverQualifications(long driverId, long qualificationId)
        {
            return _driverProfessionalDriverQualificationsLoader.DeleteByDriverId(driverId, qualificationId);
        }

        public DriverProfessionalDriverQualificationsHeader GetDriverProfessionalDriverQualificationsHeaderByDriverId(long driverId)
        {
            // The loader may return null for a driver with no stored header.
            var result = _driverProfessionalDriverQualificationsHeaderLoader.GetByDriverId(driverId);

            if (result == null)
            {
                // Callers never get null here: they get a new, unsaved header that carries only
                // the driver id and default values for everything else.
                result = new DriverProfessionalDriverQualificationsHeader
                {
                    DriverId = driverId
                };
            }

            return result;
        }

        public bool SaveDriverProfessionalDriverQualificationsHeader(DriverProfessionalDriverQualificationsHeader driverProfessionalDriverQualificationsHeader)
        {
            return _driverProfessionalDriverQualificationsHeaderLoader.Save(driverProfessionalDriverQualificationsHeader);
        }

        public void SaveDriverProfessionalDriverQualificationsHeaders(List<DriverProfessionalDriverQualificationsHeader> headers)
        {
            // The catalogue is read once, before the loop, and shared by the calculations for
            // every header.
            List<ProfessionalDriverQualification> listAllQualifications = GetAllProfessionalDriverQualification();

            foreach (DriverProfessionalDriverQualificationsHeader header in headers)
            {
                // For a driver with no stored header this is the blank header built above, so
                // saving it at the end creates the row.
                var dbHeader = GetDriverProfessionalDriverQualificationsHeaderByDriverId(header.DriverId);

                // A value of -1 or lower in the incoming header means "keep the stored value". For
                // example, RequiredModulesNumber = -1 with WarningMonthsUntilNextRegistration = 6
                // changes only the warning period.
                if (header.RequiredModulesNumber > -1)
                {
                    dbHeader.RequiredModulesNumber = header.RequiredModulesNumber;
                }
                if (header.WarningMonthsUntilNextRegistration > -1)
                {
                    dbHeader.WarningMonthsUntilNextRegistration = header.WarningMonthsUntilNextRegistration;
                }



                // The incoming values are copied into dbHeader before this point, so the
                // calculation below already uses the new module count and warning period.
                var dbDriverQualifications = GetDriverProfessionalDriverQualificationsByDriverId(header.DriverId);

                int numModulesCompletedSinceLastQualification;
                int modulesToBeCompleted = DriverProfessionalQualificationsCalculation.GetNumberOfModulesToBeCompleted(listAllQualifications, dbHeader, dbDriverQualifications, out numModulesCompletedSinceLastQualification);
                var nextAppointment = DriverProfessionalQualificationsCalculation.CalculateNextAppointment(dbHeader.LastQualificationDate, dbHeader.NextQualificationDate, DriverProfessionalQualificationsCalculation.GetLastCompletedModuleDate(listAllQualifications, dbDriverQualifications), modulesToBeCompleted, dbHeader.WarningMonthsUntilNextRegistration);
                // The date is null when the header lacks either its last or its next qualification
                // date, and that null is saved.
                dbHeader.NextQualificationRegistrationDate = nextAppointment;

                // The bool from Save is ignored, and the loop goes on to the next header whatever
                // it returns.
                SaveDriverProfessionalDriverQualificationsHeader(dbHeader);
            }
        }

    }
}
