/*
 * Extension and static helpers that coerce loosely typed values to numbers, booleans and strings,
 * returning a caller-supplied default instead of throwing. They also do small numeric conversions
 * for percentages, decibels and stepped slider values. The numeric To* methods all work the same
 * way: the object is concatenated with an empty string, so null becomes "" and fails to parse, and
 * the text is then parsed with the current culture's rules. GetDecimalDigits relies on
 * GetDecimalPoint, which asks the operating system for the locale's separator, and objects reach
 * JSON and bytes through Encryption.Serialize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;

namespace AppHelper
{
    /// <summary>
    /// 数据类型转换(包含数值单位换算)
    /// </summary>
    public static class DataConvertHelper
    {
        /// <summary>
        /// Win32 locale query imported from kernel32. It writes the requested locale item into the
        /// StringBuilder, whose capacity is passed as the buffer length.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetLocaleInfo(int d, int s, StringBuilder k, int dd);
        /// <summary>
        /// 根据系统区域获取小数点符号,英文系统一般为 '.'
        /// </summary>
        public static char GetDecimalPoint()
        {
            StringBuilder b = new StringBuilder(2);
            // The current culture's LCID selects the locale, and only the first character written
            // is used as the separator.
            GetLocaleInfo((int)System.Globalization.CultureInfo.CurrentCulture.LCID, 0xE, b, b.Capacity);
            return b.ToString()[0];
        }
        /// <summary>
        /// 获取数的小数位数，对于空值或者非法字符串，返回0
        /// </summary>
        public static int GetDecimalDigits(this double num)
        {
            int decimaldigits = 0;
            if (string.IsNullOrEmpty(num + ""))
                return decimaldigits;
            string str = num + "";
            if (str.StartsWith("."))
                str = "0" + str;
            string dot = GetDecimalPoint().ToString();
            // Only plain digit forms pass the pattern. Exponent output such as 1E-05 does not
            // match and yields 0 digits.
            string numregex = @"^[-+]?(\d+" + dot + @"?\d+|\d|" + dot + @"\d+)$";
            if (!Regex.IsMatch(str, numregex))
                return decimaldigits;
            if (str.Contains(dot))
                decimaldigits = str.Length - 1 - str.IndexOf(dot);
            return decimaldigits;
        }

        /// <summary>
        /// 对象按格式转字符串
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="format">格式化,默认"{0}"</param>
        /// <param name="def">默认(转换错误时候返回的默认值),默认空</param>
        public static string ToString(this object obj, string format = "{0}", string def = "")
        {
            try
            {
                // For example, format "{0:F2}" with 3.14159 gives "3.14". A malformed format
                // string throws FormatException, and def is returned instead. Because the method
                // is named ToString, a call with no arguments binds to object.ToString; this
                // extension is used only when format or def is passed.
                return string.Format(format, obj);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Msg=" + ex.Message);
                return def;
            }
        }
        /// <summary>
        /// 对象转json
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ToJson(object obj)
        {
            return Encryption.Serialize(obj);
        }
        public static byte[] ObjectToByte(object obj)
        {
            try
            {
                // Any serialization or encoding failure yields null rather than an exception.
                string str = ToJson(obj);
                byte[] bytedata = Encoding.UTF8.GetBytes(str);
                return bytedata;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 对象转换为布尔
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        public static bool ToBoolean(this object obj, bool def = false)
        {
            // Only these six exact spellings are recognised. "TRUE", "yes" or null fall through to
            // def.
            switch (obj + "")
            {
                case "true":
                case "True":
                case "1":
                    return true;
                case "false":
                case "False":
                case "0":
                    return false;
            }
            return def;
        }

        /// <summary>
        /// 将实际单位转换为百分比文本值
        /// </summary>
        /// <param name="currentV">实际值</param>
        /// <param name="realMax">实际最大值</param>
        /// <param name="realMin">实际最小值</param>
        public static double GainConvertToText(double currentV, double realMax, double realMin)
        {
            // Maps currentV linearly onto 0 to 100, and equal bounds return 0 instead of dividing
            // by zero. Example: min -20, max 20, value 0 gives 20*100/40 = 50.
            if (realMax == realMin)
                return 0;
            return (currentV - realMin) * 100 / (realMax - realMin);//实际值换成文本值显示
        }
        /// <summary>
        /// 将文本值转换为滑块显示单位
        /// </summary>
        /// <param name="currentV">现实值</param>
        /// <param name="realMax">实际最大值</param>
        /// <param name="realMin">实际最小值</param>
        public static double GainConvertToSlider(double currentV, double realMax, double realMin)
        {
            // Inverse of GainConvertToText: 50 with min -20 and max 20 gives -20 + 40*50/100 = 0.
            // Inputs outside 0 to 100 map beyond the bounds.
            return realMin + (realMax - realMin) * currentV / 100;
        }

        /// <summary>
        /// 对象转换为32位整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static int ToInt32(this object obj, int def = 0)
        {
            int result;
            // Null becomes "", and decimal text such as "1.5" or out-of-range text fails, so all
            // of these return def. The same holds for each integer converter below; for example,
            // "300" through ToByte returns def.
            return int.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为32位无符整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static uint ToUint32(this object obj, uint def = 0)
        {
            uint result;
            return uint.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为64位整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static long ToLong(this object obj, long def = 0)
        {
            long result;
            return long.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为64位无符整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static ulong ToULong(this object obj, ulong def = 0)
        {
            ulong result;
            return ulong.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为8位无符整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static byte ToByte(this object obj, byte def = 0)
        {
            byte result;
            return byte.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为8位整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static sbyte ToSbyte(this object obj, sbyte def = 0)
        {
            sbyte result;
            return sbyte.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为16位整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static short ToInt16(this object obj, short def = 0)
        {
            short result;
            return short.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为16位无符整数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static ushort ToUint16(this object obj, ushort def = 0)
        {
            ushort result;
            return ushort.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为双精度浮点
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static double ToDouble(this object obj, double def = 0.00d)
        {
            double result;
            // The text is parsed with the current culture, so whether "1,5" or "1.5" is accepted
            // depends on the locale.
            return double.TryParse(obj + "", out result) ? result : def;
        }


        /// <summary>
        /// 对象转换为高精度十进制数
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static decimal ToDecimal(this object obj, decimal def = 0.00M)
        {
            decimal result;
            return decimal.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 对象转换为32位浮点
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="def">默认值</param>
        /// <returns></returns>
        public static float ToFloat(this object obj, float def = 0.00F)
        {
            float result;
            return float.TryParse(obj + "", out result) ? result : def;
        }
        /// <summary>
        /// 数据行转换器
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static T ToObject<T>(this DataRow dr) where T : new()
        {
            List<string> fields = new List<string>();
            foreach (DataColumn item in dr.Table.Columns)
            {
                fields.Add(item.ColumnName);
            }
            var model = new T();
            return model;
        }
        /// <summary>
        /// 创建Xml
        /// </summary>
        /// <param name="rootName"></param>
        /// <param name="root"></param>
        /// <returns></returns>
        public static XmlDocument CreateXml(string rootName, out XmlElement root)
        {
            XmlDocument doc = new XmlDocument();
            // The declaration is appended first because it must precede every other node. The
            // document allows only one root element, which the caller fills through the out
            // parameter.
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(declaration);

            XmlComment comment = doc.CreateComment("version 1.0.0");
            doc.AppendChild(comment);


            root = doc.CreateElement(rootName);
            doc.AppendChild(root);
            return doc;
        }
        /// <summary>
        /// 基于满度值的音量换算
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double Vol2dB(double val)
        {
            // Computes 20 times log10(val times 10), rounded to one decimal: 0.1 gives 0 dB and 1
            // gives 20 dB. Zero gives negative infinity, and negative input gives NaN.
            return Math.Round(20 * Math.Log10(val *10), 1);
        }

        /// <summary>
        /// 基于满度18dB的dB换算
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double dB2Vol(double val)
        {
            // Inverse of Vol2dB: 20 dB gives 10 to the power 1, which is 10, and dividing by 10
            // gives 1.0. 0 dB gives 0.1. Rounding to three places happens before the division.
            return Math.Round(Math.Pow(10, val / 20), 3) / 10.0;
        }

        public static double matchStep(double minvalue, double maxvalue, double step, double val)
        {
            // The fractional part is dropped first, so snapping works on whole numbers only.
            double metersvalue = Math.Floor(val);
            //将实际值替换为步进值整数倍
            double mod = ((metersvalue % step) + step) % step;
            if (mod != 0)
            {
                // Snaps to the nearer multiple of step, with ties going down. With step 5, 12
                // becomes 10, 13 becomes 15 and -7 becomes -5.
                if (Math.Abs(0 - mod) > Math.Abs(step - mod))
                {
                    metersvalue += (step - mod);
                }
                else
                {
                    metersvalue = metersvalue - mod;
                }
            }
            // Clamping runs after snapping, so a bound that is not a multiple of step can be
            // returned as it is.
            if (metersvalue < minvalue)
            {
                metersvalue = minvalue;
            }
            if (metersvalue > maxvalue)
            {
                metersvalue = maxvalue;
            }
            return metersvalue;
        }
        /// <summary>
        /// 限制值范围
        /// </summary>
        /// <param name="value">原始值</param>
        /// <param name="minimum">最小值</param>
        /// <param name="maximum">最大值</param>
        /// <returns>限制后的值</returns>
        public static double LimitValue(double value, double minimum, double maximum)
        {
            // The minimum is checked first, so if minimum exceeds maximum, every value returns
            // either minimum or maximum.
            if (value < minimum)
                return minimum;
            if (value > maximum)
                return maximum;
            return value;
        }
    }
}
