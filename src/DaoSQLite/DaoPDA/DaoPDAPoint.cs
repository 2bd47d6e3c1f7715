/*
 * Bulk-inserts PDA pipe points into PDA_Point; Dapper runs the generated insert once for each list
 * item, all inside one Transaction call.
 */
using System.Collections.Generic;
using Com.Entity.PDA;
using Dapper;
using DaoBase.DaoPDA;
using static DaoSQLite.DaoSQLiteHelper;

namespace DaoSQLite.DaoPDA
{
    /// <summary>
    /// PDA_Point数据访问
    /// </summary>
    public class DaoPDAPoint : DaoPDAPointBase
    {
        /// <summary>
        /// 批量写入PDA管点
        /// </summary>
        public override void AddData(List<EntPDAPoint> points)
        {
            Transaction(tran => Conn.Execute(GetInsertSql("PDA_Point", typeof(EntPDAPoint)), points, tran));
        }
    }
}
