/*
 * Exercises the tachograph entity types through what they do: event collections are sorted,
 * windowed to one day and walked with MoveFirst, GetNext and GetPrevious, activities and rests are
 * clipped at midnight, and vehicles and card slots are looked up by time. It also covers driver
 * card identification, nation codes, the merging of validation states and the event comparer.
 * Small helpers build driver-card events and nation-prefixed card numbers, so each test states
 * only the times and kinds that matter. The tests share only the two fixed UTC days, so they can
 * run in any order.
 */
using System;
using System.Linq;
using System.Text;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using ValidationStates = GaltaFen.DataContract.ValidationStates;
using ValidationStatesUtils = GaltaFen.DataContract.ValidationStatesUtils;
using GaltaFen.DataContract.TachoGroups;
using Xunit;

namespace TachoPlus.Tests
{
    public class EntitiesTests
    {
        /// <summary>
        /// Both days are UTC midnights, so hour offsets map straight to times of day and a window
        /// opened at Day2 starts exactly at its midnight.
        /// </summary>
        private static readonly DateTime Day1 = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime Day2 = Day1.AddDays(1);

        /// <summary>
        /// Builds a driver-card activity event that sets only time, type and subtype, which is all
        /// that the sorting, windowing and merging below depend on.
        /// </summary>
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
            // The events are added out of time order on purpose, so the assertion after Sort
            // proves the order comes from DateTime and not from insertion.
            events.Add(Activity(Day2.AddHours(6), EventSubtypes.DriverDrive));
            events.Add(Activity(Day1.AddHours(22), EventSubtypes.DriverDrive));
            events.Add(Activity(Day2.AddHours(1.5), EventSubtypes.DriverWork));
            events.Add(Activity(Day1.AddHours(8), EventSubtypes.DriverPause));

            // After sorting, the expected sequence is 08:00 and 22:00 on day one, then 01:30 and
            // 06:00 on day two.
            events.Sort();
            events.AddNoDuplicates(Activity(Day1.AddHours(22), EventSubtypes.DriverDrive)); // same time and kind: not added
            // Four times remain, which shows that the second 22:00 drive was rejected.
            Assert.Equal(new[] { Day1.AddHours(8), Day1.AddHours(22), Day2.AddHours(1.5), Day2.AddHours(6) },
                         events.Select(e => e.DateTime));

            // The second day as the day views walk it: window, MoveFirst, GetNext until null.
            events._fromDate = Day2;
            // The window ends one second before the next midnight, so it covers all of Day2: the
            // 01:30 and 06:00 events fall inside it and both day-one events fall outside.
            events._toDate = Day2.AddDays(1).AddSeconds(-1);
            events.MoveFirst();
            // Exactly two GetNext calls return events, and the third returns null, which marks the
            // end of the window.
            var day2 = new[] { events.GetNext(), events.GetNext() };
            Assert.Null(events.GetNext());
            Assert.Equal(EventSubtypes.DriverWork, day2[0].EventSubType);
            Assert.Equal(EventSubtypes.DriverDrive, day2[1].EventSubType);

            // Stepping back from the day's start gives the activity running at midnight, pinned to it.
            events.MoveLast(Day2);
            var atMidnight = events.GetPrevious();
            // The drive began at 22:00 on day one, but the returned copy carries the time Day2
            // instead of 22:00.
            Assert.Equal(Day2, atMidnight.DateTime);
            Assert.Equal(EventSubtypes.DriverDrive, atMidnight.EventSubType);
            // IsDrive is checked as well as the subtype, so the pinned copy must keep its drive
            // classification and not just the subtype value.
            Assert.True(atMidnight.IsDrive);
        }

        [Fact]
        public void AnActivityAcrossMidnightCountsInFullAndIsClippedToEachDay()
        {
            // A drive from 22:00 to 02:00 the next day has a Duration of the full 4 hours, even
            // though it crosses midnight.
            var drive = new TraficActivity(TraficActivity.enumActivity.Drive, Day1.AddHours(22), Day2.AddHours(2), true, TimeZoneInfo.Utc);
            Assert.Equal(TimeSpan.FromHours(4), drive.Duration);

            // Clipping to Day2 moves the start to midnight and leaves 00:00 to 02:00, which is 2
            // hours.
            var secondDay = drive.CloneWithinDay(Day2);
            Assert.Equal(Day2, secondDay.StartUtc);
            Assert.Equal(TimeSpan.FromHours(2), secondDay.Duration);

            // Clipped to day one, the start stays at 22:00 and the end becomes one tick before
            // Day2, the last instant of day one.
            var firstDay = drive.CloneWithinDay(Day1);
            Assert.Equal(Day1.AddHours(22), firstDay.StartUtc);
            Assert.Equal(Day2.AddTicks(-1), firstDay.EndUtc);
            // For a day the activity does not touch, the result is null rather than an empty
            // clone.
            Assert.Null(drive.CloneWithinDay(Day2.AddDays(1)));

            // The end lies before the start, and Duration is expected to be zero, not negative.
            var reversed = new TraficActivity(TraficActivity.enumActivity.Work, Day2, Day1, true, TimeZoneInfo.Utc);
            Assert.Equal(TimeSpan.Zero, reversed.Duration);
        }

