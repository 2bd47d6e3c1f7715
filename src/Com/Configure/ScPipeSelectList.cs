/*
 * Reads the allowed values of pipe attributes from the ScPipeSelectList table through the shared
 * connection, and groups them by field name for one standard and one pipe type.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;

namespace Com.Configure
{
    /// <summary>
    /// 管线属性规范取值（ScPipeSelectList表）
    /// </summary>
    public class ScPipeSelectList
    {
        /// <summary>
        /// 获取某规范、某管类各字段的可选值
        /// </summary>
        /// <param name="intStandardId">规范Id</param>
        /// <param name="intPipeTypeId">管类Id</param>
        /// <param name="strFieldName">字段名，为空时取全部字段</param>
        /// <returns>字段名与可选值列表的字典</returns>
        public Dictionary<string, List<string>> GetDicPipeSelectLists(int intStandardId, int intPipeTypeId, string strFieldName)
        {
            Dictionary<string, List<string>> dicSelectLists = new Dictionary<string, List<string>>();
            // ComApplication.DataConn must already be open. A null field name is turned into ""
            // and then matches every field through the "@FieldName = ''" clause.
            var rows = ComApplication.DataConn.Query<(string FieldName, string SelectValues)>(
                "select FieldName, SelectValues from ScPipeSelectList where StandardId = @StandardId and PipeTypeId = @PipeTypeId and (@FieldName = '' or FieldName = @FieldName)",
                new { StandardId = intStandardId, PipeTypeId = intPipeTypeId, FieldName = strFieldName ?? "" });
            foreach (var row in rows)
            {
                if (!dicSelectLists.ContainsKey(row.FieldName))
                {
                    dicSelectLists[row.FieldName] = new List<string>();
                }
                // SelectValues is a comma-separated list. Each entry is trimmed and blank entries
                // are dropped, so "a, b,," yields a and b. Rows for the same field are appended to
                // one list, and duplicates are kept.
                dicSelectLists[row.FieldName].AddRange(row.SelectValues.Split(',').Select(s => s.Trim()).Where(s => s != ""));
            }
            return dicSelectLists;
        }
    }
}
