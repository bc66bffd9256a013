/*
 * Checks the message texts built from the error and message dictionaries: the key and prefix
 * format, the range and setpoint suffixes, filling placeholders, and what happens with unknown
 * keys or wrong parameter counts.
 */
using System.Collections.Generic;
using Belrador.Common.Globalization.Dictionaries;
using Xunit;

namespace Belrador.Tests.Common
{
    public class DictionaryTests
    {
        [Fact]
        public void Error_messages_carry_their_key_and_prefix()
        {
            Assert.Equal("Error: 305. A cleaning run requires at least 1 cycle", ErrorDictionary.GetErrorMessage(305));
            Assert.Equal("Warn: 304. Unable to load method file", ErrorDictionary.GetErrorMessage(304, "Warn"));
            // A blank prefix falls back to the default "Error".
            Assert.Equal(ErrorDictionary.GetErrorMessage(304), ErrorDictionary.GetErrorMessage(304, " "));
            Assert.Throws<KeyNotFoundException>(() => ErrorDictionary.GetErrorMessage(-1));
        }

        [Fact]
        public void Range_and_setpoint_messages_show_value_and_limits()
        {
            Assert.Equal($"Error: 305. {ErrorDictionary.Errors[305]} 7 psia Range: 1 to 5 psia", ErrorDictionary.GetRangeErrorMessage(305, 7, 1, 5, "psia"));
            Assert.Equal($"Error: 304. {ErrorDictionary.Errors[304]} 150 (160)", ErrorDictionary.GetSetpointErrorMessage(304, "150", "160"));
        }

        /// <summary>
        /// Message 310 takes exactly one parameter. Null or two parameters return an error text
        /// instead of throwing. Message 301 has no placeholder, so an empty array returns it
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData(310, new object[] { 50 }, "Leak check PASSED - 50 mtorr reached")]
        [InlineData(310, null, "Message Error: No parameters provided")]
        [InlineData(310, new object[] { 50, 60 }, "Message Error: provided number of parameters does not match the expected parameters within message")]
        [InlineData(301, new object[0], "High Vac Pump Not Ready - Wait for Ready status then try again")]
        public void Messages_are_filled_only_with_the_expected_parameters(int key, object[] args, string expected)
        {
            Assert.Equal(expected, MessageDictionary.GetMessageWithProvidedParameters(key, args));
        }

        [Fact]
        public void Unknown_message_key_throws()
        {
            Assert.Throws<KeyNotFoundException>(() => MessageDictionary.GetMessage(-1));
        }
    }
}
