using System.Collections.Generic;
using Com.Entity.PDA;

namespace DaoBase.DaoPDA
{
    /// <summary>
    /// PDA_Point数据访问抽象类
    /// </summary>
    public abstract class DaoPDAPointBase
    {
        /// <summary>
        /// 批量转换管点数据
        /// </summary>
        public abstract void AddData(List<EntPDAPoint> points);
    }
}
