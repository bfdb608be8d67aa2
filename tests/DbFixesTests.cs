/*
 * Checks which copies of one duplicated driver event get queued for deletion. A cached vehicle is
 * matched against each copy's plate. The private nested type and the static method are reached by
 * reflection, so the cache and the list of copies are built here exactly as the method takes them.
 * All copies share the same event time, actuator and reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using TachoPlus.DbConfigLib.Maintenance;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 012's duplicate events fix (DbFixes, DbConfig's DuplicateEventsFixForm) without a server: which copies of a
    /// duplicated driver event it queues for deletion, from a vehicle list already in its cache.
    /// </summary>
    public class DbFixesTests
    {
        private static readonly DateTime Day1 = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Sets up vehicle 1 in use from 06:00 to 18:00 on Day1, stored under actuator 7 and
        /// reference 100. Its plate is set as UTF-8 bytes. The copies all fall at 09:00, inside
        /// that span, and are numbered 1000, 1001, and so on, in the order of storedPlates.
        /// </summary>
        private static List<long> EventsToDelete(string vehiclePlate, params string[] storedPlates)
        {
            var vehicle = Vehicle.CreateDeep(1);
            vehicle.FirstUse = Day1.AddHours(6);
            vehicle.LastUse = Day1.AddHours(18);
            vehicle.EventSource.CurrentIdentification.Identification = Encoding.UTF8.GetBytes(vehiclePlate);
            var cache = new Dictionary<long, Dictionary<long, VehiclesCollection>>
            {
                { 7, new Dictionary<long, VehiclesCollection> { { 100, new VehiclesCollection { vehicle } } } }
            };

            // The nested type is not public, so reflection is needed. The list has to be a List of
            // exactly that type for the invoked method to accept it.
            var duplicateType = typeof(DbFixes).GetNestedType("ActuatorDuplicatedEvent", BindingFlags.NonPublic);
            var duplicates = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(duplicateType));
            for (int i = 0; i < storedPlates.Length; i++)
            {
                // Passing true allows a non-public parameterless constructor.
                var duplicate = Activator.CreateInstance(duplicateType, true);
                duplicateType.GetProperty("EventId").SetValue(duplicate, 1000L + i);
                duplicateType.GetProperty("EventDate").SetValue(duplicate, Day1.AddHours(9));
                duplicateType.GetProperty("ActuatorId").SetValue(duplicate, 7L);
                duplicateType.GetProperty("ReferenceId").SetValue(duplicate, 100L);
                duplicateType.GetProperty("Plate").SetValue(duplicate, storedPlates[i]);
                duplicates.Add(duplicate);
            }

            var toDelete = new List<long>();
            // The two leading arguments are passed as null. The last one, 100, is the same value
            // as the cache's inner key.
            typeof(DbFixes).GetMethod("GetDuplicatedEventsToDelete", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { null, null, cache, toDelete, duplicates, 100L });
            return toDelete;
        }

        [Fact]
        public void DuplicatedEvent_KeepsEveryCopyUnlessOneCarriesThePlateOfTheVehicleInUse()
        {
            // Plates "AB 123" and "XY 987" give copies 1000 and 1001, and only 1001, the copy
            // whose plate differs from the vehicle's, is queued. With trailing spaces on the first
            // plate, no copy matches exactly and nothing is queued.
            Assert.Equal(new long[] { 1001 }, EventsToDelete("AB 123", "AB 123", "XY 987"));
            Assert.Empty(EventsToDelete("AB 123", "AB 123   ", "XY 987"));
        }
    }
}
