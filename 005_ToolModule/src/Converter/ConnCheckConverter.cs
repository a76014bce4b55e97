/*
 * Links an integer connection-type code to a group of radio buttons, one per transport, and each
 * button names its transport in the converter parameter. The codes are fixed: COM 0, USB 1, TCP 2,
 * UDP 3. Convert checks the button whose name matches the bound code. ConvertBack turns a newly
 * checked button into its code.
 */
using System;
using System.Windows.Data;

namespace ToolModule.Converter
{
    public class ConnCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool returnValue = false;
            // The value is unboxed as an int before anything else, so the source property must be
            // an int.
            int connTypeCode = (int)value;
            if (value != null)
            {
                // For example, code 2 with parameter "TCP" gives true, while the same code with
                // "COM" gives false. A parameter outside the four names leaves the button
                // unchecked.
                switch (parameter.ToString())
                {
                    case "COM":
                        returnValue = (connTypeCode == 0) ? true : false;
                        break;
                    case "USB":
                        returnValue = (connTypeCode == 1) ? true : false;
                        break;
                    case "TCP":
                        returnValue = (connTypeCode == 2) ? true : false;
                        break;
                    case "UDP":
                        returnValue = (connTypeCode == 3) ? true : false;
                        break;
                    default:
                        break;

                }
            }
            return returnValue;
        }

        /// <summary>
        /// The returned code depends only on the parameter, so each checked radio button writes back
        /// its own code and an unchecked one writes back nothing. An unknown name gives 0.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int returnValue = 0;
            bool result = (bool)value;
            if (!result)
                return Binding.DoNothing;
            if (value != null)
            {
                switch (parameter.ToString())
                {
                    case "COM":
                        returnValue = 0;
                        break;
                    case "USB":
                        returnValue = 1;

                        break;
                    case "TCP":
                        returnValue = 2;

                        break;
                    case "UDP":
                        returnValue = 3;
                        break;
                    default:
                        break;

                }
            }
            return returnValue;
        }
    }
}
