/*
 * Builds the byte frame sent to a unicard and decodes the frame it sends back. Each Process call
 * copies the input bytes and rewrites output bytes 0 to 15 from the Unicard's current settings:
 * the board and link byte, the analog outputs, solenoid and GC/MPOS bytes, the LED and valve byte,
 * four heater powers and a fixed trailer. When asked to, it then writes the handshake bits,
 * averaged thermocouple temperatures and the analog, voltage and pressure readings back onto the
 * same Unicard. The heater logic depends on state kept between calls: the five-sample averaging
 * queues and each zone's HeaterVT fields. The constructor builds the lookup tables before its
 * first Process call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.SL2.Constants;
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Lib {
    
    /// <summary>   
    /// Process raw unicard data for normalization. 
    /// </summary> 
    internal class ProcessUnicard {

        #region insane shift constants

        /// <summary>
        /// Added to the board number in output byte 0 when the link was active on the previous
        /// cycle, so board 3 is sent as 67.
        /// </summary>
        private const byte LINK_ACTIVE_BIT = 64;
        /// <summary>
        /// Written directly as the last byte of each output frame; every data byte before it is
        /// passed through Bytes.Replace with this value and 12.
        /// </summary>
        private const byte CARRIAGE_RETURN = 13;
        private const int V_OFFSET = 1750;
        private const int V_OFFSET2 = 1543;
        /// <summary>
        /// ConvertTC scales a 16-bit reading onto 0..V_SCALE: 65535 maps to 5000 and 32768 to about
        /// 2500.
        /// </summary>
        private const int V_SCALE = 5000;

        #endregion

        /// <summary>
        /// Rolling windows holding the last five converted readings of zones 1 to 4; all four are
        /// filled and trimmed together, so their counts stay equal.
        /// </summary>
        private readonly Queue<double> _H1Average;
        private readonly Queue<double> _H2Average;
        private readonly Queue<double> _H3Average;
        private readonly Queue<double> _H4Average;
        /// <summary>
        /// Private copy of the latest input frame, overwritten on every Process call.
        /// </summary>
        private byte[] _Input = new byte[InternalConstants.SL2_INPUT_BUFFER_SIZE];
        /// <summary>
        /// Indexed by MultiPositionValve; InitializeMPOS sets entries 1..16 and leaves entry 0 at
        /// 0.
        /// </summary>
        private byte[] _MPOS_WR;
        /// <summary>
        /// Reused buffer returned by GetOutput; Process rewrites it in place, so a caller holding
        /// the array sees later updates.
        /// </summary>
        private byte[] _Output = new byte[InternalConstants.SL2_OUTPUT_BUFFER_SIZE];
        /// <summary>
        /// Negative correction table read by LookupCorrection; InitializeTCCorrection fills indexes
        /// 0..200, and 201..220 stay 0.
        /// </summary>
        private readonly short[] _TC_Correction = new short[220 + 1];
        private readonly Unicard _Unicard;

        /// <summary> 
        /// Constructor
        /// </summary> 
        /// <param name="unicard"> </param> 
        public ProcessUnicard(Unicard unicard) {
            
            _Unicard = unicard;
            
            // The tables and queues must exist before the Process call below: byte 8 reads
            // _MPOS_WR, and GenerateHeaters may read the queues.
            InitializeTCCorrection();
            InitializeMPOS();
            _H1Average = new Queue<double>(5);
            _H2Average = new Queue<double>(5);
            _H3Average = new Queue<double>(5);
            _H4Average = new Queue<double>(5);
            // Passes the still-zeroed _Input as its own source and skips decoding, so only an
            // initial output frame is built from the unicard's settings.
            Process(_Input, false); // generate output data
        }

        /// <summary> 
        /// Retrieves all the output data for the unicard 
        /// </summary> 
        /// <returns> </returns> 
        internal byte[] GetOutput() {
            // Returns the live buffer, not a copy.
            return _Output;
        }

        /// <summary> 
        /// Process the inputs into the unicard 
        /// </summary> 
        /// <param name="input"> </param> 
        /// <param name="processReceivedData"> </param> 
        internal void Process(byte[] input, bool processReceivedData) {
            
            for (var i = 0; i < InternalConstants.SL2_INPUT_BUFFER_SIZE; i++) {
                _Input[i] = 0;
            }
            
            // input must hold at least SL2_INPUT_BUFFER_SIZE bytes or this loop throws
            // IndexOutOfRangeException; any extra bytes are ignored.
            for (var i = 0; i < InternalConstants.SL2_INPUT_BUFFER_SIZE; i++) {
                _Input[i] = input[i];
            }

            // add link bit to output if previous cycle had data in time
            _Output[0] = _Unicard.LinkActive
                                ? Convert.ToByte(_Unicard.BoardNumber + LINK_ACTIVE_BIT)
                                : _Unicard.BoardNumber;
            // Cleared right after being read, so byte 0 carries the link bit next time only if
            // LinkActive is set true again in between. A sum above 255 (board number over 191)
            // makes Convert.ToByte throw OverflowException.
            _Unicard.LinkActive = false; // descriminator to determine link for next cycle

            // Each analog output goes through Bytes.LimitToByte and then Bytes.Replace, so bytes 1
            // to 6 carry channels 1 to 6 in order.
            _Output[1] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut1.Value), CARRIAGE_RETURN, 12);
            _Output[2] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut2.Value), CARRIAGE_RETURN, 12);
            _Output[3] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut3.Value), CARRIAGE_RETURN, 12);
            _Output[4] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut4.Value), CARRIAGE_RETURN, 12);
            _Output[5] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut5.Value), CARRIAGE_RETURN, 12);
            _Output[6] =
                Bytes.Replace(Bytes.LimitToByte(_Unicard.AnalogOut6.Value), CARRIAGE_RETURN, 12);

            // Byte 7 carries only the solenoids; GenerateSolenoids sets its bit layout.
            _Output[7] =
                Bytes.Replace(Bytes.LimitToByte(GenerateSolenoids()), CARRIAGE_RETURN, 12);

            // IsMPOSBitsEnabled chooses the byte-8 encoding: a per-bit layout with MPOS bits, or
            // the table value minus the GC offsets.
            if (_Unicard.IsMPOSBitsEnabled) {
                _Output[8] =
                  Bytes.Replace(Bytes.LimitToByte(GenerateGCStartAndMPOSBits()), CARRIAGE_RETURN, 12);
            } else {
                _Output[8] =
                Bytes.Replace(Bytes.LimitToByte(GenerateGCStartAndMPOS()), CARRIAGE_RETURN, 12);
            }
            
            _Output[9] =
                Bytes.Replace(Bytes.LimitToByte(GenerateLEDsAndTwoPosValve()), CARRIAGE_RETURN, 12);

            // Fills bytes 10 to 13; each already goes through Bytes.Replace inside
            // GenerateHeaters.
            GenerateHeaters();

            // Bytes 14 and 15 are fixed and skip Bytes.Replace, so the frame ends with
            // CARRIAGE_RETURN.
            _Output[14] = 255;
            _Output[15] = CARRIAGE_RETURN;

            // With false, only the output frame is rebuilt; no timestamp or input value on the
            // unicard changes.
            if (processReceivedData) {
                _Unicard.LastProcess = DateTime.Now;

                // BitArray bit 0 is the least significant, so bits 6 and 7 are the 64 and 128
                // values of input byte 1.
                var handshake = new BitArray(new[] {_Input[1]});
                _Unicard.GCIn1 = GetIsGCReady(handshake[6]);
                _Unicard.GCIn2 = GetIsGCReady(handshake[7]);

                handshake = null;

                // Each thermocouple is read low byte first; zone 1 uses bytes 8-9 and zone 4 bytes
                // 2-3, so zones run opposite to byte order.
                var h1Val = ConvertTC(_Unicard.TemperatureZone1,
                                      _Input[8],
                                      _Input[9]);
                var h2Val = ConvertTC(_Unicard.TemperatureZone2,
                                      _Input[6],
                                      _Input[7]);
                var h3Val = ConvertTC(_Unicard.TemperatureZone3,
                                      _Input[4],
                                      _Input[5]);
                var h4Val = ConvertTC(_Unicard.TemperatureZone4,
                                      _Input[2],
                                      _Input[3]);

                // The four queues are enqueued and dequeued together, so checking only
                // _H1Average's count trims every window.
                _H1Average.Enqueue(h1Val);
                _H2Average.Enqueue(h2Val);
                _H3Average.Enqueue(h3Val);
                _H4Average.Enqueue(h4Val);

                // Keeps the newest five samples: after readings 10, 20, 30, 40, 50 and 60 the
                // window is 20..60 and the average is 40. Until five samples arrive, the average
                // covers fewer.
                while (_H1Average.Count > 5) {
                    _H1Average.Dequeue();
                    _H2Average.Dequeue();
                    _H3Average.Dequeue();
                    _H4Average.Dequeue();
                }
                _Unicard.TemperatureZone1.SetValue(_H1Average.Average());
                _Unicard.TemperatureZone2.SetValue(_H2Average.Average());
                _Unicard.TemperatureZone3.SetValue(_H3Average.Average());
                _Unicard.TemperatureZone4.SetValue(_H4Average.Average());


                // SetValue receives the calibrated reading; the SetRawValue calls below receive
                // the same bytes as plain counts.
                _Unicard.AnalogIn1
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn1, _Input[10],
                                            _Input[11]));
                _Unicard.AnalogIn2
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn2, _Input[12],
                                            _Input[13]));
                _Unicard.AnalogIn3
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn3, _Input[14],
                                            _Input[15]));
                _Unicard.AnalogIn4
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn4, _Input[16],
                                            _Input[17]));
                _Unicard.AnalogIn5
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn5, _Input[18],
                                            _Input[19]));
                _Unicard.AnalogIn6
                    .SetValue(ConvertAnalog(_Unicard.AnalogIn6, _Input[20],
                                            _Input[21]));

                _Unicard.AnalogIn1
                    .SetRawValue(ConvertRawValue(_Input[10], _Input[11]));
                _Unicard.AnalogIn2
                    .SetRawValue(ConvertRawValue(_Input[12], _Input[13]));
                _Unicard.AnalogIn3
                    .SetRawValue(ConvertRawValue(_Input[14], _Input[15]));
                _Unicard.AnalogIn4
                    .SetRawValue(ConvertRawValue(_Input[16], _Input[17]));
                _Unicard.AnalogIn5
                    .SetRawValue(ConvertRawValue(_Input[18], _Input[19]));
                _Unicard.AnalogIn6
                    .SetRawValue(ConvertRawValue(_Input[20], _Input[21]));

                // Voltage sensor 3 sits in bytes 22-23, ahead of sensors 1 and 2. Pressure sensors
                // get both a calibrated and a raw value; voltage sensors get only the calibrated
                // one.
                _Unicard.VoltageSensor3
                    .SetValue(ConvertAnalog(_Unicard.VoltageSensor3, _Input[22],
                                            _Input[23]));
                _Unicard.VoltageSensor1
                    .SetValue(ConvertAnalog(_Unicard.VoltageSensor1, _Input[24],
                                            _Input[25]));
                _Unicard.VoltageSensor2
                    .SetValue(ConvertAnalog(_Unicard.VoltageSensor2, _Input[26],
                                            _Input[27]));
                _Unicard.PressureSensors1
                    .SetValue(ConvertAnalog(_Unicard.PressureSensors1, _Input[28],
                                            _Input[29]));
                _Unicard.PressureSensors2
                    .SetValue(ConvertAnalog(_Unicard.PressureSensors2, _Input[30],
                                            _Input[31]));


                _Unicard.PressureSensors1
                    .SetRawValue(ConvertRawValue(_Input[28], _Input[29]));
                _Unicard.PressureSensors2
                    .SetRawValue(ConvertRawValue(_Input[30], _Input[31]));
            }
        }

        /// <summary>
        /// The count guard matters because Enumerable.Average throws InvalidOperationException on
        /// an empty queue; checking _H1Average alone works because the four queues share a count.
        /// </summary>
        private bool AreAllThermoCouplesReadingZero()
        {
            if (_H1Average.Count > 0 &&
                _H1Average.Average() == 0 &&
                _H2Average.Average() == 0 &&
                _H3Average.Average() == 0 &&
                _H4Average.Average() == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the low and high bytes and drops the low four bits by integer division: low 64,
        /// high 6 gives 1600, then 100.
        /// </summary>
        private int ConvertRawValue(
            int lowByte,
            int HiByte)
        {
            var max = (lowByte + HiByte * 256);
            return max/16;
        }

        /// <summary>
        /// Uses the same count as ConvertRawValue, then applies the gain per thousand and subtracts
        /// zero: count 100, gain 2000 and zero 5 give 195.
        /// </summary>
        private int ConvertAnalog(ICalibrationSetValue<double> item,
                                  int lowByte,
                                  int HiByte) {
            var max = (lowByte + HiByte * 256);

            return item.Gain.Value * (max/16) / 1000 - item.Zero.Value;
        }

        private double ConvertTC(
            object temperatureZone,
            int lowByte,
            int HiByte) {
           // Anything other than a TemperatureZone makes this cast throw InvalidCastException.
           var zone = (TemperatureZone)temperatureZone;

            double max = 0;
            double adj = 0;
            double adjVal = 0;


            max = (lowByte + HiByte*256);
            // Reading 65535 gives adj 5000; with gain 1000 and zero 0, adjVal is 3457 and the
            // result is 345.7. Reading 0 gives adjVal -1543, which LookupCorrection turns into
            // -2000, so the result is -200.
            adj = V_SCALE*max/65535;
            adjVal = zone.Gain.Value*(adj - V_OFFSET2)/1000 - zone.Zero.Value;

            // Non-positive values are rounded to an int and replaced by the table result, in steps
            // of 10, before the final division by ten.
            if (adjVal <= 0) {
                adjVal = LookupCorrection(Convert.ToInt32(adjVal));
            }

            return adjVal/10;
        }

        private int GenerateGCStartAndMPOS() {
           
                // Masking keeps the index in 0..31, but _MPOS_WR has only 17 entries, so
                // MultiPositionValve must map into 0..16.
                var i = _Unicard.MultiPositionValve & 31;

                int gcStartMpos = _MPOS_WR[i];

                // Subtracts 1 for GCOut1 and 2 for GCOut2: valve 1 (127) with both set gives 124.
                if (_Unicard.GCOut1 && _Unicard.GCOut2) {
                    gcStartMpos -= 3;
                }
                else if (!_Unicard.GCOut1 && _Unicard.GCOut2) {
                    gcStartMpos -= 2;
                }
                else if (_Unicard.GCOut1 && !_Unicard.GCOut2) {
                    gcStartMpos -= 1;
                }

                return gcStartMpos;
            
        }

        /// <summary> 
        /// Generate the Gc start and Mpos bits, and the inversed Mpos Bits. 
        /// </summary> 
        /// <returns> </returns> 
        private byte GenerateGCStartAndMPOSBits() {
            // Indexed without a mask, so MultiPositionValve must be within 0..16 here.
            var shiftedBits = new BitArray(new[] { _MPOS_WR[_Unicard.MultiPositionValve] });
            var gc = new BitArray(new byte[] {255});
          
            // set gc
            gc.Set(0, !_Unicard.GCOut1);
            gc.Set(1, !_Unicard.GCOut2);
            
            // set mpos bits
            gc.Set(2, shiftedBits[2]);
            gc.Set(3, shiftedBits[3]);
            gc.Set(4, shiftedBits[4]);

            // set mpos inverse bits
            gc.Set(5, _Unicard.MPOSBit3);
            gc.Set(6, _Unicard.MPOSBit2);
            gc.Set(7, _Unicard.MPOSBit1);
            
            // Bit 0 is the least significant. Valve 1 (127) with GCOut1 on, GCOut2 off and all
            // MPOS bits false sets bits 1 to 4, giving 30.
            var result = new byte[1];
            gc.CopyTo(result, 0);
            var val = result[0];
            result = null;

            return val;
        }


        /// <summary>
        /// Computes power through BitBdn.Generate. With IgnoreVT, HeaterPower is returned as is,
        /// without the VT update, offset, HeaterMax clamp or SetHeaterPower. Otherwise it stores
        /// both VTs, adds the offset, clamps to HeaterMax and records the power. A
        /// non-TemperatureZone argument throws ArgumentException.
        /// </summary>
        private byte NewGenerateHeater(object obj)
        {
            var item = obj as TemperatureZone;
            if (item != null)
            {
                var result = BitBdn.Generate(item.TemperatureZoneType, item);
                if (result.IgnoreVT)
                {
                    return result.HeaterPower;
                }

                item.HeaterVT1 = result.VT1;
                item.HeaterVT2 = result.VT2;

                var val = Bytes.LimitToByte(result.HeaterPower + item.HeaterPowerOffset);
                if (val > item.HeaterMax)
                {
                    val = item.HeaterMax;
                }

                item.SetHeaterPower(val);
                return val;
            }
            throw new ArgumentException("object must be of type TemperatureZone");
        }

        /// <summary>
        /// Chooses power by zone type: Cryo returns HeaterMax, Pid runs the zone's PID on RawValue,
        /// and Valve is fully on or off. Any other type uses the C1..C3 formula below, which also
        /// shifts the HeaterVT history.
        /// </summary>
        private byte GenerateHeater(object temperatureZone) {

            var zone = (TemperatureZone) temperatureZone;

            if (zone.TemperatureZoneType == TemperatureZoneTypes.Cryo) {
                return Bytes.LimitToByte(zone.HeaterMax);
            }
            if (zone.TemperatureZoneType == TemperatureZoneTypes.Pid) {
                zone.PID.SetPoint = zone.Setpoint;
                zone.PID.ProcessVariable = zone.RawValue;
                // Scales ControlVariable by 255/100 and clamps it to HeaterMax; the same limited
                // value is both stored and returned.
                var pidResult = (zone.PID.ControlVariable()/100)*255;
                if (pidResult > zone.HeaterMax) {
                    pidResult = zone.HeaterMax;
                }
                zone.SetHeaterPower(Bytes.LimitToByte(pidResult));
                return Bytes.LimitToByte(pidResult);
            }

            if (zone.TemperatureZoneType == TemperatureZoneTypes.Valve) {
                // Only a setpoint exactly equal to double.MaxValue opens the valve with 255; any
                // other setpoint gives 0.
                if (zone.Setpoint == double.MaxValue) {
                    return 255;
                }
                return 0;
            }

            double tDiff = 0;
            double multiplier = 0;
            double priorActual = 0;
            double bitBdnActual = 0;
            double bitBdnSetpoint = 0;
            double powerAsDouble = 0;

            tDiff = 0;

            // Values are multiplied by ten before the formula, and the sum is divided by ten after
            // it.
            multiplier = 10;

            //set value converted to temperature
            priorActual = zone.HeaterVT2*multiplier;
            bitBdnActual = zone.Value*multiplier;
            bitBdnSetpoint = zone.Setpoint*multiplier;

            // tDiff is the setpoint error, not a time span; forcing 0 to 1 keeps the C3 division
            // finite. With C3 = 1, value 90, setpoint 100 and HeaterVT2 80, the C3 term is 100/100
            // = 1 before the division by ten.
            tDiff = bitBdnSetpoint - bitBdnActual;

            if (tDiff == 0) {
                tDiff = 1;
            }

            // Example with C1 = 0, C2 = 1, C3 = 0, setpoint 100 and value 90: bitBdnSetpoint = 1000,
            // bitBdnActual = 900, and powerAsDouble = (640 + 100) / 10 = 74.
            powerAsDouble =
                (640 + zone.HeaterConfig.C1 + zone.HeaterConfig.C2*(bitBdnSetpoint - bitBdnActual) -
                 zone.HeaterConfig.C3*(bitBdnActual - priorActual)/tDiff)/multiplier;

            // The C3 term read HeaterVT2, the value from two calls back; this shift keeps that
            // spacing for the next call.
            zone.HeaterVT2 = zone.HeaterVT1;
            zone.HeaterVT1 = zone.Value;

            // The offset is added before the HeaterMax clamp, so it cannot push power above
            // HeaterMax; the lower bound is left to Bytes.LimitToByte.
            powerAsDouble += zone.HeaterPowerOffset;
            if (powerAsDouble > zone.HeaterMax) {
                powerAsDouble = zone.HeaterMax;
            }

            zone.SetHeaterPower(Bytes.LimitToByte(powerAsDouble));
            return Bytes.LimitToByte(powerAsDouble);
        }


        /// <summary>
        /// Heater bytes are zero while LastProcess is null or when all four averaged temperatures
        /// are exactly zero. Otherwise zone 4 goes to byte 10 and zone 1 to byte 13, matching the
        /// reversed input order.
        /// </summary>
        private void GenerateHeaters() {

            if (_Unicard.LastProcess == null || AreAllThermoCouplesReadingZero()) {
                _Output[10] = 0;
                _Output[11] = 0;
                _Output[12] = 0;
                _Output[13] = 0;
                return;
            }
            _Output[10] = Bytes.Replace(GenerateHeater(_Unicard.TemperatureZone4), CARRIAGE_RETURN, 12);
            _Output[11] = Bytes.Replace(GenerateHeater(_Unicard.TemperatureZone3), CARRIAGE_RETURN, 12);
            _Output[12] = Bytes.Replace(GenerateHeater(_Unicard.TemperatureZone2), CARRIAGE_RETURN, 12);
            _Output[13] = Bytes.Replace(GenerateHeater(_Unicard.TemperatureZone1), CARRIAGE_RETURN, 12);

        }

        private byte GenerateLEDsAndTwoPosValve() {
            // Starts at 255, so bits 3, 5, 6 and 7 stay set; with every input false and no
            // inversion the byte is 252.
            var ledsAndTwoPosValve = new BitArray(new byte[] {255});

            ledsAndTwoPosValve.Set(0, TwoPosValveInverseGate(_Unicard.TwoPosA));
            ledsAndTwoPosValve.Set(1, TwoPosValveInverseGate(_Unicard.TwoPosB));
            ledsAndTwoPosValve.Set(2, !_Unicard.LED2);
            ledsAndTwoPosValve.Set(4, !_Unicard.LED1);

            var result = new byte[1];
            ledsAndTwoPosValve.CopyTo(result, 0);
            var val = result[0];
            result = null;

            return val;
        }

        private byte GenerateSolenoids() {
            // Bits 0 to 3 stay set, and bits 7 down to 4 carry solenoids 1 to 4: solenoid 1 alone,
            // not inverted, gives 15 + 128 = 143.
            var solenoids = new BitArray(new byte[] {255});

            solenoids.Set(4, SolenoidInverseGate(_Unicard.Solenoid4));
            solenoids.Set(5, SolenoidInverseGate(_Unicard.Solenoid3));
            solenoids.Set(6, SolenoidInverseGate(_Unicard.Solenoid2));
            solenoids.Set(7, SolenoidInverseGate(_Unicard.Solenoid1));

            var result = new byte[1];
            solenoids.CopyTo(result, 0);
            var val = result[0];
            result = null;

            return val;
        }

        private void InitializeMPOS() {
            // With 17 entries, valves 1 to 16 index the table directly, and entry 0 stays 0.
            _MPOS_WR = new byte[17];

            _MPOS_WR[1] = 127;
            _MPOS_WR[2] = 191;
            _MPOS_WR[3] = 63;
            _MPOS_WR[4] = 223;
            _MPOS_WR[5] = 95;
            _MPOS_WR[6] = 159;
            _MPOS_WR[7] = 31;
            _MPOS_WR[8] = 239;
            _MPOS_WR[9] = 111;
            _MPOS_WR[10] = 247;
            _MPOS_WR[11] = 119;
            _MPOS_WR[12] = 183;
            _MPOS_WR[13] = 55;
            _MPOS_WR[14] = 215;
            _MPOS_WR[15] = 87;
            _MPOS_WR[16] = 151;
        }

        /// <summary>
        /// Sets every tenth entry from 0 to 200, then fills the nine between each pair with an
        /// integer step truncated toward zero. Between 0 and -96 the step is -9, giving -9, -18 ...
        /// -81, so the last filled entry can fall short of a straight line.
        /// </summary>
        private void InitializeTCCorrection() {
            short wVal = 0;
            int i = 0;
            int j = 0;

            _TC_Correction[200] = -1446;
            _TC_Correction[190] = -1404;
            _TC_Correction[180] = -1362;
            _TC_Correction[170] = -1312;
            _TC_Correction[160] = -1262;
            _TC_Correction[150] = -1204;
            _TC_Correction[140] = -1146;
            _TC_Correction[130] = -1081;
            _TC_Correction[120] = -1016;
            _TC_Correction[110] = -944;
            _TC_Correction[100] = -872;
            _TC_Correction[90] = -795;
            _TC_Correction[80] = -717;
            _TC_Correction[70] = -634;
            _TC_Correction[60] = -551;
            _TC_Correction[50] = -463;
            _TC_Correction[40] = -375;
            _TC_Correction[30] = -283;
            _TC_Correction[20] = -191;
            _TC_Correction[10] = -96;
            _TC_Correction[0] = 0;

            i = 0;

            // The last pass starts at 190 and reads entry 200, so indexes above 200 are never
            // written.
            for (i = 0; i <= 199; i += 10) {
                wVal = _TC_Correction[i];
                short step = Convert.ToInt16((_TC_Correction[i + 10] - wVal)/10);
                for (j = 1; j <= 9; j++) {
                    _TC_Correction[i + j] = Convert.ToInt16(wVal + j*step);
                }
            }
        }

        private bool GetIsGCReady(bool rawIsReady) {
            var isReady = false;

            // An Open contact reads as is, a Closed one inverted; any other (cast) value throws.
            if (_Unicard.GCReadyContactType == ContactType.Open) {
                isReady = rawIsReady;
            } else if (_Unicard.GCReadyContactType == ContactType.Closed) {
                isReady = !rawIsReady;
            } else {
                throw new NotImplementedException(
                    "Contact enumeration value has not been implemented");
            }

            // Applied after the contact type, so Closed contacts with InverseGCReady cancel out.
            if (_Unicard.InverseGCReady) {
                return !isReady;
            }

            return isReady;
        }

        /// <summary>
        /// Scans from 200 downward and returns -10 times the first index whose entry is at least
        /// the value. -100 stops at 10 (-96) and gives -100; 0 matches nothing because entry 1 is
        /// -9, so it returns 0. Values below -1446 give -2000.
        /// </summary>
        private int LookupCorrection(int lAdjustedVal) {
            var i = 200;


            if (lAdjustedVal < -1446) {
                return -2000;
            }

            double lLookupResult = 0;

            for (i = 200; i > 0; i--) {
                if (lAdjustedVal <= _TC_Correction[i]) {
                    lLookupResult = (-1*i)*10;
                    break;
                }
            }
            return Convert.ToInt32(lLookupResult);
        }

        /// <summary>
        /// Returns value XOR IsSolenoidsInversed.
        /// </summary>
        private bool SolenoidInverseGate(bool value) {
            if (!_Unicard.IsSolenoidsInversed) {
                return value;
            } else {
                if (value) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns value XOR IsTwoPosValvesInversed.
        /// </summary>
        private bool TwoPosValveInverseGate(bool value) {
            if (!_Unicard.IsTwoPosValvesInversed) {
                return value;
            } else {
                if (value) {
                    return false;
                }
                return true;
            }
        }
    }
}
