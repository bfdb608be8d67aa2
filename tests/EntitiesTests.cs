using System;
using System.Linq;
using System.Text;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;
using Xunit;

namespace TachoPlus.Tests
{
    public class EntitiesTests
    {
        private static readonly DateTime Day1 = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime Day2 = Day1.AddDays(1);

        private static Event Activity(DateTime time, EventSubtypes subtype)
        {
            var e = Event.CreateDeep();
            e.DateTime = time;
            e.EventType = EventTypes.DriverCard;
            e.EventSubType = subtype;
            return e;
        }

        [Fact]
        public void EventsFilledOutOfOrderSortByTimeAndSplitIntoDaysWithTheStateAtMidnight()
        {
            var events = new EventsCollection();
            events.Add(Activity(Day2.AddHours(6), EventSubtypes.DriverDrive));
            events.Add(Activity(Day1.AddHours(22), EventSubtypes.DriverDrive));
            events.Add(Activity(Day2.AddHours(1.5), EventSubtypes.DriverWork));
            events.Add(Activity(Day1.AddHours(8), EventSubtypes.DriverPause));

            events.Sort();
            events.AddNoDuplicates(Activity(Day1.AddHours(22), EventSubtypes.DriverDrive)); // same time and kind: not added
            Assert.Equal(new[] { Day1.AddHours(8), Day1.AddHours(22), Day2.AddHours(1.5), Day2.AddHours(6) },
                         events.Select(e => e.DateTime));

            // The second day as the day views walk it: window, MoveFirst, GetNext until null.
            events._fromDate = Day2;
            events._toDate = Day2.AddDays(1).AddSeconds(-1);
            events.MoveFirst();
            var day2 = new[] { events.GetNext(), events.GetNext() };
            Assert.Null(events.GetNext());
            Assert.Equal(EventSubtypes.DriverWork, day2[0].EventSubType);
            Assert.Equal(EventSubtypes.DriverDrive, day2[1].EventSubType);

            // Stepping back from the day's start gives the activity running at midnight, pinned to it.
            events.MoveLast(Day2);
            var atMidnight = events.GetPrevious();
            Assert.Equal(Day2, atMidnight.DateTime);
            Assert.Equal(EventSubtypes.DriverDrive, atMidnight.EventSubType);
            Assert.True(atMidnight.IsDrive);
        }

        [Fact]
        public void AnActivityAcrossMidnightCountsInFullAndIsClippedToEachDay()
        {
            var drive = new TraficActivity(TraficActivity.enumActivity.Drive, Day1.AddHours(22), Day2.AddHours(2), true, TimeZoneInfo.Utc);
            Assert.Equal(TimeSpan.FromHours(4), drive.Duration);

            var secondDay = drive.CloneWithinDay(Day2);
            Assert.Equal(Day2, secondDay.StartUtc);
            Assert.Equal(TimeSpan.FromHours(2), secondDay.Duration);

            var firstDay = drive.CloneWithinDay(Day1);
            Assert.Equal(Day1.AddHours(22), firstDay.StartUtc);
            Assert.Equal(Day2.AddTicks(-1), firstDay.EndUtc);
            Assert.Null(drive.CloneWithinDay(Day2.AddDays(1)));

            var reversed = new TraficActivity(TraficActivity.enumActivity.Work, Day2, Day1, true, TimeZoneInfo.Utc);
            Assert.Equal(TimeSpan.Zero, reversed.Duration);
        }

        [Fact]
        public void VehiclesAddedOutOfOrderAreFoundByTheTimeTheyWereInUse()
        {
            var later = Vehicle.CreateDeep(2);
            later.FirstUse = Day1.AddHours(12);
            later.LastUse = Day1.AddHours(18);
            var earlier = Vehicle.CreateDeep(1);
            earlier.FirstUse = Day1.AddHours(6);
            earlier.LastUse = Day1.AddHours(10);
            var vehicles = new VehiclesCollection { later, earlier };

            Assert.Same(earlier, vehicles.GetVehicle(Day1.AddHours(7), VehiclesCollection.GetVehicleMode.Strict));
            Assert.Same(later, vehicles.GetVehicle(Day1.AddHours(12), VehiclesCollection.GetVehicleMode.Strict)); // 12:00 searched as 12:00:59
            Assert.Null(vehicles.GetVehicle(Day1.AddHours(11), VehiclesCollection.GetVehicleMode.Strict));
            Assert.Same(earlier, vehicles.GetVehicle(Day1.AddHours(11), VehiclesCollection.GetVehicleMode.PreviousVehicle));
            Assert.Null(vehicles.GetVehicle(Day1.AddHours(5), VehiclesCollection.GetVehicleMode.PreviousVehicle));
        }

        [Fact]
        public void ADriversCardNumberCarriesItsNationAndOnlyANewNumberMakesANewIdentification()
        {
            var cardId = new[] { (byte)NationNumeric.D }.Concat(Encoding.ASCII.GetBytes("DF00001234567800")).ToArray();
            var driver = Driver.CreateDeep(5);

            Assert.True(driver.SetNewCardWithID(cardId));
            Assert.False(driver.SetNewCardWithID((byte[])cardId.Clone()));
            Assert.Equal(5, driver.Actuator.IxActuator);
            Assert.Equal("DF00001234567800", driver.CurrentCardIDRaw);
            Assert.Equal("D", driver.CurrentCardIDNation);
            Assert.True(driver.Actuator.CurrentIdentification.IsCard);

            ActuatorsIdentifications.GetCardIdAndCountry(Encoding.Default.GetString(cardId), out string number, out NationNumeric nation);
            Assert.Equal(("DF00001234567800", NationNumeric.D), (number, nation));
            Assert.Equal("D DF00001234567800", driver.Actuator.IdentificationFormattedString);
            Assert.Equal("TACHO0001", ActuatorsIdentifications.IdentificationToFormattedString("TACHO0001", true));

            var dummy = ActuatorsIdentifications.GetDummyActuator().CurrentIdentification;
            Assert.True(dummy.IsThisDummy());
            Assert.False(dummy.IsCard);
        }

        [Fact]
        public void TheCardInAVehicleUnitSlotIsFoundByTimeAndByCardNumber()
        {
            var cardBytes = new[] { (byte)DradeVik.Tplus.EquipmentType.DriverCard, (byte)NationNumeric.D }.Concat(Encoding.ASCII.GetBytes("DF00001234567800")).ToArray();
            var card = new FullCardNumber(new DradeVik.Tplus.BsBufferItem(cardBytes));
            var first = Actuator.CreateDeep();
            first.CurrentIdentification.Identification = card.NativeNoType;
            var second = Actuator.CreateDeep();
            second.CurrentIdentification.Identification = new[] { (byte)NationNumeric.F }.Concat(Encoding.ASCII.GetBytes("F000000000000100")).ToArray();

            var log = new ActuatorsLog();
            log.Add(Day1.AddHours(8), Day1.AddHours(12), first);
            log.Add(Day1.AddHours(13), Day1.AddHours(17), second);

            Assert.Same(first, log.GetActuatorItemAtGivenTime(Day1.AddHours(12)).Actuator);
            Assert.Null(log.GetActuatorItemAtGivenTime(Day1.AddHours(12.5)));
            Assert.Same(second, log.GetActuatorItemAtGivenTime(Day1.AddHours(13)).Actuator);
            Assert.Same(first, log.Get(card).Actuator);
            Assert.Null(log.Get(new FullCardNumber(new DradeVik.Tplus.BsBufferItem(new byte[FullCardNumber.SIZE]))));
        }
    }
}
