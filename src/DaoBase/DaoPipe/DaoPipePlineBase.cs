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
        /// <summary>
        /// 新增管线数据，返回新增记录的Id值
        /// </summary>
        public abstract long AddData(EntPipePline ent);
        /// <summary>
        /// 批量新增管线数据，返回新增的记录数
        /// </summary>
        public abstract int AddData(List<EntPipePline> plines);
        #endregion

        #region 删除管线数据
        /// <summary>
        /// 按Id删除记录
        /// </summary>
        public abstract int DeleteData(EntPipePline ent);
        /// <summary>
        /// 按Id批量删除记录
        /// </summary>
        public abstract int DeleteData(List<EntPipePline> ents);
        /// <summary>
        /// 删除起点号、终点号与Id都相符的记录
        /// </summary>
        public abstract bool DeleteData(string strBenExpNum, string strEndExpNum, long logId);
        /// <summary>
        /// 按Id删除记录
        /// </summary>
        public abstract bool DeleteData(long logId);
        #endregion

        #region 获取管线数据
        /// <summary>
        /// 按Id获取记录
        /// </summary>
        public abstract EntPipePline GetData(long longId);
        /// <summary>
        /// 获取所有记录
        /// </summary>
        public abstract List<EntPipePline> GetData();
        /// <summary>
        /// 获取符合条件语句的记录
        /// </summary>
        public abstract List<EntPipePline> GetDataHasWhere(string strWhereText);
        /// <summary>
        /// 获取有起点排水流向注记的管线
        /// </summary>
        public abstract List<EntPipePline> GetDataFromBenPsCheQi();
        /// <summary>
        /// 获取有终点排水流向注记的管线
        /// </summary>
        public abstract List<EntPipePline> GetDataFromEndPsCheQi();
        /// <summary>
        /// 获取某个管点相关的管线
        /// </summary>
        public abstract List<EntPipePline> GetPipePlineDataFromExpNum(string strExpNum);
        #endregion

        #region 修改管线数据
        /// <summary>
        /// 修改起点号、终点号与Id都相符的记录的全部字段
        /// </summary>
        public abstract bool ModifyData(EntPipePline entPipePline, string strBenExpNum, string strEndExpNum, long logId);
        /// <summary>
        /// 按Id批量修改
        /// </summary>
        public abstract int ModifyData(List<EntPipePline> ents);
        /// <summary>
        /// 修改管线表中一个字段
        /// </summary>
        public abstract int ModifyPipePlineValue(string strKey, object objValue, string strBenExpNum, string strEndExpNum, long logId);
        /// <summary>
        /// 根据管点坐标修改管线端点的坐标
        /// </summary>
        public abstract int UpdatePipePlineNoteCoordinate(List<EntPipePline> entPipePlines);
        /// <summary>
        /// 根据管线起点修改起点注记的坐标和方向
        /// </summary>
        public abstract int UpdateBenPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines);
        /// <summary>
        /// 根据管线终点修改终点注记的坐标和方向
        /// </summary>
        public abstract int UpdateEndPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines);
        #endregion

        #region 判断管线数据
        /// <summary>
        /// 是否已有连接这两个点号的管线
        /// </summary>
        public abstract bool HavePipePline(EntPipePline entPipePline);
        #endregion
    }
}
