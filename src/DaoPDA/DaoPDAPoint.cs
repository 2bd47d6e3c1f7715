/*
 * Picks a PDA pipe-point data access implementation from Com.ComApplication.SystemDataType and
 * forwards batch additions to it. The data type is read only in the constructor, so later changes
 * need a new instance. The public pdaPoint field can be replaced by callers.
 */
using System.Collections.Generic;
using Com.Entity.PDA;
using DaoBase.DaoPDA;

namespace DaoFactory.DaoPDA
{
    /// <summary>
    /// PDA_Point数据访问接口工厂类
    /// </summary>
    public class DaoPDAPoint : DaoPDAPointBase
    {
        /// <summary>
        /// 通用数据访问接口
        /// </summary>
        public DaoPDAPointBase pdaPoint;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoPDAPoint()
        {
            switch (Com.ComApplication.SystemDataType)
            {
                // With SQLite configured, and in the default branch for any other unlisted value,
                // pdaPoint is a DaoSQLite.DaoPDA.DaoPDAPoint.
                case Com.Enums.EDataType.SQLite:
                    pdaPoint = new DaoSQLite.DaoPDA.DaoPDAPoint();
                    break;
                // MSAccess creates no implementation, so pdaPoint stays null after construction.
                case Com.Enums.EDataType.MSAccess:
                    break;
                default:
                    pdaPoint = new DaoSQLite.DaoPDA.DaoPDAPoint();
                    break;
            }
        }

        /// <summary>
        /// 批量转换管点数据
        /// </summary>
        /// <param name="points">管点实体类列表</param>
        public override void AddData(List<EntPDAPoint> points)
        {
            // The list goes through as given; the selected implementation decides how each entry
            // is stored.
            pdaPoint.AddData(points);
        }
    }
}
