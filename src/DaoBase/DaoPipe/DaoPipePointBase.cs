using System.Collections.Generic;
using Com.Entity.Pipe;

namespace DaoBase.DaoPipe
{
    /// <summary>
    /// 管点数据访问抽象类
    /// </summary>
    public abstract class DaoPipePointBase
    {
        #region 新增管点数据
        /// <summary>
        /// 新增管点数据，返回新增记录的Id值
        /// </summary>
        public abstract long AddData(EntPipePoint entPipePoint);
        /// <summary>
        /// 批量新增管点数据，返回新增的记录数
        /// </summary>
        public abstract int AddData(List<EntPipePoint> entPipePoints);
        #endregion

        #region 删除管点数据
        /// <summary>
        /// 删除点号与Id都相符的记录
        /// </summary>
        public abstract bool DeleteData(string strExpNum, long logId);
        /// <summary>
        /// 按实体的点号与Id删除记录
        /// </summary>
        public abstract bool DeleteData(EntPipePoint entPipePoint);
        /// <summary>
        /// 批量删除记录，返回删除的记录数
        /// </summary>
        public abstract int DeleteData(List<EntPipePoint> entPipePoints);
        #endregion

        #region 获取管点数据
        /// <summary>
        /// 按Id获取记录
        /// </summary>
        public abstract EntPipePoint GetData(long longId);
        /// <summary>
        /// 按点号获取记录
        /// </summary>
        public abstract List<EntPipePoint> GetData(string strExpNum);
        /// <summary>
        /// 获取所有记录
        /// </summary>
        public abstract List<EntPipePoint> GetData();
        /// <summary>
        /// 获取符合条件语句的记录
        /// </summary>
        public abstract List<EntPipePoint> GetDataHasWhere(string strWhereText);
        /// <summary>
        /// 获取有排水流向注记的管点
        /// </summary>
        public abstract List<EntPipePoint> GetDataFromPsCheQi();
        #endregion

        #region 修改管点数据
        /// <summary>
        /// 修改管点点号，并同步修改管线端点号
        /// </summary>
        public abstract int ModifyExpNum(string strExpNum, long logId);
        /// <summary>
        /// 修改一个字段
        /// </summary>
        public abstract int ModifyPipePointValue(string strKey, object objValue, string strExpNum, long logId);
        /// <summary>
        /// 修改字典中的各字段
        /// </summary>
        public abstract int ModifyPipePointValue(Dictionary<string, object> dicUpdateValue, string strExpNum, long logId);
        /// <summary>
        /// 井深处理
        /// </summary>
        public abstract int UpdateWellDepth();
        /// <summary>
        /// 按Id修改全部字段
        /// </summary>
        public abstract int ModifyData(EntPipePoint entPipePoint);
        /// <summary>
        /// 修改点号与Id都相符的记录的全部字段
        /// </summary>
        public abstract int ModifyData(EntPipePoint entPipePoint, string strExpNum, long logId);
        /// <summary>
        /// 按Id批量修改
        /// </summary>
        public abstract int ModifyData(List<EntPipePoint> entPipePoints);
        /// <summary>
        /// 根据管点坐标修改点号注记的坐标
        /// </summary>
        public abstract int UpdateExpNumCoordinate(List<EntPipePoint> entPipePoints);
        /// <summary>
        /// 根据管点坐标修改编号注记的坐标
        /// </summary>
        public abstract int UpdateMapNumCoordinate(List<EntPipePoint> entPipePoints);
        /// <summary>
        /// 根据管点坐标修改说明注记的坐标
        /// </summary>
        public abstract int UpdateExplainCoordinate(List<EntPipePoint> entPipePoints);
        /// <summary>
        /// 根据管点坐标修改排水流向注记的坐标和方向
        /// </summary>
        public abstract int UpdatePsCheQiCoordinateAndDirection(List<EntPipePoint> entPipePoints);
        #endregion

        #region 判断管点数据
        /// <summary>
        /// 获取该点号管点的Id
        /// </summary>
        public abstract long IsHasPoint(string strExpNum);
        /// <summary>
        /// 是否有另一个管点使用该点号
        /// </summary>
        public abstract bool IsHasPoint(string strExpNum, long logId);
        /// <summary>
        /// 获取管点的管线数量
        /// </summary>
        public abstract int GetExpNumPipeNum(string strExpNum);
        /// <summary>
        /// 获取管点的图幅名称
        /// </summary>
        public abstract List<string> GetDistinctMapName();
        /// <summary>
        /// 获取管点的管线类型
        /// </summary>
        public abstract List<string> GetDistinctPipeType(string strMapName = "");
        #endregion
    }
}
