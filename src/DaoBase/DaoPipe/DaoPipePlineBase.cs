using System.Collections.Generic;
using Com.Entity.Pipe;

namespace DaoBase.DaoPipe
{
    /// <summary>
    /// 管线数据访问抽象类
    /// </summary>
    public abstract class DaoPipePlineBase
    {
        #region 新增管线数据
        public abstract long AddData(EntPipePline ent);
        public abstract int AddData(List<EntPipePline> plines);
        #endregion

        #region 删除管线数据
        public abstract int DeleteData(EntPipePline ent);
        public abstract int DeleteData(List<EntPipePline> ents);
        public abstract bool DeleteData(string strBenExpNum, string strEndExpNum, long logId);
        public abstract bool DeleteData(long logId);
        #endregion

        #region 获取管线数据
        public abstract EntPipePline GetData(long longId);
        public abstract List<EntPipePline> GetData();
        public abstract List<EntPipePline> GetDataHasWhere(string strWhereText);
        public abstract List<EntPipePline> GetDataFromBenPsCheQi();
        public abstract List<EntPipePline> GetDataFromEndPsCheQi();
        public abstract List<EntPipePline> GetPipePlineDataFromExpNum(string strExpNum);
        #endregion

        #region 修改管线数据
        public abstract bool ModifyData(EntPipePline entPipePline, string strBenExpNum, string strEndExpNum, long logId);
        public abstract int ModifyData(List<EntPipePline> ents);
        public abstract int ModifyPipePlineValue(string strKey, object objValue, string strBenExpNum, string strEndExpNum, long logId);
        public abstract int UpdatePipePlineNoteCoordinate(List<EntPipePline> entPipePlines);
        public abstract int UpdateBenPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines);
        public abstract int UpdateEndPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines);
        #endregion

        #region 判断管线数据
        public abstract bool HavePipePline(EntPipePline entPipePline);
        #endregion
    }
}