        [Fact]
        public void VehiclesAddedOutOfOrderAreFoundByTheTimeTheyWereInUse()
        {
            // The uses are 06:00-10:00 and 12:00-18:00 with a gap from 10:00 to 12:00; the later
            // vehicle is added first, so the lookups cannot rely on insertion order.
            var later = Vehicle.CreateDeep(2);
            later.FirstUse = Day1.AddHours(12);
            later.LastUse = Day1.AddHours(18);
            var earlier = Vehicle.CreateDeep(1);
            earlier.FirstUse = Day1.AddHours(6);
            earlier.LastUse = Day1.AddHours(10);
            var vehicles = new VehiclesCollection { later, earlier };

            // Strict mode returns only a vehicle whose use covers the time, and 07:00 lies within
            // 06:00-10:00.
            Assert.Same(earlier, vehicles.GetVehicle(Day1.AddHours(7), VehiclesCollection.GetVehicleMode.Strict));
            Assert.Same(later, vehicles.GetVehicle(Day1.AddHours(12), VehiclesCollection.GetVehicleMode.Strict)); // 12:00 searched as 12:00:59
            // 11:00 falls in the gap, so Strict finds nothing, while PreviousVehicle falls back to
            // the vehicle whose use ended before that time.
            Assert.Null(vehicles.GetVehicle(Day1.AddHours(11), VehiclesCollection.GetVehicleMode.Strict));
            Assert.Same(earlier, vehicles.GetVehicle(Day1.AddHours(11), VehiclesCollection.GetVehicleMode.PreviousVehicle));
            // 05:00 comes before every use, so there is no previous vehicle and the result is
            // null.
            Assert.Null(vehicles.GetVehicle(Day1.AddHours(5), VehiclesCollection.GetVehicleMode.PreviousVehicle));
        }

        [Fact]
        public void TheCardInAVehicleUnitSlotIsFoundByTimeAndByCardNumber()
        {
            // The full card number is one equipment type byte, one nation byte, then sixteen ASCII
            // characters of the number.
            var cardBytes = new[] { (byte)DradeVik.Tplus.EquipmentType.DriverCard, (byte)NationNumeric.D }.Concat(Encoding.ASCII.GetBytes("DF00001234567800")).ToArray();
            var card = new FullCardNumber(new DradeVik.Tplus.BsBufferItem(cardBytes));
            var first = Actuator.CreateDeep();
            // The slot stores the identification without the equipment type byte, yet the later
            // lookup with the full card number is expected to find this actuator.
            first.CurrentIdentification.Identification = card.NativeNoType;
            var second = Actuator.CreateDeep();
            // This identification is built by hand as a nation byte plus sixteen characters, with
            // no equipment type byte.
            second.CurrentIdentification.Identification = new[] { (byte)NationNumeric.F }.Concat(Encoding.ASCII.GetBytes("F000000000000100")).ToArray();

            var log = new ActuatorsLog();
            // The slots run 08:00-12:00 and 13:00-17:00, which leaves a one-hour gap.
            log.Add(Day1.AddHours(8), Day1.AddHours(12), first);
            log.Add(Day1.AddHours(13), Day1.AddHours(17), second);

            // 12:00, the end of the first slot, still finds that slot, so the end time counts as
            // inside it.
            Assert.Same(first, log.GetActuatorItemAtGivenTime(Day1.AddHours(12)).Actuator);
            // 12:30 lies in the gap, so the lookup gives null.
            Assert.Null(log.GetActuatorItemAtGivenTime(Day1.AddHours(12.5)));
            Assert.Same(second, log.GetActuatorItemAtGivenTime(Day1.AddHours(13)).Actuator);
            Assert.Same(first, log.Get(card).Actuator);
            Assert.Null(log.Get(new FullCardNumber(new DradeVik.Tplus.BsBufferItem(new byte[FullCardNumber.SIZE]))));
        }

