/*
 * Tests the oven controller when it is disabled or its port is missing, and the Modbus RTU frames
 * built and parsed by ModbusRtuMaster. Create subscribes the caller's list to OvenChangedEvent, so
 * an empty list after the calls shows nothing was published. The frame tests compare exact bytes
 * in the standard RTU layout: slave address, function code, big-endian register address and count
 * or value, then two CRC bytes.
 */
using Belrador.Modbus.Controllers.OvenController;
using Belrador.Modbus.Enums;
using Belrador.Modbus.Events;
using Belrador.Modbus.Protocols;
using Prism.Events;
using System.Collections.Generic;
using Xunit;

namespace Belrador.Tests.Modbus
{
    public class OvenControllerTests
    {
        /// <summary>
        /// Builds a controller the way E31XXOven does and records what it publishes.
        /// </summary>
        private static OvenController Create(OvenControllerType type, byte comport, List<OvenChangedEventArgs> published)
        {
            var eventAggregator = new EventAggregator();
            eventAggregator.GetEvent<OvenChangedEvent>().Subscribe(published.Add);
            return OvenControllerFactory.GenerateOvenController(eventAggregator, type, comport, 2);
        }

        [Theory]
        [InlineData(OvenControllerType.None, (byte)5)]
        [InlineData(OvenControllerType.OV_4x8, (byte)0)]
        public void NoneOrComportZeroIsDisabledAndDoesNothing(OvenControllerType type, byte comport)
        {
            var published = new List<OvenChangedEventArgs>();
            var oven = Create(type, comport, published);

            // Communicate and SetSetpoint run before the asserts, so they check the state after an
            // attempt, not just a fresh object.
            oven.Communicate();
            oven.SetSetpoint(100);

            Assert.True(oven.IsDisabled);
            Assert.False(oven.IsCommunicating);
            Assert.False(oven.SendTemperatureFormat(true));
            Assert.Equal(0d, oven.Setpoint);
            Assert.Empty(published);
        }

        [Fact]
        public void MissingPortLeavesItNotCommunicatingWithoutThrowing()
        {
            var published = new List<OvenChangedEventArgs>();
            // Port 250 is not zero, so the controller counts as enabled (IsDisabled false). The
            // port is taken to be absent, so communication must fail quietly and nothing may be
            // published.
            var oven = Create(OvenControllerType.OV_4x8, 250, published);

            oven.Communicate();
            oven.SetSetpoint(100);

            Assert.False(oven.IsDisabled);
            Assert.False(oven.IsCommunicating);
            Assert.False(oven.SendTemperatureFormat(true));
            Assert.Equal(0d, oven.Setpoint);
            Assert.Empty(published);
        }

        [Fact]
        public void ReadRequestIsFunction03ForOneRegisterWithCrc()
        {
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A },
                ModbusRtuMaster.BuildReadHoldingRegisterRequest(1, 0x0000));
        }

        [Fact]
        public void WriteRequestIsFunction06WithRegisterValueAndCrc()
        {
            Assert.Equal(new byte[] { 0x01, 0x06, 0x00, 0x01, 0x00, 0x03, 0x98, 0x0B },
                ModbusRtuMaster.BuildWriteSingleRegisterRequest(1, 0x0001, 0x0003));
        }

        /// <summary>
        /// A valid reply has address 1, function 03, byte count 2, and value bytes 0x04 0xD2, which
        /// is 4 * 256 + 210 = 1234, followed by the CRC. Each bad row changes one thing: the last
        /// CRC byte, the slave address, or the function code with its high bit set (0x83), which
        /// marks a Modbus exception reply. On rejection the out value is expected to be 0.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0x01, 0x03, 0x02, 0x04, 0xD2, 0x3A, 0xD9 }, true, 1234)]
        [InlineData(new byte[] { 0x01, 0x03, 0x02, 0x04, 0xD2, 0x3A, 0xDA }, false, 0)]   // bad CRC
        [InlineData(new byte[] { 0x02, 0x03, 0x02, 0x04, 0xD2, 0x7E, 0xD9 }, false, 0)]   // another slave
        [InlineData(new byte[] { 0x01, 0x83, 0x02, 0xC0, 0xF1 }, false, 0)]               // exception reply
        public void ReadReplyIsAcceptedOnlyWhenValid(byte[] reply, bool isValid, int expected)
        {
            Assert.Equal(isValid, ModbusRtuMaster.TryParseReadHoldingRegisterReply(reply, 1, out var value));
            Assert.Equal(expected, value);
        }
    }
}
