using System;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using ValidationStates = GaltaFen.DataContract.ValidationStates;
using ValidationStatesUtils = GaltaFen.DataContract.ValidationStatesUtils;
using GaltaFen.DataContract.TachoGroups;
using Xunit;

namespace TachoPlus.Tests
{
    public class EntitiesTests
    {
        private static byte[] Card(NationNumeric nation, string number)
        {
            return new[] { (byte)nation }.Concat(System.Text.Encoding.ASCII.GetBytes(number)).ToArray();
        }

        [Fact]
        public void ARestAcrossMidnightIsClampedToEachDayWithoutChangingTheStoredRest()
        {
            var day = new DateTime(2024, 3, 4);
            var rests = new RestTimeCollection { new RestTime(day.AddHours(22), day.AddDays(1).AddHours(7)) };

            var firstDay = rests.GetRestsInDay(day).Single();
            var secondDay = rests.GetRestsInDay(day.AddDays(1)).Single();

            Assert.Equal(TimeSpan.FromHours(2), firstDay.End - firstDay.Start);
            Assert.Equal(day.AddDays(1), secondDay.Start);
            Assert.Equal(TimeSpan.FromHours(7), secondDay.End - secondDay.Start);
            Assert.Equal(day.AddHours(22), rests[0].Start);
            Assert.Empty(rests.GetRestsInDay(day.AddDays(2)));
        }

        [Fact]
        public void ADriverGetsANewCardIdentificationOnlyWhenTheCardNumberChanges()
        {
            var driver = new Driver(7);
            var card = Card(NationNumeric.D, "DF00000123456700");

            Assert.True(driver.SetNewCardWithID(card));
            var first = driver.Actuator.CurrentIdentification;
            Assert.Equal(7, driver.Actuator.IxActuator);
            Assert.Same(driver.Actuator, first.Actuator);

            Assert.False(driver.SetNewCardWithID((byte[])card.Clone()));
            Assert.Same(first, driver.Actuator.CurrentIdentification);

            Assert.True(driver.SetNewCardWithID(Card(NationNumeric.D, "DF00000123456701")));
            Assert.NotSame(first, driver.Actuator.CurrentIdentification);

            var drivers = new DriversCollection { driver, new Driver(8) };
            Assert.Same(driver, drivers.FindByCardId(Card(NationNumeric.D, "DF00000123456701")).Single());
            Assert.Empty(drivers.FindByCardId(card));
        }

        [Fact]
        public void PlaceholderIdentificationsAreNoCardsAndCardNumbersShowTheirNation()
        {
            var card = ActuatorsIdentifications.CreateDeep(Card(NationNumeric.A, "A000000012345600"));
            Assert.True(card.IsCard);
            Assert.Equal(NationNumeric.A, card.Nation);
            Assert.Equal("A A000000012345600", card.IdentificationFormattedString);

            Assert.False(ActuatorsIdentifications.GetDummyActuator().CurrentIdentification.IsCard);
            Assert.False(ActuatorsIdentifications.CreateDeep(IxIdentificationPrefixes.GetIxIdentification(IxIdentificationPrefixes.TachoDiscs, 3)).IsCard);
            Assert.True(ActuatorsIdentifications.GetDummyActuator().CurrentIdentification.IsThisDummy());

            ActuatorsIdentifications.GetCardIdAndCountry(card.RawIdentificationString, out var shown, out var nation);
            Assert.Equal("A A000000012345600", shown);
            Assert.Equal(NationNumeric.A, nation);
            ActuatorsIdentifications.GetCardIdAndCountry("no nation", out shown, out nation);
            Assert.Equal(NationNumeric.UNK, nation);
        }

        [Fact]
        public void ActuatorsSortByTypeThenCardNumberAndEqualOnesAreNotAddedTwice()
        {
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
            actuators.AddNoDuplicates(Make(ActuatorTypes.Driver, "D2"));
            actuators.Sort();

            Assert.Equal(3, actuators.Count);
            Assert.Equal(new[] { "DD1", "DD2", "DC1" }, actuators.Select(a => a.CurrentIdentification.IdentificationStr));
        }

        [Fact]
        public void SettledValidationStatesKeepErrorsBelowValidAndAnErrorWinsOverValidStates()
        {
            var merged = ValidationStatesUtils.GetValidationState(ValidationStates.Valid, ValidationStates.SignatureOk);
            Assert.Equal(ValidationStates.SignatureOk, merged);
            merged = ValidationStatesUtils.GetValidationState(merged, ValidationStates.NoPublicKey);
            Assert.Equal(ValidationStates.NoPublicKey, merged);
            merged = ValidationStatesUtils.GetValidationState(merged, ValidationStates.ValidWithSkippedData);
            Assert.Equal(ValidationStates.NoPublicKey, merged);
            Assert.Equal(ValidationStates.NoPublicKey, ValidationStatesUtils.GetValidationState(merged, ValidationStates.DataVerifyFailed));
            Assert.Equal(ValidationStates.Invalid, ValidationStatesUtils.GetValidationState(merged, ValidationStates.Invalid));
            Assert.Equal("NoPublicKey", merged.ToString());
        }
    }
}
