using System.Collections.Generic;
using Com.Entity.PDA;

namespace DaoBase.DaoPDA
{
    /// <summary>
    /// PDA_Pline数据访问抽象类
    /// </summary>
    public abstract class DaoPDAPlineBase
    {
        /// <summary>
        /// 批量转换管线数据
        /// </summary>
        public abstract void AddData(List<EntPDAPline> plines);
    }
}
