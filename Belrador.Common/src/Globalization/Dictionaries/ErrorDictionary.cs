/*
 * Holds a fixed table of numbered error texts and formats them into messages that show the code.
 * Errors is filled once, from GetErrorDictionary, when the class is first used. Every formatting
 * method then looks its key up in that same shared table. Each method reads Errors with the
 * indexer, so a key that is not in the table throws KeyNotFoundException rather than returning a
 * default text. The number bands listed on GetErrorDictionary group keys by subsystem, and many
 * bands contain only a few keys.
 */
using System;
using System.Collections.Generic;

namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    ///Dictionary for Error Messages. Use the proper key that matches
    /// the error dictionary
    /// </summary>
    public static class ErrorDictionary
    {
        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>
        /// The errors.
        /// </value>
        public static Dictionary<int, string> Errors { get; } = GetErrorDictionary();

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static string GetErrorMessage(int key)
        {
            // The message layout is "Error: <key>. <text>". For example, key 3 gives "Error: 3.
            // Out of range.". A key that is not in the table throws KeyNotFoundException from the
            // indexer.
            return string.Format("Error: {0}. {1}", key, Errors[key]);
        }

        /// <summary>
        /// Gets the not communicating error message.
        /// </summary>
        /// <value>
        /// The not communicating.
        /// </value>
        public static string NotCommunicating
        {
            // The message is rebuilt on every read rather than cached, so changes made to the
            // public Errors dictionary show up here.
            get
            {
                // Key 2 is the general not-communicating text; keys 4, 5 and 8 are the versions
                // tied to specific instruments.
                return GetErrorMessage(2);
            }
        }

        /// <summary>
        /// Critical steps the exception.
        /// </summary>
        /// <value>
        /// The critical step exception.
        /// </value>
        public static string CriticalStepException
        {
            // Like NotCommunicating, the text is built on each read from the shared table.
            get
            {
                // Key 1 holds "Critical Step Exception.", so this returns "Error: 1. Critical Step
                // Exception.".
                return GetErrorMessage(1);
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="customPrefix">The custom prefix.</param>
        /// <returns></returns>
        public static string GetErrorMessage(int key, string customPrefix)
        {
            // A prefix that is null, empty or only whitespace falls back to the standard "Error"
            // prefix. Callers therefore cannot produce a message with no prefix.
            if (string.IsNullOrWhiteSpace(customPrefix))
            {
                // Delegating here keeps the fallback layout identical to the one-argument
                // overload.
                return GetErrorMessage(key);
            }
            // The custom prefix replaces only the word "Error". For example, prefix "Warning" with
            // key 2 gives "Warning: 2. Instrument is not communicating.".
            return string.Format("{0}: {1}. {2}", customPrefix, key, Errors[key]);
        }

        /// <summary>
        /// Gets the out of range error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="unitOfMeasure">The unit of measure.</param>
        /// <returns></returns>
        public static string GetRangeErrorMessage(int key, string value, string min, string max, string unitOfMeasure = "")
        {
            // Index 5, the unit, appears twice: once after the value and once after the range. For
            // example, key 3 with value "12", min "0", max "10" and unit "psi" gives "Error: 3.
            // Out of range. 12 psi Range: 0 to 10 psi". With the default empty unit, the message
            // keeps two spaces after the value and ends with a trailing space. The string overload
            // inserts the value, min and max texts exactly as given.
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Gets the out of range error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="unitOfMeasure">The unit of measure.</param>
        /// <returns></returns>
        public static string GetRangeErrorMessage(int key, int value, int min, int max, string unitOfMeasure = "")
        {
            // The integer overload uses the same layout as the string one. Each number is written
            // with its default ToString, so key 3 with 12, 0 and 10 and no unit gives "Error: 3.
            // Out of range. 12  Range: 0 to 10 ".
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Gets the out of range error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="unitOfMeasure">The unit of measure.</param>
        /// <returns></returns>
        public static string GetRangeErrorMessage(int key, double value, double min, double max, string unitOfMeasure = "")
        {
            // The doubles are formatted by string.Format under the current culture with general
            // formatting. A value such as 1.5 may therefore appear as "1,5" under a culture that
            // uses a decimal comma, and no digit rounding is applied.
            return string.Format("Error: {0}. {1} {2} {5} Range: {3} to {4} {5}", key, Errors[key], value, min, max, unitOfMeasure);
        }

        /// <summary>
        /// Gets the out of range error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="actual">The actual value.</param>
        /// <param name="setpoint">The setpoint.</param>
        /// <returns></returns>
        public static string GetSetpointErrorMessage(int key, string actual, string setpoint)
        {
            // The setpoint is placed in parentheses after the actual value. For example, key 3
            // with actual "5" and setpoint "10" gives "Error: 3. Out of range. 5 (10)". Both
            // values are inserted as given, with no unit.
            return string.Format("Error: {0}. {1} {2} ({3})", key, Errors[key], actual, setpoint);
        }

        /// <summary>
        /// Gets the error message dictionary. Error Categories:
        ///     0-99: General errors
        ///     100-199: Valco Heaters errors
        ///     200-299: Controller 7200 errors
        ///     300-399: Vacuum pump errors
        ///     400-499: Dilution and Batch Context errors
        ///     500-599: CrissCrosser errors
        ///     600-699: ValveBox errors
        ///     700-799: TD 7200 errors
        ///     1000-1999: General 7650 Controller errors
        ///     2000-2999: 7200 Instrument errors
        ///     3000-3999: Sampler 7650 Instrument errors
        ///     4000-4999: 7410 Instrument errors
        /// </summary>
        /// <returns></returns>
        private static Dictionary<int, string> GetErrorDictionary()
        {
            // The collection initializer calls Add for each entry, so a repeated key throws
            // ArgumentException while the class is being initialised. That failure surfaces as
            // TypeInitializationException on any later use of ErrorDictionary, so every new key
            // must be unique across all regions. The regions do not always follow the numeric
            // bands listed in the summary: keys 716 to 732 sit under the 7650 region, and key 206
            // sits under Valco Heaters. Key 2000 is the text used when a 7200 code has no entry of
            // its own. Several bands, such as 500 to 699 and 3000 to 3999, have no entries, so a
            // lookup of any of their codes throws.
            return new Dictionary<int, string>
            {
                {1, "Critical Step Exception." },
                {2, "Instrument is not communicating." },
                {3, "Out of range." },
                {4, "Instrument 7200 is not communicating." },
                {5, "Instrument 7650 is not communicating." },
                {6, "Invalid Configuration File Loaded" },
                {8, "Instrument 7410 is not communicating." },
                {42, "The meaning of life is 42." },
                #region General Controller Errors
                {100, "PlateHeater: Overheated. turning off zone." },
                {101, "PlateHeater: Negative temperature detected turning off zone." },
                {102, "Trap: Overheated. turning off zone." },
                {103, "Trap: Negative temperature detected turning off zone." },
                {105, "Took longer than 15 minutes to cool traps." },
                {106, "Unable to find sequence item." },
                {107, "Sequence status is incorrect." },
                {108, "Method not selected." },
                {109, "Unable to load method." },
                {110, "GC Timed Out." },
                {111, "Invalid Method Extension." },
                {112, "Inlet must be selected for sample volumes greater than zero." },
                {113, "Invalid Position." },
                {114, "Invalid Heated Sample Analysis." },
                {115, "Invalid Sample Analysis." },
                #endregion
                #region Valco Heaters Errors
                {206, "No Samples Can Be Ran" },
                #endregion
                #region 7200 Errors
                /// NOTE: 7200 Error codes will be used, however, they do not
                /// NOTE: exist in the dictionary. A constant string of 2000
                /// NOTE: will be the key for 7200 Error codes.
                #endregion
                #region Vacuum pump errors
                {300, "High Vac Pump Overheat\rSafety Tripped" },
                {301, "Possible Rough Pump Valve Leak\rSafety Tripped" },
                {302, "Low RPM Duration Exceeded\rSafety Tripped" },
                {303, "Above Max Allowed Psia\rSafety Tripped" },
                {304, "Unable to load method file" },
                {305, "A cleaning run requires at least 1 cycle" },
                #endregion Vacuum pump errors
                #region Dilution and Batch Context Errors
                {400, "Load Method or Select New Method to begin a new dilution.  The current dilution report will be lost unless saved" },
                {401, "Dilution Method - Method Channel configuration mismatch - use the update button or load a matching channel configuration" },
                {402, "Dilution Method - Current psia must be below the target psia to proceed"},
                {403, "Dilution Method - Target Final Psia must be at least 15 psia"},
                {404, "Dilution Method - Target Final Psia can be no greater than 50 psia"},
                {405, "Dilution Method - Target Psid cannot be below 0.47, increase target final psia or lower the dilution factor" },
                {406, "Dilution Method - The current method contains only diluent - use Pressurize for diluent only fills" },
                {407, "Dilution Method - Current psia must be between 5 and 15 psia to top off standard" },
                {408, "Dilution Method - Current psia must be below 1 psia for a standard dilution or between 5 and 15 psia to top off" },
                {409, "Dilution Method - Final Diluent Psid must be at least 1 psid. Increase Dilution Factor or increase Target Final Psia" },
                {410, "Flush Method - At least one channel must be selected before running a flush" },
                {411, "Flush Method - All flush durations are 0.  Input a duration greater than zero to run a flush" },
                {420, "Pressurize Method - Select a container type to continue" },
                {421, "Pressurize Method - Select how to pressurize to continue" },
                {422, "Pressurize Method = Select a factor option to continue" },
                {423, "Pressurize Method - Target Pressure must be greater than 0 psia" },
                {424, "Pressurize Method - Target Pressure for glass bottles cannot exceed 22 psia" },
                {425, "Pressurize Method - Target Pressure cannot exceed 50 psia" },
                {426, "Pressurize Method - Target Pressure must be greater than current pressure" },
                {430, "Spike Method - Select a container type to continue" },
                {431, "Spike Method - Select how to spike to continue" },
                {432, "Spike Method = Select a factor option to continue" },
                {433, "Spike Method - Target Pressure must be greater than 0 psia" },
                {434, "Spike Method - Target Pressure for glass bottles cannot exceed 22 psia" },
                {435, "Spike Method - Target Pressure cannot exceed 50 psia" },
                {436, "Spike Method - Target Pressure must be greater than current pressure" },
                {437, "Spike Method - At least one channel must be selected to continue" },
                {440, "Manual Control - At least one channel must be selected" },
                {450, "Sampler QA Method - MFC Max Flow Rate must be between 5 to 55 cc/min" },
                {499, "System - Current pressure has exceeded the maximum allowed psia.  Reduce pressure to resume operation" },
        #endregion Dilution and Batch Context Errors

        #region CrissCrosser Errors

        #endregion CrissCrosser Errors

        #region ValveBox Errors

        #endregion ValveBox Errors

        #region TD 7200 Errors
                {700, "Gripper: Overheated. turning off zone." },
                {701, "Gripper: Negative temperature detected turning off zone." },
                {702, "Transfer Line: Overheated. turning off zone." },
                {703, "Transfer Line: Negative temperature detected turning off zone." },
                {704, "Oven: Overheated. turning off zone." },
                {705, "Oven: Negative temperature detected turning off zone." },
                {706, "Chiller A: Overheated. turning off zone." },
                {707, "Chiller A: Negative temperature detected turning off zone." },
                {708, "Chiller B: Overheated. turning off zone." },
                {709, "Chiller B: Negative temperature detected turning off zone." },
                {710, "Injector: Overheated. turning off zone." },
                {711, "Injector: Negative temperature detected turning off zone." },
                {712, "Homing Failed."},
                {713, "Saving Injection Time."},
                {714, "Saving Header."},
                {715, "Saving Sample Data."},
                #endregion
                #region General 7650 Errors
                //Plate Heater
                {716, "PlateHeater: Overheated. Turning off zone." },
                {717, "PlateHeater: Negative temperature Detected Turning off zone." },
                //Dehydration Trap
                {718, "DehydrationTrap: Overheated. Turning off zone." },
                {719, "DehydrationTrap: Negative temperature Detected Turning off zone." },
                //Tenax Fan/Heater
                {720, "TenaxFan: Overheated. Turning off zone." },
                {721, "TenaxFan: Negative temperature Detected Turning off zone." },
                {722, "TenaxTrapHeater: Overheated. Turning off zone." },
                {723, "TenaxTrapHeater: Negative temperature Detected Turning off zone." },
                {724, "TransferLineToGC: Overheated. Turning off zone." },
                {725, "TransferLineToGC: Negative temperature Detected Turning off zone." },
                //Model 4800 - Dehydration Trap
                {726, "Dehydration Trap: Overheated. Turning off zone." },
                //Model 5200 - Loop Block Heater
                {727, "Loop Block: Overheated. turning off zone." },
                {728, "Loop Block: Negative temperature detected turning off zone." },
                //Model 5200 - Loop To Junction Block Heater
                {729, "Line to Junction: Overheated. turning off zone." },
                {730, "Line to Junction: Negative temperature detected turning off zone." },
                //Model 5200 - Transfer Line to 7200
                {731, "Transfer Line to 7200: Overheated. turning off zone." },
                {732, "Transfer Line to 7200: Negative temperature detected turning off zone." },
                #endregion
                #region Model 5200 (8016) - DP 7650 Errors
                {1001, "Trap 1: Overheated. turning off zone." },
                {1002, "Trap 1: Negative temperature detected turning off zone." },
                {1003, "Trap 2: Overheated. turning off zone." },
                {1004, "Trap 2: Negative temperature detected turning off zone." },
                {1005, "Trap 3: Overheated. turning off zone." },
                {1006, "Trap 3: Negative temperature detected turning off zone." },
                //Inlet To Traps
                {1007, "InletToTraps: Overheated. turning off zone." },
                {1008, "InletToTraps: Negative temperature detected turning off zone." },
                //Transfer Line To Traps
                {1009, "TransferLineToTraps: Overheated. turning off zone." },
                {1010, "TransferLineToTraps: Negative temperature detected turning off zone." },
                //Focuser
                {1011, "Focuser: Overheated. turning off zone." },
                //Loop/Valve Plate
                {1012, "LoopValvePlate: Overheated. turning off zone." },
                {1013, "LoopValvePlate: Negative temperature detected turning off zone." },
                //H1H2
                {1014, "H1H2: Overheated. turning off zone." },
                {1015, "H1H2: Negative temperature detected turning off zone." },
                {1016, "Oven required for heated analysis." },
                #endregion
                #region 7200 GC Instrument Errors
                //7200 error codes are handled differenlty, and these error
                //codes are below this region
                {2000, "7200 Error code not found." },
                {2001, "Trap 1: Overheated. Turning off zone." },
                {2002, "Trap 2: Overheated. Turning off zone." },
                {2003, "M1 BulkHead: Overheated. Turning off zone." },
                {2004, "M1 BulkHead: Negative temperature detected turning off zone." },
                {2005, "M2 BulkHead: Overheated. Turning off zone." },
                {2006, "M2 BulkHead: Negative temperature detected turning off zone." },
                {2007, "Front Rotary: Overheated. Turning off zone." },
                {2008, "Front Rotary: Negative temperature detected turning off zone." },
                {2009, "Back Rotary: Overheated. Turning off zone." },
                {2010, "Back Rotary: Negative temperature detected turning off zone." },
                {2011, "GC Transfer Line: Overheated. Turning off zone." },
                {2012, "GC Transfer Line: Negative temperature detected turning off zone." },
                {2013, "Sample Transfer Line: Overheated. Turning off zone." },
                {2014, "Sample Transfer Line: Negative temperature detected turning off zone." },
                #endregion
                #region 7410 Instrument Errors
                {4001, "Rotary Valve: Overheated.  Turning off zone" },
                {4002, "Rotary Valve: Negative temperature detected turning off zone." },
                {4003, "Transfer Line: Overheated.  Turning off zone" },
                {4004, "Transfer Line: Negative temperature detected turning off zone." },
                {4005, "Sample: Overheated.  Turning off zone" },
                {4006, "Sample: Negative temperature detected turning off zone." },
                #endregion
            };
        }
    }
}
