/*
 * Maps bools to and from byte and double flags using extreme values of each type, and maps GCType
 * to a contact type and to a display label.
 */
using Belrador.Common.Enums;
using System;

namespace Belrador.Common.Functions.Converters
{
    public static class ConvertTo
    {
        /// <summary>
        /// Only 255 reads as true; 0, 1 or any other byte is false.
        /// </summary>
        public static bool ByteToBool(byte b)
        {
            if (b == Byte.MaxValue)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True gives 255 and false gives 0, so ByteToBool reads the result back unchanged.
        /// </summary>
        public static byte BoolToByte(bool b)
        {
            if (b == true)
            {
                return Byte.MaxValue;
            }
            return Byte.MinValue;
        }
        /// <summary>
        /// Only an exact double.MaxValue is true; any other value, including large finite ones or
        /// infinity, is false.
        /// </summary>
        public static bool DoubleToBool(double b)
        {
            if (b == double.MaxValue)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// False gives double.MinValue, the most negative double, not zero.
        /// </summary>
        public static double BoolToDouble(bool b)
        {
            if (b == true)
            {
                return double.MaxValue;
            }
            return double.MinValue;
        }
    }
    public static class GCTypeConverter
    {
        /// <summary>
        /// Four listed members, including Unknown and Open, give Open, and six, including Closed,
        /// give Closed. Any value with no case also gives Open.
        /// </summary>
        public static ContactType ConvertToContactType(GCType value)
        {
            switch (value)
            {
                case GCType.Unknown:
                case GCType.Agilent:
                case GCType.Agilent7890Or8890:
                case GCType.Open:
                    return ContactType.Open;
                case GCType.ThermoGCUltra:
                case GCType.Thermo:
                case GCType.Shimadzu:
                case GCType.Agilent5890:
                case GCType.Varian:
                case GCType.Closed:
                    return ContactType.Closed;
                default:
                    return ContactType.Open;
            }
        }

        /// <summary>
        /// Some labels differ from the member name; for example Unknown shows as "Other GC". A
        /// value with no case gives the text "Unknown".
        /// </summary>
        public static string ConvertToDisplayString(GCType value)
        {
            switch (value)
            {
                case GCType.Unknown:
                    return "Other GC";
                case GCType.Agilent5890:
                    return "Agilent 5890";
                case GCType.Agilent:
                    return "Agilent 6890";
                case GCType.Agilent7890Or8890:
                    return "Agilent 7890/8890";
                case GCType.Shimadzu:
                    return "Shimadzu";
                case GCType.Thermo:
                    return "Thermo TRACE 1310";
                case GCType.ThermoGCUltra:
                    return "Thermo GC-Ultra";
                case GCType.Varian:
                    return "Varian";
                case GCType.Open:
                    return "Generic-Contact Open";
                case GCType.Closed:
                    return "Generic-Contact Closed";
                default:
                    return "Unknown";
            }
        }
    }
}
