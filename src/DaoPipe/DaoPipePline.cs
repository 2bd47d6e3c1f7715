/*
 * Wraps a pipe-line data access implementation chosen from Com.ComApplication.SystemDataType and
 * forwards each add, delete, query, modify and existence call to it. Arguments are passed
 * unchanged and results are returned unchanged. The wrapper keeps no other state: every method
 * goes through the public daoPipePline field, so whatever object that field holds at call time
 * handles the call. Selection happens only in the constructor, so a data type set afterwards needs
 * a new instance to take effect.
 */
using System.Collections.Generic;
using Com.Entity.Pipe;
using DaoBase.DaoPipe;

namespace DaoFactory.DaoPipe
{
    /// <summary>
    /// 管线数据访问接口工厂类
    /// </summary>
    public class DaoPipePline : DaoPipePlineBase
    {
        /// <summary>
        /// 通用数据访问接口
        /// </summary>
        public DaoPipePlineBase daoPipePline;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoPipePline()
        {
            // The data type is read here and nowhere else. For example, with SQLite configured,
            // daoPipePline becomes DaoSQLite.DaoPipe.DaoPipePline and stays so for the life of
            // this object, unless a caller assigns the public field.
            switch (Com.ComApplication.SystemDataType)
            {
                case Com.Enums.EDataType.SQLite:
                    daoPipePline = new DaoSQLite.DaoPipe.DaoPipePline();
                    break;
                // MSAccess creates no implementation, so daoPipePline keeps its default null once
                // the constructor returns.
                case Com.Enums.EDataType.MSAccess:
                    break;
                // Any value other than SQLite or MSAccess also gets the SQLite implementation.
                default:
                    daoPipePline = new DaoSQLite.DaoPipe.DaoPipePline();
                    break;
            }
        }

        #region 新增管线数据

        /// <summary>
        /// 新增管线数据
        /// </summary>
        /// <param name="ent">管线实体类</param>
        /// <returns>新增记录的Id值</returns>
        public override long AddData(EntPipePline ent)
        {
            // Returns the Id the implementation reports for the new record, without change.
            return daoPipePline.AddData(ent);
        }

        /// <summary>
        /// 新增管线数据
        /// </summary>
        /// <param name="plines">管线实体类列表</param>
        /// <returns>新增的记录数</returns>
        public override int AddData(List<EntPipePline> plines)
        {
            // Overload resolution picks the list version on the inner object. Its result is a
            // count of added records, not an Id as in the single-entity overload above.
            return daoPipePline.AddData(plines);
        }

        #endregion

        #region 删除管线数据

        /// <summary>
        /// 用于删除数据表中的某条记录
        /// </summary>
        /// <param name="ent">管线实体类</param>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(EntPipePline ent)
        {
            // The entity and list deletes return a record count. The key-based overloads below
            // return bool instead.
            return daoPipePline.DeleteData(ent);
        }

        /// <summary>
        /// 用于删除数据表中的多条记录
        /// </summary>
        /// <param name="ents">需要删除的管线记录集合</param>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(List<EntPipePline> ents)
        {
            return daoPipePline.DeleteData(ents);
        }

        /// <summary>
        /// 用于删除数据表中的某条记录
        /// </summary>
        /// <param name="strBenExpNum">数据库中管线相应字段</param>
        /// <param name="strEndExpNum">数据库中管线相应字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>true：删除成功，false：删除失败</returns>
        public override bool DeleteData(string strBenExpNum, string strEndExpNum, long logId)
        {
            // The row is picked by both ExpNum strings together with logId; all three are
            // forwarded exactly as given.
            return daoPipePline.DeleteData(strBenExpNum, strEndExpNum, logId);
        }

        /// <summary>
        /// 用于删除数据表中的某条记录
        /// </summary>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>true：删除成功，false：删除失败</returns>
        public override bool DeleteData(long logId)
        {
            // Only logId is used to pick the row here, unlike the three-key overload above.
            return daoPipePline.DeleteData(logId);
        }

        #endregion

        #region 获取管线数据

        /// <summary>
        /// 用于获取数据表中的某条记录
        /// </summary>
        /// <param name="longId">数据库记录Id值</param>
        /// <returns>符合条件的记录</returns>
        public override EntPipePline GetData(long longId)
        {
            // The single-Id overload returns one entity. The parameterless overload below returns
            // a list of every record.
            return daoPipePline.GetData(longId);
        }

        /// <summary>
        /// 用于获取数据表中的所有记录
        /// </summary>
        /// <returns>记录列表</returns>
        public override List<EntPipePline> GetData()
        {
            return daoPipePline.GetData();
        }

        /// <summary>
        /// 用于获取数据表中指定条件的记录
        /// </summary>
        /// <param name="strWhereText">条件语句</param>
        /// <returns>记录列表</returns>
        public override List<EntPipePline> GetDataHasWhere(string strWhereText)
        {
            // strWhereText is forwarded verbatim, so the caller must supply the condition in the
            // form the selected implementation expects.
            return daoPipePline.GetDataHasWhere(strWhereText);
        }
        
