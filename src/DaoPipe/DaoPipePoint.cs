/*
 * Wraps a pipe-point data access implementation chosen from Com.ComApplication.SystemDataType. It
 * forwards each add, delete, query, modify, coordinate update and existence check to that
 * implementation, passing arguments and returning results unchanged. Every method uses only the
 * public daoPipePoint field, so the object it holds at call time handles the call. The data type
 * is read only in the constructor: changing it later has no effect on an existing instance, and a
 * new instance must be made instead. Several overloads differ only in return type meaning (Id,
 * count or bool), which callers must keep apart.
 */
using System.Collections.Generic;
using Com.Entity.Pipe;
using DaoBase.DaoPipe;

namespace DaoFactory.DaoPipe
{
    /// <summary>
    /// 管点数据访问接口工厂类
    /// </summary>
    public class DaoPipePoint : DaoPipePointBase
    {
        /// <summary>
        /// 通用数据访问接口
        /// </summary>
        public DaoPipePointBase daoPipePoint;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoPipePoint()
        {
            // The data type is read once, here. For example, with SQLite configured, daoPipePoint
            // becomes DaoSQLite.DaoPipe.DaoPipePoint and keeps that value unless a caller assigns
            // the public field.
            switch (Com.ComApplication.SystemDataType)
            {
                case Com.Enums.EDataType.SQLite:
                    daoPipePoint = new DaoSQLite.DaoPipe.DaoPipePoint();
                    break;
                // MSAccess creates no implementation, so daoPipePoint keeps its default null after
                // construction.
                case Com.Enums.EDataType.MSAccess:
                    break;
                default:
                    // Any value other than SQLite or MSAccess falls to this branch and also gets
                    // the SQLite implementation.
                    daoPipePoint = new DaoSQLite.DaoPipe.DaoPipePoint();
                    break;
            }
        }

        #region 新增管点数据

        /// <summary>
        /// 新增管点数据
        /// </summary>
        /// <param name="entPipePoint">管点实体类</param>
        /// <returns>新增记录的Id值</returns>
        public override long AddData(EntPipePoint entPipePoint)
        {
            // Returns the Id of the new record as the implementation reports it.
            return daoPipePoint.AddData(entPipePoint);
        }

        /// <summary>
        /// 新增管点数据
        /// </summary>
        /// <param name="entPipePoints">管点实体类列表</param>
        /// <returns>新增的记录数</returns>
        public override int AddData(List<EntPipePoint> entPipePoints)
        {
            // The list overload returns a count of added records, not an Id. Callers needing the
            // new Ids must use the single-entity overload.
            return daoPipePoint.AddData(entPipePoints);
        }

        #endregion

        #region 删除管点数据

        /// <summary>
        /// 用于删除数据表中的某条记录
        /// </summary>
        /// <param name="strExpNum">数据库中表达式字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>true：删除成功，false：删除失败</returns>
        public override bool DeleteData(string strExpNum, long logId)
        {
            // The row is picked by strExpNum together with logId, and both are forwarded
            // unchanged.
            return daoPipePoint.DeleteData(strExpNum, logId);
        }

        /// <summary>
        /// 用于删除数据表中的某条记录
        /// </summary>
        /// <param name="entPipePoint">管点实体类</param>
        /// <returns>true：删除成功，false：删除失败</returns>
        public override bool DeleteData(EntPipePoint entPipePoint)
        {
            // Returns bool, like the key-based overload, while the list overload below returns a
            // count.
            return daoPipePoint.DeleteData(entPipePoint);
        }

        /// <summary>
        /// 用于删除数据表中的多条记录
        /// </summary>
        /// <param name="entPipePoints">需要删除的管点记录集合</param>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(List<EntPipePoint> entPipePoints)
        {
            // Returns the number of records the implementation reports as deleted for the whole
            // list.
            return daoPipePoint.DeleteData(entPipePoints);
        }

        #endregion

        #region 获取管点数据

