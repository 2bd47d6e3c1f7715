/*
 * Numeric parsing that does not depend on the machine's culture: "." is always the decimal
 * separator, and text that cannot be parsed becomes 0.
 */
using System.Globalization;

namespace Com.ExpandMethod
{
    /// <summary>
    /// 字符串扩展方法
    /// </summary>
    public static class StringExpand
    {
        /// <summary>
        /// 判断字符串是否为数字
        /// </summary>
        public static bool IsNumber(this string strValue)
        {
            return double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// 转换为浮点数，非数字时为0
        /// </summary>
        public static double ToDouble(this string strValue)
        {
            double dValue;
            return double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ? dValue : 0;
        }

        /// <summary>
        /// 转换为整数，非数字时为0
        /// </summary>
        public static int ToInt(this string strValue)
        {
            // Truncates toward zero: "3.9" gives 3 and "-3.9" gives −3. Exponents are accepted, so
            // "1e3" gives 1000.
            return (int)ToDouble(strValue);
        }
    }
}