        /// <summary>
        /// 获取数据表中起点的相关记录
        /// </summary>
        /// <returns>记录列表</returns>
        public override List<EntPipePline> GetDataFromBenPsCheQi()
        {
            // Takes no filter. Which records count as related to the start point is decided
            // entirely by the implementation.
            return daoPipePline.GetDataFromBenPsCheQi();
        }

        /// <summary>
        /// 获取数据表中终点的相关记录
        /// </summary>
        /// <returns>记录列表</returns>
        public override List<EntPipePline> GetDataFromEndPsCheQi()
        {
            // Same as the start-point query, but for the end point; the two are separate calls
            // with separate results.
            return daoPipePline.GetDataFromEndPsCheQi();
        }
        
        /// <summary>
        /// 获取某个管点相关的管线
        /// </summary>
        /// <param name="strExpNum">表达式</param>
        /// <returns>管线信息</returns>
        public override List<EntPipePline> GetPipePlineDataFromExpNum(string strExpNum)
        {
            // strExpNum is passed through unchanged; matching it against the lines' fields is done
            // by the implementation.
            return daoPipePline.GetPipePlineDataFromExpNum(strExpNum);
        }

        #endregion

        #region 修改管线数据

        /// <summary>
        /// 用于修改数据表中某条记录
        /// </summary>
        /// <param name="entPipePline">管线实体类</param>
        /// <param name="strBenExpNum">数据库中管线相应字段</param>
        /// <param name="strEndExpNum">数据库中管线相应字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>true：修改成功，false：修改失败</returns>
        public override bool ModifyData(EntPipePline entPipePline, string strBenExpNum, string strEndExpNum, long logId)
        {
            // The entity carries the new values, while strBenExpNum, strEndExpNum and logId pick
            // the row, as in the key-based delete.
            return daoPipePline.ModifyData(entPipePline, strBenExpNum, strEndExpNum, logId);
        }

        /// <summary>
        /// 用于批量修改数据表中的记录
        /// </summary>
        /// <param name="ents">记录列表信息</param>
        /// <returns>影响的行数</returns>
        public override int ModifyData(List<EntPipePline> ents)
        {
            // Returns the affected row count for the whole list, not one result per entity.
            return daoPipePline.ModifyData(ents);
        }

        /// <summary>
        /// 修改管线表中字段内容
        /// </summary>
        /// <param name="strKey">将要修改的字段名</param>
        /// <param name="objValue">将要修改的字段值</param>
        /// <param name="strBenExpNum">数据库中管线相应字段</param>
        /// <param name="strEndExpNum">数据库中管线相应字段</param>
        /// <param name="logId">数据库记录Id值</param>
        /// <returns>影响的行数</returns>
        public override int ModifyPipePlineValue(string strKey, object objValue,
                                                  string strBenExpNum, string strEndExpNum, long logId)
        {
            // strKey names a single column and objValue travels as object. Any type conversion or
            // column check is left to the implementation.
            return daoPipePline.ModifyPipePlineValue(strKey, objValue, strBenExpNum, strEndExpNum, logId);
        }
        
        /// <summary>
        /// 根据管点坐标修改管线里的坐标
        /// </summary>
        /// <param name="entPipePlines">管线实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdatePipePlineNoteCoordinate(List<EntPipePline> entPipePlines)
        {
            // The three coordinate updates are separate calls, and each returns its own affected
            // row count. A caller wanting a total must add the results together.
            return daoPipePline.UpdatePipePlineNoteCoordinate(entPipePlines);
        }

        /// <summary>
        /// 根据管点坐标修改起点注释点的坐标和方向
        /// </summary>
        /// <param name="entPipePlines">管线实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdateBenPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines)
        {
            // Only the start annotation point is updated here; the end point has its own method
            // below.
            return daoPipePline.UpdateBenPsCheQiCoordinateAndDirection(entPipePlines);
        }

        /// <summary>
        /// 根据管点坐标修改终点注释点的坐标和方向
        /// </summary>
        /// <param name="entPipePlines">管线实体类列表</param>
        /// <returns>影响的行数</returns>
        public override int UpdateEndPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines)
        {
            // Mirrors the start-point update, for the end annotation point.
            return daoPipePline.UpdateEndPsCheQiCoordinateAndDirection(entPipePlines);
        }

        #endregion

        #region 判断管线数据

        /// <summary>
        /// 判断是否存在记录
        /// </summary>
        /// <param name="entPipePline">管线实体类</param>
        /// <returns>true：存在记录，false：不存在记录</returns>
        public override bool HavePipePline(EntPipePline entPipePline)
        {
            // Returns the implementation's answer as is. No check on entPipePline is made here.
            return daoPipePline.HavePipePline(entPipePline);
        }

        #endregion
    }
}
