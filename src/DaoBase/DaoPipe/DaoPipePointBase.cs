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
        public abstract long AddData(EntPipePoint entPipePoint);
        public abstract int AddData(List<EntPipePoint> entPipePoints);
        #endregion

        #region 删除管点数据
        public abstract bool DeleteData(string strExpNum, long logId);
        public abstract bool DeleteData(EntPipePoint entPipePoint);
        public abstract int DeleteData(List<EntPipePoint> entPipePoints);
        #endregion

        #region 获取管点数据
        public abstract EntPipePoint GetData(long longId);
        public abstract List<EntPipePoint> GetData(string strExpNum);
        public abstract List<EntPipePoint> GetData();
        public abstract List<EntPipePoint> GetDataHasWhere(string strWhereText);
        public abstract List<EntPipePoint> GetDataFromPsCheQi();
        #endregion

        #region 修改管点数据
        public abstract int ModifyExpNum(string strExpNum, long logId);
        public abstract int ModifyPipePointValue(string strKey, object objValue, string strExpNum, long logId);
        public abstract int ModifyPipePointValue(Dictionary<string, object> dicUpdateValue, string strExpNum, long logId);
        public abstract int UpdateWellDepth();
        public abstract int ModifyData(EntPipePoint entPipePoint);
        public abstract int ModifyData(EntPipePoint entPipePoint, string strExpNum, long logId);
        public abstract int ModifyData(List<EntPipePoint> entPipePoints);
        public abstract int UpdateExpNumCoordinate(List<EntPipePoint> entPipePoints);
        public abstract int UpdateMapNumCoordinate(List<EntPipePoint> entPipePoints);
        public abstract int UpdateExplainCoordinate(List<EntPipePoint> entPipePoints);
        public abstract int UpdatePsCheQiCoordinateAndDirection(List<EntPipePoint> entPipePoints);
        #endregion

        #region 判断管点数据
        public abstract long IsHasPoint(string strExpNum);
        public abstract bool IsHasPoint(string strExpNum, long logId);
        public abstract int GetExpNumPipeNum(string strExpNum);
        public abstract List<string> GetDistinctMapName();
        public abstract List<string> GetDistinctPipeType(string strMapName = "");
        #endregion
    }
}
