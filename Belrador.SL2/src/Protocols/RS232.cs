using Belrador.Logging;
using Belrador.SL2.Constants;

using System;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;

namespace Belrador.SL2.Protocols
{
    /// <summary>
    /// A class to communicate to a device.
    /// </summary>
    internal class RS232 : IDisposable
    {

        #region Constants
        /// <summary>
        /// The Carriage Return character.
        /// </summary>
        private const byte CARRIAGE_RETURN = 13;
        #endregion

        #region Fields
        /// <summary>
        /// Always 32 bytes, matching the fixed reply length read from the device.
        /// </summary>
        private byte[] _Input;
        /// <summary>
        /// Always 16 bytes; byte 0 is the board address and byte 15 is a carriage return set by
        /// LoadDefaults.
        /// </summary>
        private byte[] _Output;
        private SerialPort _SerialPort;
        private readonly string _LogDirectory;
        private readonly bool _IsTestMode;
        private readonly string _LogFileName;
        private readonly TestingInputBuffers _TestingInput = new TestingInputBuffers();
        private string _CommunicationErrorMessage;
        /// <summary>
        /// Set by Open when the port name is not listed; Read and Write then return false without
        /// touching the port.
        /// </summary>
        private bool _ComportNotFound;
        private bool _Disposed;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of the <see cref="RS232"/> class.
        /// </summary>
        /// <param name="boardNumber">The board number this instance is tied to.</param>
        /// <param name="comport">The com port number to attempt communication on.</param>
        /// <param name="logDirectory">The directory where the error log will be written to.  Default value is "C:\SmartLabs\Data\ErrorLogs"</param>
        /// <param name="isTestMode">Indicates this instance should operate in test mode.</param>
        internal RS232(byte boardNumber, byte comport, string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\", bool isTestMode = false)
        {

            // The board number cannot be greater than 31.
            //
            if (boardNumber > 31) { throw new ArgumentOutOfRangeException(nameof(boardNumber), "Board numbers above 31 are invalid"); }
            //

            // Store a copy of all the given arguments.
            //
            BoardNumber = boardNumber;
            // Comport 0 is treated as "not configured": Open, Read and Write all return false for
            // it.
            Comport = comport;
            _LogDirectory = logDirectory;
            // One log file per board, for example board 3 logs to "Board3RS232".
            _LogFileName = $"Board{BoardNumber}RS232";
            _IsTestMode = isTestMode;
            //

            // Initalize all the fields used in this class.
            //
            Initalize();
            //
        }
        #endregion

        #region Properties
        /// <summary>
        /// The current board number.
        /// </summary>
        public byte BoardNumber
        {
            // Validated to 0..31 in the constructor; the device may also answer as BoardNumber +
            // 64, for example 5 or 69.
            get;
        }

        /// <summary>
        /// The current comport number.
        /// </summary>
        public byte Comport
        {
            get;
        }

        /// <summary>
        /// Gets the board number reported by the device currently connected.
        /// </summary>
        internal byte ReportedBoardNumber
        {
            // Set from the first byte of every complete reply, even when it does not match
            // BoardNumber.
            get;
            private set;
        }

        /// <summary>
        /// Represents the current error message that get provided upon an exception.
        /// </summary>
        internal string CommunicationErrorMessage
        {
            get { return _CommunicationErrorMessage; }

            // Only a change of message is logged, so a repeated failure writes one entry; setting
            // string.Empty resets it so the next error is logged again.
            private set
            {
                // Store if the new value is different than the old value.
                // A new error message would be of more interest than the same
                // error message occuring again.
                var changed = value != _CommunicationErrorMessage;

                // Store the value.
                _CommunicationErrorMessage = value;

                // If things have changed, log it.
                if (changed)
                {
                    // Empty or whitespace messages are skipped by WriteToLog, so clearing the
                    // error writes nothing.
                    WriteToLog(value);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a copy of the input bytes.
        /// </summary>
        /// <returns>An array of <see cref="byte"/>s.</returns>
        internal byte[] GetInput()
        {
            // Return that value.
            return _Input;
            //
        }

        /// <summary>
        /// Attempts to close then reopen a connection to the com port.
        /// </summary>
        /// <returns>True if the recovery process was indeed successful.</returns>
        internal bool RetryConnection()
        {
            // First close the port.
            Close();

            // Waits for the port to close.
            Task.Delay(200).Wait();
            //

            // Returns if the port is now open.
            return Open();
            //
        }

        /// <summary>
        /// Writes the message given to an error log.
        /// </summary>
        /// <param name="message">The message to be stored.</param>
        private void WriteToLog(string message)
        {
            // If the message is empty, return.
            //
            if (string.IsNullOrWhiteSpace(message)) { return; }
            //

            // Write it to an error log.
            //
            DebugLog.WriteToLog(_LogDirectory, message, fileName: _LogFileName, logTime: false);
            //
        }

        /// <summary>
        /// Writes the exception to an error log.
        /// </summary>
        /// <param name="ex">The exception to be stored.</param>
        private void WriteToLog(Exception ex)
        {
            // If the message is empty, return.
            //
            if (ex == null) { return; }
            //

            // Write it to an error log.
            //
            DebugLog.WriteToLog(_LogDirectory, ex, fileName: _LogFileName);
            //
        }

        #region Serial Port Methods
        /// <summary>
        /// Attempts to open the com port with the given settings.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        internal bool Open()
        {
            // Every failure is reported by return value and CommunicationErrorMessage; no
            // exception leaves this method.
            try
            {
                // format the comport name for verification and port access.
                //
                string portName = $"COM{Comport}";

                // if the comport name is default return.
                if (Comport == 0) { return false; }

                // If not, proceed.
                //
                if (SerialPort.GetPortNames().Contains(portName))
                {
                    // Cleared on success so a port that reappears can be read again after
                    // RetryConnection.
                    _ComportNotFound = false;

                    // Store the com port name to the class.
                    _SerialPort.PortName = portName;

                    // Attempt to open the port
                    _SerialPort.BaudRate = 9600;
                    // Fixed 9600 baud, 8 data bits, no parity, one stop bit.
                    _SerialPort.Parity = Parity.None;
                    _SerialPort.DataBits = 8;
                    _SerialPort.StopBits = StopBits.One;
                    // Settings must be applied before Open; the buffers are discarded afterwards
                    // so stale bytes are not taken as a reply.
                    _SerialPort.Open();

                    // Clear the buffers
                    _SerialPort.DiscardInBuffer();
                    // The threshold below only affects the DataReceived event; Read polls
                    // BytesToRead itself.
                    _SerialPort.DiscardOutBuffer();

                    // Setup the received bytes event to fire after 32 bytes.
                    _SerialPort.ReceivedBytesThreshold = InternalConstants.SL2_INPUT_BUFFER_SIZE;

                    // If the port opened then signal it.
                    return true;
                }

                // A missing port is remembered so later reads and writes fail fast instead of
                // throwing.
                _ComportNotFound = true;
                CommunicationErrorMessage = $"COM{Comport} was not found";
                // The message is logged once per change through the CommunicationErrorMessage
                // setter.
                return false;
            }
            catch (Exception ex)
            {
                // Store the error message for human readable purposes.
                CommunicationErrorMessage = ex.Message;
                // The exception is logged in full in addition to its message.
                WriteToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Closes the current serial port.
        /// </summary>
        internal void Close()
        {
            // Ensure we have an existing serial port to use.
            if (_SerialPort == null) { return; }

            // Attempt to close the port.
            try
            {
                // Closing is skipped for a port that is not open; errors are recorded, not thrown.
                if (_SerialPort.IsOpen)
                {
                    _SerialPort.Close();
                }
            }
            catch (Exception ex)
            {
                CommunicationErrorMessage = ex.Message;
                WriteToLog(ex);
            }
        }

        /// <summary>
        /// Reads all bytes from a device and stores them.
        /// </summary>
        /// <returns>True if successful; otherwise false.</returns>
        internal bool Read()
        {
            // Returns false on any failure; _Input keeps the previous reply unless a matching one
            // arrives.
            try
            {
                // If we are in test mode, then load the input
                // ignoring any flags.
                //

                if (_IsTestMode)
                {
                    // Test mode replaces _Input with canned data and skips every port check.
                    _TestingInput.LoadNextTestInput(_Input);
                    return true;
                }

                // If no comport is found, we cannot read.
                //
                if (_ComportNotFound) { return false; }
                //

                // if the comport name is default return.
                //
                if (Comport == 0) { return false; }
                //

                // Ensure we have a serial port to use.
                //
                if (_SerialPort == null) { return false; }
                //

                // Ensure the port is opened.
                //
                if (!_SerialPort.IsOpen) { return false; }
                //

                // If the RX buffer doesn't contain at least 32 bytes of data, return.
                //
                if (_SerialPort.BytesToRead < InternalConstants.SL2_INPUT_BUFFER_SIZE)
                {
                    // Fewer than 32 bytes is treated as no reply; partial data stays in the buffer
                    // for the next call.
                    CommunicationErrorMessage = "No response from device...";
                    return false;
                }
                //

                // Read the incoming bytes from the port.
                //
                byte[] dataFromIncommingPort = GetBytes();

                // Capture the device board number.
                byte incommingBoardNum = dataFromIncommingPort[0];
                // Recorded before validation so callers can see which board actually answered.
                ReportedBoardNumber = incommingBoardNum;
                //

                // If it doesn't match the current device, return.
                //
                if ((incommingBoardNum != BoardNumber) && (incommingBoardNum != (64 + BoardNumber)))
                {
                    // Accepts the board's own number or that number plus 64; for board 2, replies
                    // starting with 2 or 66 pass.
                    CommunicationErrorMessage = $"Device ID[{ReportedBoardNumber}] does not match expected ID[{BoardNumber}]";
                    return false;
                }
                //

                // Copy the incoming byte buffer to the instance stored buffer.
                //
                Buffer.BlockCopy(dataFromIncommingPort, 0, _Input, 0, dataFromIncommingPort.Length);
                // Clear any error message.
                CommunicationErrorMessage = string.Empty;
                //

                // Signal all went well.
                //
                return true;
                //
            }
            catch (Exception ex)
            {
                // Store the exception message for easier error messages.
                //
                CommunicationErrorMessage = ex.Message;
                // Logged in full; the message also goes to the log if it differs from the last
                // one.
                WriteToLog(ex);
                return false;
                //
            }
        }

        /// <summary>
        /// Writes a given buffer to the device.
        /// </summary>
        /// <param name="output">An array of <see cref="byte"/> that contains the bytes to be written to the device.</param>
        /// <returns>True if successful; otherwise false.</returns>
        internal bool Write(byte[] output)
        {
            // Test mode reports success without validating or copying the buffer.
            if (_IsTestMode)
            {
                return true;
            }

            // Load output with zero's to commit.
            for (var i = 0; i < InternalConstants.SL2_OUTPUT_BUFFER_SIZE; i++)
            {
                // Both loops cover all 16 bytes, so output must hold at least 16 bytes or the copy
                // throws before the try block.
                _Output[i] = 0;
            }

            // Copy incoming data to the instance variable to
            // be outputted..
            for (var i = 0; i < InternalConstants.SL2_OUTPUT_BUFFER_SIZE; i++)
            {
                // The caller's buffer replaces every byte, including the address and carriage
                // return set by LoadDefaults.
                _Output[i] = output[i];
            }

            // If no comport is found, we cannot write.
            //
            if (_ComportNotFound) { return false; }
            //

            // if the comport name is default return false.
            //
            if (Comport == 0) { return false; }
            //

            // Prepare to communicate with the com port.
            //
            try
            {
                // write to the serial port
                if (!_SerialPort.IsOpen)
                {
                    // Unlike Read, a closed port here sets a message before returning false.
                    CommunicationErrorMessage = $"Comport {Comport} is closed";
                    return false;
                }

                // ensure we're addressing the correct pcb board
                if ((_Output[0] != BoardNumber) && (_Output[0] != (BoardNumber + 64)))
                {
                    // The first byte must address this board as BoardNumber or BoardNumber + 64,
                    // otherwise nothing is sent.
                    CommunicationErrorMessage = "Could not write to device";
                    return false;
                }

                // write the 16 bytes we store to the port
                _SerialPort.Write(_Output, 0, InternalConstants.SL2_OUTPUT_BUFFER_SIZE);

                // Signal all went well.
                return true;
                //
            }
            catch (Exception ex)
            {
                // Store the exception message for easier error messages.
                //
                CommunicationErrorMessage = ex.Message;
                WriteToLog(ex);
                return false;
                //
            }
        }

        /// <summary>
        /// Reads exactly 32 bytes; if the port closes mid-read the remaining bytes stay zero.
        /// </summary>
        private byte[] GetBytes()
        {
            // Instantiate the byte array to read into.
            var t = new byte[InternalConstants.SL2_INPUT_BUFFER_SIZE];

            // Read 32 bytes from the Rx buffer.
            for (int counter = 0; counter < InternalConstants.SL2_INPUT_BUFFER_SIZE; counter++)
            {
                if (_SerialPort.IsOpen)
                {
                    // ReadByte returns an int; Convert.ToByte throws if it is -1, which the
                    // caller's catch handles.
                    t[counter] = Convert.ToByte(_SerialPort.ReadByte());
                }
            }

            // Any bytes past the 32 read are thrown away so the next Read starts on a fresh reply.
            if (_SerialPort.IsOpen)
            {
                // Clear the read buffer.
                _SerialPort.DiscardInBuffer();
                //
            }

            // Return the bytes read.
            return t;
            //
        }
        #endregion

        /// <summary>
        /// Initalizes the default properties used by this instance.
        /// </summary>
        private void Initalize()
        {
            // Instantiate the serial port.
            //
            _SerialPort = new SerialPort();
            //

            // Instantiate the buffers we'll use.
            _Input = new byte[InternalConstants.SL2_INPUT_BUFFER_SIZE];
            // Sizes here must match the 32-byte read length and the 16-byte write length used
            // elsewhere.
            _Output = new byte[InternalConstants.SL2_OUTPUT_BUFFER_SIZE];
            //

            // Load the defaults for the application.
            LoadDefaults();
            //
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Board numbers are at most 31, so BoardNumber + 64 always fits in a byte (64..95).
        /// </summary>
        private void LoadDefaults()
        {
            // Setup the output byte array buffer.
            _Output[0] = Convert.ToByte(BoardNumber + 64);
            // Byte 15 is the carriage return terminator.
            _Output[15] = CARRIAGE_RETURN;
        }

        /// <summary>
        /// The finalizer passes false, so the serial port is only disposed through an explicit
        /// Dispose.
        /// </summary>
        ~RS232()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose of the current object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally disposes any managed objects.
        /// </summary>
        /// <param name="disposing">The indicator for disposing managed objects.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) { return; }

            if (disposing)
            {
                // Disposing the SerialPort also closes it if it is open.
                _SerialPort?.Dispose();
            }
            _Disposed = true;
        }
        #endregion

    }
}