        /// <summary>
        /// 用于获取数据表中的某条记录
        /// </summary>
        /// <param name="longId">数据库记录Id值</param>
        /// <returns>符合条件的记录</returns>
        public override EntPipePoint GetData(long longId)
        {
            // The three GetData overloads take an Id, an ExpNum string or nothing, and each
            // forwards to the matching overload on the inner object. Only the Id version returns a
            // single entity; the others return lists.
            return daoPipePoint.GetData(longId);
        }

        /// <summary>
        /// 用于通过表达式字段获取数据表中的记录
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <returns>符合条件的记录列表</returns>
        public override List<EntPipePoint> GetData(string strExpNum)
        {
            // Returns a list rather than one entity, since the strExpNum lookup is matched by the
            // implementation and may yield several records.
            return daoPipePoint.GetData(strExpNum);
        }

        /// <summary>
        /// 用于获取数据表中的所有记录
        /// </summary>
        /// <returns>记录列表</returns>
        public override List<EntPipePoint> GetData()
        {
            // Takes no filter and returns whatever list the implementation reads for the whole
            // table.
            return daoPipePoint.GetData();
        }

        /// <summary>
        /// 用于获取数据表中指定条件的记录
        /// </summary>
        /// <param name="strWhereText">条件语句</param>
        /// <returns>记录列表</returns>
        public override List<EntPipePoint> GetDataHasWhere(string strWhereText)
        {
            // strWhereText is forwarded verbatim. The caller must write the condition in the form
            // the selected implementation expects.
            return daoPipePoint.GetDataHasWhere(strWhereText);
        }

        /// <summary>
        /// 获取数据表中的相关记录
        /// </summary>
        /// <returns>记录列表</returns>
        public override List<EntPipePoint> GetDataFromPsCheQi()
        {
            // Takes no filter; which records are related is decided entirely by the
            // implementation.
            return daoPipePoint.GetDataFromPsCheQi();
        }

        #endregion

        #region 修改管点数据

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>影响的行数</returns>
        public override int ModifyExpNum(string strExpNum, long logId)
        {
            // strExpNum here is the new value to store; logId picks the row, so the change can go
            // to a row whose current value differs.
            return daoPipePoint.ModifyExpNum(strExpNum, logId);
        }

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="strKey">将要修改的字段名</param>
        /// <param name="objValue">将要修改的字段值</param>
        /// <param name="strExpNum">数据库中表达式字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>影响的行数</returns>
        public override int ModifyPipePointValue(string strKey,
                                                  object objValue,
                                                  string strExpNum,
                                                  long logId)
        {
            // Sets a single column named by strKey. objValue travels as object, so type conversion
            // is left to the implementation. The row is picked by strExpNum and logId.
            return daoPipePoint.ModifyPipePointValue(strKey, objValue, strExpNum, logId);
        }

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="dicUpdateValue">将要修改的内容字典</param>
        /// <param name="strExpNum">数据库中表达式字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>影响的行数</returns>
        public override int ModifyPipePointValue(
            Dictionary<string, object> dicUpdateValue,
            string strExpNum,
            long logId)
        {
            // The dictionary overload passes many column/value pairs in one call. Both
            // ModifyPipePointValue overloads pick the row the same way, by strExpNum and logId.
            return daoPipePoint.ModifyPipePointValue(dicUpdateValue, strExpNum, logId);
        }

        /// <summary>
        /// 井深处理
        /// </summary>
        /// <returns>影响的行数</returns>
        public override int UpdateWellDepth()
        {
            // Takes no arguments: which rows are processed, and how, is decided by the
            // implementation, which returns the affected row count.
            return daoPipePoint.UpdateWellDepth();
        }

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="entPipePoint">管点实体类</param>
        /// <returns>影响的行数</returns>
        public override int ModifyData(EntPipePoint entPipePoint)
        {
            // This overload passes only the entity; the next one adds strExpNum and logId to pick
            // the row separately from the entity's contents.
            return daoPipePoint.ModifyData(entPipePoint);
        }

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="entPipePoint">管点实体类</param>
        /// <param name="strExpNum">数据库中表达式字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>影响的行数</returns>
        public override int ModifyData(EntPipePoint entPipePoint, string strExpNum, long logId)
        {
            // The entity carries the new values, while strExpNum and logId pick the row to change.
            return daoPipePoint.ModifyData(entPipePoint, strExpNum, logId);
        }

