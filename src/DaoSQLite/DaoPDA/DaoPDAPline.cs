/*
 * Bulk-inserts PDA pipe lines into PDA_Pline; Dapper runs the generated insert once for each list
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
    /// PDA_Pline数据访问
    /// </summary>
    public class DaoPDAPline : DaoPDAPlineBase
    {
        /// <summary>
        /// 批量写入PDA管线
        /// </summary>
        public override void AddData(List<EntPDAPline> plines)
        {
            Transaction(tran => Conn.Execute(GetInsertSql("PDA_Pline", typeof(EntPDAPline)), plines, tran));
        }
    }
}
