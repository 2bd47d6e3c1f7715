/*
 * Picks a PDA pipe-line data access implementation from Com.ComApplication.SystemDataType and
 * forwards batch additions to it. The choice is made once, in the constructor, so a data type
 * changed later does not affect an existing instance. Callers can also replace the public pdaPline
 * field.
 */
using System.Collections.Generic;
using Com.Entity.PDA;
using DaoBase.DaoPDA;

namespace DaoFactory.DaoPDA
{
    /// <summary>
    /// PDA_Pline数据访问接口工厂类
    /// </summary>
    public class DaoPDAPline : DaoPDAPlineBase
    {
        /// <summary>
        /// 通用数据访问接口
        /// </summary>
        public DaoPDAPlineBase pdaPline;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoPDAPline()
        {
            // With SQLite configured, pdaPline becomes DaoSQLite.DaoPDA.DaoPDAPline. Any value
            // other than SQLite or MSAccess falls to the default branch and gets the same class.
            switch (Com.ComApplication.SystemDataType)
            {
                case Com.Enums.EDataType.SQLite:
                    pdaPline = new DaoSQLite.DaoPDA.DaoPDAPline();
                    break;
                // MSAccess creates no implementation, so pdaPline keeps its default null after
                // construction.
                case Com.Enums.EDataType.MSAccess:
                    break;
                default:
                    pdaPline = new DaoSQLite.DaoPDA.DaoPDAPline();
                    break;
            }
        }

        /// <summary>
        /// 批量转换管线数据
        /// </summary>
        /// <param name="plines">管线实体类列表</param>
        public override void AddData(List<EntPDAPline> plines)
        {
            // The list is passed on unchanged; any conversion of its entries is left to the
            // selected implementation.
            pdaPline.AddData(plines);
        }
    }
}