        /// <summary>
        /// Builds an identification as one nation byte followed by the ASCII card number, with no
        /// equipment type byte.
        /// </summary>
        private static byte[] Card(NationNumeric nation, string number)
        {
            return new[] { (byte)nation }.Concat(System.Text.Encoding.ASCII.GetBytes(number)).ToArray();
        }

        [Fact]
        public void ARestAcrossMidnightIsClampedToEachDayWithoutChangingTheStoredRest()
        {
            var day = new DateTime(2024, 3, 4);
            // The rest runs from 22:00 to 07:00 the next day, nine hours in all.
            var rests = new RestTimeCollection { new RestTime(day.AddHours(22), day.AddDays(1).AddHours(7)) };

            // GetRestsInDay returns clamped rests: on day one, 22:00 to midnight gives two hours;
            // on day two, midnight to 07:00 gives seven hours.
            var firstDay = rests.GetRestsInDay(day).Single();
            var secondDay = rests.GetRestsInDay(day.AddDays(1)).Single();

            Assert.Equal(TimeSpan.FromHours(2), firstDay.End - firstDay.Start);
            Assert.Equal(day.AddDays(1), secondDay.Start);
            Assert.Equal(TimeSpan.FromHours(7), secondDay.End - secondDay.Start);
            // The stored rest still starts at 22:00, which proves the clamping works on copies and
            // leaves the collection's item unchanged.
            Assert.Equal(day.AddHours(22), rests[0].Start);
            // A day the rest does not reach yields an empty sequence.
            Assert.Empty(rests.GetRestsInDay(day.AddDays(2)));
        }

        [Fact]
        public void ATeamRestKeepsItsTeamFlagWhenClampedToADay()
        {
            var day = new DateTime(2024, 3, 4);
            // possiblyTeam is set only on the stored rest, so the clamped copy must carry it over.
            var rests = new RestTimeCollection { new RestTime(day.AddHours(22), day.AddDays(1).AddHours(7)) { possiblyTeam = true } };

            Assert.True(rests.GetRestsInDay(day).Single().possiblyTeam);
        }

        [Fact]
        public void AnEmptyRestHasNoRestTimeInItsDay()
        {
            var day = new DateTime(2024, 3, 4);

            // Start and end are both 20:00, so even with dayEnd set past them, the net duration
            // inside the range is zero.
            Assert.Equal(TimeSpan.Zero, new RestTime(day.AddHours(20), day.AddHours(20)) { dayEnd = day.AddDays(1) }.NettoInRangeDuration);
        }

        [Fact]
        public void ALowerCaseIsoCountryCodeGivesItsThreeLetterCode()
        {
            // Two-letter input in lower case is accepted and resolves to the upper-case
            // three-letter code.
            Assert.Equal("AUT", NationCodes.GetIso3Letter("at"));
        }

        [Fact]
        public void EstoniaIsFoundByItsEnumMember()
        {
            // The same enum member resolves to its three-letter code and, through GetNation, to
            // its two-letter alpha code.
            Assert.Equal("EST", NationCodes.GetIso3Letter(NationNumeric.EST));
            Assert.Equal("EE", NationCodes.GetNation(NationNumeric.EST).AlphaCode);
        }

        [Fact]
        public void ADriverGetsANewCardIdentificationOnlyWhenTheCardNumberChanges()
        {
            // The driver's index 7 becomes the actuator's IxActuator once the first card is set.
            var driver = new Driver(7);
            var card = Card(NationNumeric.D, "DF00000123456700");

            // The first card creates an identification and returns true, and that identification
            // refers back to the same actuator.
            Assert.True(driver.SetNewCardWithID(card));
            var first = driver.Actuator.CurrentIdentification;
            Assert.Equal(7, driver.Actuator.IxActuator);
            Assert.Same(driver.Actuator, first.Actuator);

            // A cloned array with equal bytes counts as the same card: the call returns false and
            // keeps the identical identification object, so cards are compared by content, not by
            // reference.
            Assert.False(driver.SetNewCardWithID((byte[])card.Clone()));
            Assert.Same(first, driver.Actuator.CurrentIdentification);
            // The stored bytes split into the card number and the nation's letter.
            Assert.Equal("DF00000123456700", driver.CurrentCardIDRaw);
            Assert.Equal("D", driver.CurrentCardIDNation);

            // Changing only the last digit makes a different card, so a new identification object
            // replaces the first one.
            Assert.True(driver.SetNewCardWithID(Card(NationNumeric.D, "DF00000123456701")));
            Assert.NotSame(first, driver.Actuator.CurrentIdentification);

            var drivers = new DriversCollection { driver, new Driver(8) };
            // FindByCardId matches the current card only: the new number finds the driver, and the
            // replaced number finds nobody.
            Assert.Same(driver, drivers.FindByCardId(Card(NationNumeric.D, "DF00000123456701")).Single());
            Assert.Empty(drivers.FindByCardId(card));
        }

