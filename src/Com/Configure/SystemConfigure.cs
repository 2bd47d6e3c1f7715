/*
 * Resolves pipe types from the ScPipeTypeColour table. It splits a point number into a letter
 * prefix and a number, maps the prefix to a minor type name, and tests whether a minor type
 * belongs to given major types. Each lookup queries the whole table again through
 * ComApplication.DataConn. The connection must therefore be open, and nothing is cached between
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;

namespace Com.Configure
{
    /// <summary>
    /// 系统配置：管类的判断
    /// </summary>
    public static class SystemConfigure
    {
        /// <summary>
        /// 读取全部管线类型配置
        /// </summary>
        /// <returns>管线类型列表</returns>
        public static List<ScPipeTypeColour> GetPipeTypeColours()
        {
            return ComApplication.DataConn.Query<ScPipeTypeColour>("select * from ScPipeTypeColour order by Id").ToList();
        }

        /// <summary>
        /// 将点号拆分为前缀字母和数字，如JS12拆为JS和12
        /// </summary>
        /// <param name="strExpNum">点号</param>
        /// <param name="intNumber">字母后的数字，没有时为0</param>
        /// <returns>前缀字母</returns>
        public static string SplitExpNum(string strExpNum, out int intNumber)
        {
            string strValue = strExpNum ?? "";
            // Only a leading run of letters counts as the prefix, and only digits directly after
            // it count as the number. "JS12A" gives "JS" and 12, "12" gives "" and 12, and "JS"
            // gives number 0 because TryParse fails and sets 0.
            string strCode = new string(strValue.TakeWhile(char.IsLetter).ToArray());
            string strDigits = new string(strValue.Skip(strCode.Length).TakeWhile(char.IsDigit).ToArray());
            int.TryParse(strDigits, out intNumber);
            return strCode;
        }

        /// <summary>
        /// 根据点号获取管线小类名称
        /// </summary>
        /// <param name="strExpNum">点号</param>
        /// <returns>小类名称，没有时为空</returns>
        public static string GetPipeMinTypeName(string strExpNum)
        {
            int intNumber;
            string strCode = SplitExpNum(strExpNum, out intNumber);
            // The prefix comparison ignores case, so "ys1" and "YS1" find the same row. With
            // repeated codes the lowest Id wins because of the Id ordering. " ys1" yields an empty
            // prefix because a space is not a letter.
            ScPipeTypeColour pipeType = GetPipeTypeColours().FirstOrDefault(t => string.Equals(t.Code, strCode, System.StringComparison.OrdinalIgnoreCase));
            return pipeType == null ? "" : pipeType.PipeMinTypeName;
        }

        /// <summary>
        /// 是否排水类管线
        /// </summary>
        public static bool IsDrainage(string strPipeMinType)
        {
            return IsPipeMaxType(strPipeMinType, "排水");
        }

        /// <summary>
        /// 是否电缆类管线（电力、通信）
        /// </summary>
        public static bool IsCable(string strPipeMinType)
        {
            return IsPipeMaxType(strPipeMinType, "电力", "通信");
        }

        /// <summary>
        /// 小类所属大类是否为给定大类之一
        /// </summary>
        private static bool IsPipeMaxType(string strPipeMinType, params string[] strPipeMaxTypes)
        {
            // The minor type must match exactly and is case-sensitive. The result is true if any
            // row with that minor type has one of the given major types.
            return GetPipeTypeColours().Any(t => t.PipeMinTypeName == strPipeMinType && strPipeMaxTypes.Contains(t.PipeMaxTypeName));
        }
    }
}
