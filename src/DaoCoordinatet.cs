/*
 * Chooses a coordinate adapter from ComApplication.SystemDataType in the constructor and forwards
 * every coordinate operation to it. These operations store a list of redundant coordinates, copy
 * stored coordinates into the point table and return a row count, and read back the ones not yet
 * in the point table. The daoCoordinatet field is public, so callers can reach or replace the
 * adapter directly.
 */
using System.Collections.Generic;
using Com;
using Com.Entity;
namespace DaoFactory
{
    public class DaoCoordinatet : DaoBase.DaoCoordinatetBase
    {
        /// <summary>
        /// 数据库适配器接口
        /// </summary>
        public DaoBase.DaoCoordinatetBase daoCoordinatet;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoCoordinatet()
        {
            //获取工作数据库类型
            //修改为枚举判断，确保只使用应用程序现支持的数据库类型
            switch (ComApplication.SystemDataType)
            {
                // SQLite and any type not listed both get the SQLite coordinate adapter.
                case Com.Enums.EDataType.SQLite://SQLite数据库
                    daoCoordinatet = new DaoSQLite.DaoCoordinatet();
                    break;
                case Com.Enums.EDataType.MSAccess://ACCESS数据库
                    break;
                default:
                    daoCoordinatet = new DaoSQLite.DaoCoordinatet();
                    break;
            }
        }
        #region DaoCoordinatetBase 实现
        /// <summary>
        /// 冗余坐标写入数据库
        /// 将冗余点坐标存储进redundantCoordinate表
        /// </summary>
        /// <param name="coordinates">坐标文件列表</param>
        public override void WriteCoordinateToDB(List<Com.Entity.EntCoordinate> coordinates)
        {
            // The list goes to the adapter as is. Checks on empty or null lists happen there, not
            // here.
            this.daoCoordinatet.WriteCoordinateToDB(coordinates);
        }
        /// <summary>
        /// 冗余坐标导入点表
        /// </summary>
        /// <returns>写入行数</returns>
        public override int CoordinatetDataToPointTable()
        {
            // The row count comes straight from the adapter.
            return this.daoCoordinatet.CoordinatetDataToPointTable();
        }
        /// <summary>
        /// 读取未加入点表的冗余坐标
        /// </summary>
        /// <returns></returns>
        public override List<Com.Entity.EntCoordinate> ReaderCoordinateNoPoint()
        {
            // Returns the list exactly as the adapter builds it.
            return this.daoCoordinatet.ReaderCoordinateNoPoint();
        }
        #endregion
    }
}
