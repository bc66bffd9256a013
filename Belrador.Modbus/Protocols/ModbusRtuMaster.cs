using System;
using System.IO.Ports;
using System.Linq;

namespace Belrador.Modbus.Protocols
{
    /// <summary>
    /// A Modbus RTU master on one serial port (COM{comport}, 9600 baud, 8 data bits, no parity,
    /// one stop bit): function 03 (read holding registers) and function 06 (write single
    /// register). Not thread-safe; the owner serializes calls.
    /// </summary>
    internal sealed class ModbusRtuMaster
    {
        #region Constants
        internal const byte READ_HOLDING_REGISTERS = 0x03;
        internal const byte WRITE_SINGLE_REGISTER = 0x06;
        /// <summary>
        /// Set in the function code of an exception reply.
        /// </summary>
        private const byte EXCEPTION_FLAG = 0x80;
        /// <summary>
        /// Slave, function, exception code and CRC.
        /// </summary>
        private const int EXCEPTION_REPLY_LENGTH = 5;
        /// <summary>
        /// Slave, function, byte count, one register and CRC.
        /// </summary>
        private const int READ_REPLY_LENGTH = 7;
        /// <summary>
        /// A write reply echoes the 8-byte request.
        /// </summary>
        private const int WRITE_REPLY_LENGTH = 8;
        /// <summary>
        /// A reply of a few bytes at 9600 baud takes under 10 ms; a silent device fails after this.
        /// </summary>
        private const int TIMEOUT_MS = 250;
        #endregion

        #region Fields
        private readonly SerialPort _SerialPort;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of the <see cref="ModbusRtuMaster"/> class.
        /// </summary>
        /// <param name="comport">The com port number.</param>
        internal ModbusRtuMaster(byte comport)
        {
            _SerialPort = new SerialPort($"COM{comport}", 9600, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = TIMEOUT_MS,
                WriteTimeout = TIMEOUT_MS
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads one holding register (function 03).
        /// </summary>
        /// <returns>True when a valid reply was received; otherwise false.</returns>
        internal bool ReadHoldingRegister(byte slaveAddress, ushort register, out ushort value)
        {
            var reply = Transact(BuildReadHoldingRegisterRequest(slaveAddress, register), READ_REPLY_LENGTH);
            value = 0;
            return reply != null && TryParseReadHoldingRegisterReply(reply, slaveAddress, out value);
        }

        /// <summary>
        /// Writes one holding register (function 06).
        /// </summary>
        /// <returns>True when the device echoed the request; otherwise false.</returns>
        internal bool WriteSingleRegister(byte slaveAddress, ushort register, ushort value)
        {
            var request = BuildWriteSingleRegisterRequest(slaveAddress, register, value);
            var reply = Transact(request, WRITE_REPLY_LENGTH);
            return reply != null && reply.SequenceEqual(request);
        }

        /// <summary>
        /// Sends a request and reads its reply. Every failure (port missing, busy or gone, no or
        /// short reply) gives null; no exception leaves this method.
        /// </summary>
        private byte[] Transact(byte[] request, int replyLength)
        {
            try
            {
                if (!Open()) { return null; }

                _SerialPort.DiscardInBuffer();
                _SerialPort.Write(request, 0, request.Length);
                return ReadReply(replyLength);
            }
            catch (TimeoutException)
            {
                // No or short reply: the port stays open for the next request.
                return null;
            }
            catch (Exception)
            {
                // The port failed (unplugged, taken by another program): close it so the next
                // request opens it again.
                Close();
                return null;
            }
        }

        /// <summary>
        /// Opens the port if it is listed and not already open.
        /// </summary>
        private bool Open()
        {
            if (_SerialPort.IsOpen) { return true; }

            if (!SerialPort.GetPortNames().Contains(_SerialPort.PortName)) { return false; }

            _SerialPort.Open();
            return true;
        }

        private void Close()
        {
            try
            {
                if (_SerialPort.IsOpen) { _SerialPort.Close(); }
            }
            catch (Exception)
            {
                // Nothing more can be done with a failed port; the next Open tries again.
            }
        }

        /// <summary>
        /// Reads a reply of the expected length, or the shorter exception reply when the function
        /// code carries the exception flag. Throws TimeoutException when the device goes silent.
        /// </summary>
        private byte[] ReadReply(int replyLength)
        {
            var reply = new byte[replyLength];
            var count = 0;
            while (count < replyLength)
            {
                count += _SerialPort.Read(reply, count, replyLength - count);

                if (count >= 2 && (reply[1] & EXCEPTION_FLAG) != 0)
                {
                    replyLength = EXCEPTION_REPLY_LENGTH;
                }
            }
            return reply.Take(replyLength).ToArray();
        }
        #endregion

        #region Frames
        /// <summary>
        /// Builds a function 03 request for one register: slave, 03, register (high, low),
        /// quantity 1 (high, low), CRC (low, high).
        /// </summary>
        internal static byte[] BuildReadHoldingRegisterRequest(byte slaveAddress, ushort register)
        {
            return AppendCrc(new byte[] { slaveAddress, READ_HOLDING_REGISTERS, (byte)(register >> 8), (byte)register, 0, 1 });
        }

        /// <summary>
        /// Builds a function 06 request: slave, 06, register (high, low), value (high, low), CRC
        /// (low, high).
        /// </summary>
        internal static byte[] BuildWriteSingleRegisterRequest(byte slaveAddress, ushort register, ushort value)
        {
            return AppendCrc(new byte[] { slaveAddress, WRITE_SINGLE_REGISTER, (byte)(register >> 8), (byte)register, (byte)(value >> 8), (byte)value });
        }

        /// <summary>
        /// Reads the register value from a function 03 reply for one register. False for a reply
        /// from another slave, an exception reply, a wrong byte count or a bad CRC.
        /// </summary>
        internal static bool TryParseReadHoldingRegisterReply(byte[] reply, byte slaveAddress, out ushort value)
        {
            value = 0;
            if (reply.Length != READ_REPLY_LENGTH || !HasValidCrc(reply)) { return false; }
            if (reply[0] != slaveAddress || reply[1] != READ_HOLDING_REGISTERS || reply[2] != 2) { return false; }

            value = (ushort)((reply[3] << 8) | reply[4]);
            return true;
        }

        /// <summary>
        /// The Modbus CRC-16 (polynomial 0xA001 reflected, initial value 0xFFFF) of the first
        /// <paramref name="length"/> bytes.
        /// </summary>
        internal static ushort ComputeCrc(byte[] frame, int length)
        {
            ushort crc = 0xFFFF;
            for (var i = 0; i < length; i++)
            {
                crc ^= frame[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// True when the last two bytes are the CRC (low byte first) of the bytes before them.
        /// </summary>
        private static bool HasValidCrc(byte[] frame)
        {
            var crc = ComputeCrc(frame, frame.Length - 2);
            return frame[frame.Length - 2] == (byte)crc && frame[frame.Length - 1] == (byte)(crc >> 8);
        }

        /// <summary>
        /// Returns the frame with its CRC appended, low byte first.
        /// </summary>
        private static byte[] AppendCrc(byte[] body)
        {
            var crc = ComputeCrc(body, body.Length);
            return body.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }
        #endregion
    }
}
