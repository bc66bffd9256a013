/*
 * Stores numbered status and information texts, some of which hold composite-format placeholders
 * such as {0}. It returns each text either unchanged or with caller arguments filled in. _Messages
 * is built once from GetMessageDictionary when the class is first used, and is shared by every
 * lookup. The parameterised lookup checks that the braces and the argument count line up before
 * calling string.Format, and returns a fixed "Message Error" text when they do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Globalization.Dictionaries
{
    public static class MessageDictionary
    {
        /// <summary>
        /// The table is built at type initialisation. Because the initializer calls Add for each
        /// entry, a duplicate key throws there and makes the whole class unusable.
        /// </summary>
        private static Dictionary<int, string> _Messages = GetMessageDictionary();

        /// <summary>
        /// Gets all messages.
        /// </summary>
        /// <value>
        /// All messages.
        /// </value>
        public static Dictionary<int, string> Messages
        {
            get
            {
                return _Messages;
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static string GetMessage(int key)
        {
            // The "{0}" format returns the stored text unchanged, without filling its
            // placeholders. A key that is not in the table throws KeyNotFoundException.
            return string.Format("{0}", Messages[key]);
        }

        /// <summary>
        /// Gets the message with provided parameters.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        public static string GetMessageWithProvidedParameters(int key, params object[] args)
        {
            // A call such as GetMessageWithProvidedParameters(1) passes an empty array rather than
            // null, so this branch is reached only when null is passed explicitly.
            if (args == null)
            {
                return "Message Error: No parameters provided";
            }

            // A missing key throws here, before the try block, so that error is not turned into a
            // fallback text.
            string message = MessageDictionary.GetMessage(key);

            // The code counts brace characters, not distinct placeholders, so a text using "{0}"
            // twice expects two arguments. Key 311 has three openings and three closings, and so
            // needs three arguments.
            int countOfOpenBrackets = message.Count(c => c.Equals('{'));
            int countOfClosedBrackets = message.Count(c => c.Equals('}'));

            if (countOfOpenBrackets != countOfClosedBrackets)
            {
                return "Message Error: parameter brackets within message do not match";
            }

            // Text with no placeholders passes only with zero arguments. For example, key 1 with
            // no arguments returns "Starting...", but key 1 with one argument returns this
            // mismatch text.
            if (args.Count() != countOfOpenBrackets)
            {
                return "Message Error: provided number of parameters does not match the expected parameters within message";
            }
            try
            {
                // Key 305 with the argument 1.5 gives "...Manifold psia is above minimum threshold
                // of 1.5".
                return string.Format(message, args);
            }
            catch
            {
                // If formatting fails, the raw template is returned with its placeholders still in
                // place, instead of an exception.
                return message;
            }

        }

        /// <summary>
        /// Gets the error message dictionary.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<int, string> GetMessageDictionary()
        {
            // The \r characters inside some texts split them into two display lines. The same key
            // numbers, 301 to 305, also exist in ErrorDictionary with different texts, because the
            // two tables are separate.
            return new Dictionary<int, string>
            {
                {1, "Starting..." },
                {2, "Homing the 7650." },
                {3, "Starting Sequence." },
                {4, "Caching Data."},
                {5, "Saving Data."},
                {6, "Processing."},
                {7, "Finished."},
                {8, "Aborted."},
                {9, "Homing the 7410." },
                #region Vacuum Pump Status Messages
                {301, "High Vac Pump Not Ready - Wait for Ready status then try again"},
                {302, "High Vac Not Started During Boot-up\rInstrument is a 3100A" },
                {303, "High Vac Not Started During Boot-up\rThe start during boot-up option is currently disabled" },
                {304, "High Vac Not Started During Boot-up\rHigh Vac Pump was not running at time of boot-up" },
                {305, "High Vac Not Started During Boot-up\rManifold psia is above minimum threshold of {0}" },
                #endregion Vacuum Pump Status Messages
                #region Vacuum Pump Leak Check Status Messages
                {310, "Leak check PASSED - {0} mtorr reached" },
                {311, "Leak Check FAILED - Vacuum pressure did not reach {0} mtorr\rWhile maintaining a pressure drop of at least {1} mtorr/minute or {2} psia/minute" },
                {312, "Leak Check FAILED - Canister Port Open\rCap Off All Positions and Repeat Leakcheck" },
                #endregion Vacuum Pump Leak Check Status Messages
            };
        }
    }
}