        [Fact]
        public void PlaceholderIdentificationsAreNoCardsAndCardNumbersShowTheirNation()
        {
            // A nation byte plus a number counts as a card, and its formatted string is the nation
            // letter, a space, then the number.
            var card = ActuatorsIdentifications.CreateDeep(Card(NationNumeric.A, "A000000012345600"));
            Assert.True(card.IsCard);
            Assert.Equal(NationNumeric.A, card.Nation);
            Assert.Equal("A A000000012345600", card.IdentificationFormattedString);

            // The dummy actuator and an identification built from the tacho-disc prefix are
            // placeholders, and neither counts as a card.
            Assert.False(ActuatorsIdentifications.GetDummyActuator().CurrentIdentification.IsCard);
            Assert.False(ActuatorsIdentifications.CreateDeep(IxIdentificationPrefixes.GetIxIdentification(IxIdentificationPrefixes.TachoDiscs, 3)).IsCard);
            Assert.True(ActuatorsIdentifications.GetDummyActuator().CurrentIdentification.IsThisDummy());

            // GetCardIdAndCountry parses the raw string back to the same display text and nation,
            // while a string it cannot read gives the UNK nation.
            ActuatorsIdentifications.GetCardIdAndCountry(card.RawIdentificationString, out var shown, out var nation);
            Assert.Equal("A A000000012345600", shown);
            Assert.Equal(NationNumeric.A, nation);
            ActuatorsIdentifications.GetCardIdAndCountry("no nation", out shown, out nation);
            Assert.Equal(NationNumeric.UNK, nation);
        }

        [Fact]
        public void ActuatorsSortByTypeThenCardNumberAndEqualOnesAreNotAddedTwice()
        {
            // Local helper that makes an actuator of the given type whose identity is nation D
            // followed by the short number.
            Actuator Make(ActuatorTypes type, string number)
            {
                var a = Actuator.CreateDeep(atype: type);
                a.IdentityNumber = Card(NationNumeric.D, number);
                return a;
            }
            var actuators = new ActuatorsCollection
            {
                Make(ActuatorTypes.Company, "C1"),
                Make(ActuatorTypes.Driver, "D2"),
                Make(ActuatorTypes.Driver, "D1"),
            };
            // This has the same type and number as an existing entry, so AddNoDuplicates leaves
            // the count at three.
            actuators.AddNoDuplicates(Make(ActuatorTypes.Driver, "D2"));
            actuators.Sort();

            Assert.Equal(3, actuators.Count);
            // Drivers sort before the company, and within a type entries sort by number; each
            // string begins with the nation letter D.
            Assert.Equal(new[] { "DD1", "DD2", "DC1" }, actuators.Select(a => a.CurrentIdentification.IdentificationStr));
        }

        [Fact]
        public void SettledValidationStatesKeepErrorsBelowValidAndAnErrorWinsOverValidStates()
        {
            // SignatureOk is the lowest good state (the parser's threshold), so Valid wins over it.
            var merged = ValidationStatesUtils.GetValidationState(ValidationStates.SignatureOk, ValidationStates.Valid);
            Assert.Equal(ValidationStates.Valid, merged);
            // NoPublicKey replaces Valid, so this error state outranks it.
            merged = ValidationStatesUtils.GetValidationState(merged, ValidationStates.NoPublicKey);
            Assert.Equal(ValidationStates.NoPublicKey, merged);
            // ValidWithSkippedData does not displace the error already merged.
            merged = ValidationStatesUtils.GetValidationState(merged, ValidationStates.ValidWithSkippedData);
            Assert.Equal(ValidationStates.NoPublicKey, merged);
            // DataVerifyFailed also leaves NoPublicKey in place, while Invalid replaces it, so the
            // merge keeps whichever state ranks first, not the latest one.
            Assert.Equal(ValidationStates.NoPublicKey, ValidationStatesUtils.GetValidationState(merged, ValidationStates.DataVerifyFailed));
            Assert.Equal(ValidationStates.Invalid, ValidationStatesUtils.GetValidationState(merged, ValidationStates.Invalid));
            Assert.Equal("NoPublicKey", merged.ToString());
        }