        /// <summary>
        /// 用于批量修改数据表中的记录
        /// </summary>
        /// <param name="entPipePoints">记录列表信息</param>
        /// <returns>影响的行数</returns>
        public override int ModifyData(List<EntPipePoint> entPipePoints)
        {
            // Returns one affected row count for the whole list, not one per entity.
            return daoPipePoint.ModifyData(entPipePoints);
        }

        /// <summary>
        /// 根据管点坐标修改注释点里的坐标
        /// </summary>
        /// <param name="entPipePoints">管点实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdateExpNumCoordinate(List<EntPipePoint> entPipePoints)
        {
            // The coordinate updates are separate calls, one per kind of annotation point. Each
            // returns its own row count, so a caller wanting a total must add them together.
            return daoPipePoint.UpdateExpNumCoordinate(entPipePoints);
        }

        /// <summary>
        /// 根据管点坐标修改编号注释点里的坐标
        /// </summary>
        /// <param name="entPipePoints">管点实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdateMapNumCoordinate(List<EntPipePoint> entPipePoints)
        {
            // Updates only the number annotation points from the given point coordinates.
            return daoPipePoint.UpdateMapNumCoordinate(entPipePoints);
        }

        /// <summary>
        /// 根据管点坐标修改说明注释点里的坐标
        /// </summary>
        /// <param name="entPipePoints">管点实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdateExplainCoordinate(List<EntPipePoint> entPipePoints)
        {
            // Updates only the explanation annotation points from the given point coordinates.
            return daoPipePoint.UpdateExplainCoordinate(entPipePoints);
        }

        /// <summary>
        /// 根据管点坐标修改相关注释点的坐标和方向
        /// </summary>
        /// <param name="entPipePoints">管点实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdatePsCheQiCoordinateAndDirection(List<EntPipePoint> entPipePoints)
        {
            // Unlike the three updates above, this one changes direction as well as coordinates.
            return daoPipePoint.UpdatePsCheQiCoordinateAndDirection(entPipePoints);
        }

        #endregion

        #region 判断管点数据

        /// <summary>
        /// 根据表达式判断是否存在记录
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <returns>Id值</returns>
        public override long IsHasPoint(string strExpNum)
        {
            // This overload returns a long Id, not a bool. The two-argument overload below returns
            // bool, so the names match but the meaning of the result differs.
            return daoPipePoint.IsHasPoint(strExpNum);
        }

        /// <summary>
        /// 判断是否存在记录
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>存在记录：true；不存在记录：false</returns>
        public override bool IsHasPoint(string strExpNum, long logId)
        {
            // The row is checked by strExpNum together with logId, and the answer is returned as
            // bool.
            return daoPipePoint.IsHasPoint(strExpNum, logId);
        }

        /// <summary>
        /// 获取管点的管线数量
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <returns>个数</returns>
        public override int GetExpNumPipeNum(string strExpNum)
        {
            // Returns the count the implementation reports for strExpNum; the counting itself
            // happens there.
            return daoPipePoint.GetExpNumPipeNum(strExpNum);
        }

        /// <summary>
        /// 获取管点的图上名称
        /// </summary>
        /// <returns>管点的图上名称</returns>
        public override List<string> GetDistinctMapName()
        {
            // Takes no filter and returns the implementation's list of distinct map names.
            return daoPipePoint.GetDistinctMapName();
        }

        /// <summary>
        /// 获取表中的管道类型
        /// </summary>
        /// <returns>管道类型</returns>
        public override List<string> GetDistinctPipeType(string strMapName = "")
        {
            // In C#, the default for an optional parameter comes from the static type used at the
            // call site. A call through a DaoPipePointBase reference uses the base declaration's
            // default, not the one written here.
            return daoPipePoint.GetDistinctPipeType(strMapName);
        }

        #endregion
    }
}
