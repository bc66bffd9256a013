/*
 * Converts between bool and YesNoTypes for code and for WPF bindings, and maps these values to
 * text or visibility. The static helpers do the plain mapping. The bool converter calls them
 * inside a try block that traces any exception message and returns Binding.DoNothing. Each binding
 * converter returns Binding.DoNothing or a fixed fallback when its input is not of the expected
 * type.
 */
using Belrador.Common.Collections.YesNoCollection.Enum;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace Belrador.Common.Collections.YesNoCollection.Converters
{
    public static class YesNoTypesConverter
    {
        /// <summary>
        /// Only Yes gives true; No, Error and any other value give false.
        /// </summary>
        public static bool ToBoolean(YesNoTypes yesNoValue)
        {
            bool returnValue = false;
            if (yesNoValue.Equals(YesNoTypes.Yes))
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Never returns Error, because every bool maps to Yes or No.
        /// </summary>
        public static YesNoTypes ToYesNoTypes(bool boolValue)
        {
            YesNoTypes returnValue = YesNoTypes.Error;
            if (boolValue == true)
            {
                returnValue = YesNoTypes.Yes;
            }
            else
            {
                returnValue = YesNoTypes.No;
            }
            return returnValue;
        }
    }
    /// <summary>
    /// Its source side is bool and its target side is YesNoTypes.
    /// </summary>
    public class YesNoValueToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Goes from bool to YesNoTypes. Any non-bool value, including null, returns
        /// Binding.DoNothing, so the binding target keeps its current value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool
                       ? this.ConvertValue((bool)value)
                       : Binding.DoNothing;
        }

        /// <summary>
        /// Goes the reverse way, from YesNoTypes to bool, and likewise ignores input of any other
        /// type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is YesNoTypes ? this.ConvertBackValue((YesNoTypes)value) : Binding.DoNothing;
        }

        private object ConvertValue(bool boolValue)
        {
            object returnValue;
            try
            {
                returnValue = YesNoTypesConverter.ToYesNoTypes(boolValue);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                returnValue = Binding.DoNothing;
            }
            return returnValue;
        }

        private object ConvertBackValue(YesNoTypes value)
        {
            object returnValue;
            try
            {
                returnValue = YesNoTypesConverter.ToBoolean(value);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                returnValue = Binding.DoNothing;
            }
            return returnValue;
        }
    }
    public class YesNoValueToStringConverter : IValueConverter
    {
        /// <summary>
        /// True maps to "Yes" and false maps to "No"; non-bool input gives Binding.DoNothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool
                       ? this.ConvertValue((bool)value)
                       : Binding.DoNothing;
        }

        /// <summary>
        /// One way only: any attempt to write back through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private object ConvertValue(bool boolValue)
        {
            object returnValue;
            try
            {
                if (boolValue == true)
                {
                    returnValue = "Yes";
                }
                else
                {
                    returnValue = "No";
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                returnValue = Binding.DoNothing;
            }
            return returnValue;
        }
    }
    public class YesNoValueToVisibilityConverter : IValueConverter
    {
        private const string INVERSE_BOOL_LOGIC = "INVERSE";
        private const string REGULAR_BOOL_LOGIC = "REGULAR";
        /// <summary>
        /// The parameter is compared after ToUpper, so "inverse" in any case flips the mapping.
        /// Null or any other text uses the regular mapping.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string param = REGULAR_BOOL_LOGIC; //Regular logic is the method that returns visible when true to reduce unit test load.
            if (parameter != null)
            {
                param = parameter.ToString().ToUpper();
            }
            // Holds whether the inverse mapping is in force; it is not itself a visibility result.
            bool returnValueBool;
            switch (param)
            {
                case REGULAR_BOOL_LOGIC:
                    returnValueBool = false;
                    break;
                case INVERSE_BOOL_LOGIC:
                    returnValueBool = true;
                    break;
                default:
                    returnValueBool = false;
                    break;
            }

            // With the regular mapping Yes is Visible and No is Collapsed, and the inverse mapping
            // swaps them. Error, other enum values and non-YesNoTypes input always give Visible.
            if (value is YesNoTypes)
            {
                switch ((YesNoTypes)value)
                {
                    case YesNoTypes.No:
                        return returnValueBool ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    case YesNoTypes.Yes:
                        return returnValueBool ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                    default:
                        return System.Windows.Visibility.Visible;
                }
            }
            else
            {
                return System.Windows.Visibility.Visible;
            }
        } //Convert

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        } //Convert Back
    }
}