        [Fact]
        public void AnEventSourceMadeFromTypeAndNameKeepsBoth()
        {
            // The name is kept exactly as given, including its space and hyphen.
            var source = EventSource.CreateDeep(EventSourceTypes.Vehicle, "B-XY 123");
            Assert.Equal(EventSourceTypes.Vehicle, source.Type);
            Assert.Equal("B-XY 123", source.Name);
        }

        [Fact]
        public void TheNextVehicleAfterAGapIsTheOneThatStartsNext()
        {
            // The uses are the same 06:00-10:00 and 12:00-18:00 as above; at 11:00, NextVehicle
            // picks the use that starts after the gap.
            var first = Vehicle.CreateDeep(1);
            first.FirstUse = Day1.AddHours(6);
            first.LastUse = Day1.AddHours(10);
            var next = Vehicle.CreateDeep(2);
            next.FirstUse = Day1.AddHours(12);
            next.LastUse = Day1.AddHours(18);
            var vehicles = new VehiclesCollection { first, next };
            Assert.Same(next, vehicles.GetVehicle(Day1.AddHours(11), VehiclesCollection.GetVehicleMode.NextVehicle));
        }

        [Fact]
        public void AShortUseWithinALongerOneDoesNotHideTheLongerOneOnTheFirstLookup()
        {
            // The 09:00-10:00 use lies inside 08:00-18:00, and at 12:00 only the longer use covers
            // the time, so the first Strict lookup must find it.
            var longer = Vehicle.CreateDeep(1);
            longer.FirstUse = Day1.AddHours(8);
            longer.LastUse = Day1.AddHours(18);
            var shorter = Vehicle.CreateDeep(2);
            shorter.FirstUse = Day1.AddHours(9);
            shorter.LastUse = Day1.AddHours(10);
            var vehicles = new VehiclesCollection { longer, shorter };
            Assert.Same(longer, vehicles.GetVehicle(Day1.AddHours(12), VehiclesCollection.GetVehicleMode.Strict));
        }

        [Fact]
        public void AManualActivityMergedOverACardActivityTakesItsPlaceOnce()
        {
            // A card activity and a manual work entry share the time 08:00, and after Merge only
            // the manual entry remains, as the same instance.
            var events = new EventsCollection { Activity(Day1.AddHours(8), EventSubtypes.ActivityEventCard) };
            var manual = Activity(Day1.AddHours(8), EventSubtypes.ManualWork);
            events.Merge(new EventsCollection { manual });
            Assert.Same(manual, events.Single());
        }

        [Fact]
        public void FerryAndOutOfScopeRecordsAtOneTimeOrderAlikeWhicheverIsComparedFirst()
        {
            // Local helper that makes an EV-type event at Day1 midnight, so all compared events
            // share time and type and only the subtype can decide their order.
            Event At(EventSubtypes subtype)
            {
                var e = Activity(Day1, subtype);
                e.EventType = EventTypes.EV;
                return e;
            }
            var subtypes = new[] { EventSubtypes.DailyContinuousDrivingTimeBreak, EventSubtypes.DailyFerryTrainTunnel, EventSubtypes.WeeklyFerryTrainTunnel,
                                   EventSubtypes.DailyOutOfScope, EventSubtypes.WeeklyOutOfScope, EventSubtypes.DailyOutOfScopeEnd, EventSubtypes.DriverWork };
            var comparer = new DradeVik.Tplus.Entities.EventComparer();
            // Every ordered pair, including a subtype with itself, must give opposite signs when
            // the arguments are swapped, and zero both ways when the two are equal.
            foreach (var a in subtypes)
                foreach (var b in subtypes)
                    Assert.Equal(-Math.Sign(comparer.Compare(At(a), At(b))), Math.Sign(comparer.Compare(At(b), At(a))));
        }

        [Fact]
        public void CardFaultValuesWithoutTheirTimesGiveNoFaults()
        {
            // With a single value, or with values that lack their times, both fault subtypes give
            // null.
            Assert.Null(Event.GetEventFaultValues(EventSubtypes.VuDriverCardInsertionWhileDriving, new[] { "1" }));
            Assert.Null(Event.GetEventFaultValues(EventSubtypes.VuCardInsertionAndDriving, new[] { "1", "100" }));
        }
    }
}
