using System.Collections.Generic;
using Com.Entity;

namespace DaoBase
{
    /// <summary>
    /// 冗余坐标数据访问抽象类
    /// </summary>
    public abstract class DaoCoordinatetBase
    {
        /// <summary>
        /// 冗余坐标写入数据库
        /// </summary>
        public abstract void WriteCoordinateToDB(List<EntCoordinate> coordinates);

        /// <summary>
        /// 冗余坐标导入点表
        /// </summary>
        /// <returns>写入行数</returns>
        public abstract int CoordinatetDataToPointTable();

        /// <summary>
        /// 读取未加入点表的冗余坐标
        /// </summary>
        public abstract List<EntCoordinate> ReaderCoordinateNoPoint();
    }
}
