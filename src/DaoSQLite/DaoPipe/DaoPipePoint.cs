/*
 * Reads and writes pipe point rows in the SQLite PipePoint table through Dapper, using the shared
 * connection, the SQL builders and the transaction wrapper from DaoSQLiteHelper. Wherever point
 * numbers are compared, both sides go through upper(), so "js1" and "JS1" select the same rows,
 * and Id pins a single record when numbers repeat. Batch inserts, updates and deletes each run
 * inside one Transaction call. Renaming a point also rewrites the matching ends of PipePline rows,
 * so lines keep pointing at it. The note methods copy a point's X and Y into one note's own
 * coordinate columns.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;
using Dapper;
using DaoBase.DaoPipe;
using static DaoSQLite.DaoSQLiteHelper;

namespace DaoSQLite.DaoPipe
{
    /// <summary>
    /// 管点数据访问（PipePoint表），点号不区分大小写
    /// </summary>
    public class DaoPipePoint : DaoPipePointBase
    {
        /// <summary>
        /// 按点号与Id定位记录的条件
        /// </summary>
        private const string strWhereExpNumId = "upper(ExpNum) = upper(@ExpNum) and Id = @Id";

        #region 新增管点数据

        /// <summary>
        /// 新增管点数据
        /// </summary>
        /// <returns>新增记录的Id值</returns>
        public override long AddData(EntPipePoint entPipePoint)
        {
            // The insert and select last_insert_rowid() go in one command, so the returned value
            // is the rowid SQLite gave this insert on the same connection. Id is not among the
            // insert columns, and the entity's own Id property is not set by this call.
            return Conn.ExecuteScalar<long>(GetInsertSql("PipePoint", typeof(EntPipePoint)) + "; select last_insert_rowid()", entPipePoint);
        }

        /// <summary>
        /// 批量新增管点数据
        /// </summary>
        /// <returns>新增的记录数</returns>
        public override int AddData(List<EntPipePoint> entPipePoints)
        {
            // Dapper runs the insert once for each list element and returns the sum of the
            // affected counts. The transaction turns the batch into one commit, so a failure
            // before Commit leaves none of it committed.
            return Transaction(tran => Conn.Execute(GetInsertSql("PipePoint", typeof(EntPipePoint)), entPipePoints, tran));
        }

        #endregion

        #region 删除管点数据

        /// <summary>
        /// 删除点号与Id都相符的记录
        /// </summary>
        public override bool DeleteData(string strExpNum, long logId)
        {
            // The number (case-insensitive) and the Id must both match. A stale number for an
            // existing Id deletes nothing and returns false.
            return Conn.Execute("delete from PipePoint where " + strWhereExpNumId, new { ExpNum = strExpNum, Id = logId }) > 0;
        }

        /// <summary>
        /// 按实体的点号与Id删除记录
        /// </summary>
        public override bool DeleteData(EntPipePoint entPipePoint)
        {
            // Only ExpNum and Id of the entity are used; its other fields may differ from the
            // stored row.
            return DeleteData(entPipePoint.ExpNum, entPipePoint.Id);
        }

        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(List<EntPipePoint> entPipePoints)
        {
            // Each entity supplies its ExpNum and Id properties as @ExpNum and @Id. The result is
            // the total number of rows deleted across the list.
            return Transaction(tran => Conn.Execute("delete from PipePoint where " + strWhereExpNumId, entPipePoints, tran));
        }

        #endregion

        #region 获取管点数据

        /// <summary>
        /// 按Id获取记录，没有时为null
        /// </summary>
        public override EntPipePoint GetData(long longId)
        {
            // QueryFirstOrDefault yields null for a missing Id instead of throwing.
            return Conn.QueryFirstOrDefault<EntPipePoint>("select * from PipePoint where Id = @Id", new { Id = longId });
        }

        /// <summary>
        /// 按点号获取记录
        /// </summary>
        public override List<EntPipePoint> GetData(string strExpNum)
        {
            // Several rows can share a number, and in that case they come back in ascending Id
            // order.
            return GetDataHasWhere("upper(ExpNum) = upper(@ExpNum) order by Id", new { ExpNum = strExpNum });
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        public override List<EntPipePoint> GetData()
        {
            // "1 = 1" is always true. It gives GetDataHasWhere a condition to place after the
            // "where" that it always adds.
            return GetDataHasWhere("1 = 1 order by Id");
        }

        /// <summary>
        /// 获取符合条件语句的记录
        /// </summary>
        public override List<EntPipePoint> GetDataHasWhere(string strWhereText)
        {
            // The text goes into the SQL as it stands and runs without parameters, so it can hold
            // an order by clause but no @ names.
            return GetDataHasWhere(strWhereText, null);
        }

        /// <summary>
        /// 获取有排水流向注记的管点
        /// </summary>
        public override List<EntPipePoint> GetDataFromPsCheQi()
        {
            // Only points that have a drainage-flow note position, that is a non-null PsCheQiX,
            // are returned.
            return GetDataHasWhere("PsCheQiX is not null order by Id");
        }

        /// <summary>
        /// 按条件语句和参数查询
        /// </summary>
        private List<EntPipePoint> GetDataHasWhere(string strWhereText, object objParam)
        {
            // Every query above ends here: strWhereText follows "where" directly, and objParam
            // (null allowed) binds its @ names.
            return Conn.Query<EntPipePoint>("select * from PipePoint where " + strWhereText, objParam).ToList();
        }

        #endregion

        #region 修改管点数据

        /// <summary>
        /// 修改管点点号，并同步修改以原点号为端点的管线
        /// </summary>
        /// <param name="strExpNum">新点号</param>
        /// <param name="logId">管点Id</param>
        /// <returns>影响的行数</returns>
        public override int ModifyExpNum(string strExpNum, long logId)
        {
            // The stored number is read first because the lines still carry the old number, and
            // that number is needed to find them.
            EntPipePoint entPipePoint = GetData(logId);
            if (entPipePoint == null)
            {
                // A missing Id changes nothing and reports 0 rows.
                return 0;
            }
            // One parameter object serves all three statements; each statement uses only the names
            // it needs.
            var param = new { NewExpNum = strExpNum, OldExpNum = entPipePoint.ExpNum, Id = logId };
            // The result is the sum of rows from all three updates. For example, a point that
            // starts two lines and ends one gives 2 + 1 + 1 = 4. Running them in one transaction
            // means a failure before Commit leaves neither the lines nor the point changed.
            return Transaction(tran =>
                Conn.Execute("update PipePline set BenExpNum = @NewExpNum where upper(BenExpNum) = upper(@OldExpNum)", param, tran)
                + Conn.Execute("update PipePline set EndExpNum = @NewExpNum where upper(EndExpNum) = upper(@OldExpNum)", param, tran)
                + Conn.Execute("update PipePoint set ExpNum = @NewExpNum where Id = @Id", param, tran));
        }

        /// <summary>
        /// 修改一个字段
        /// </summary>
        public override int ModifyPipePointValue(string strKey, object objValue, string strExpNum, long logId)
        {
            // Wraps the single pair in a dictionary so both overloads share one SQL builder.
            return ModifyPipePointValue(new Dictionary<string, object>() { { strKey, objValue } }, strExpNum, logId);
        }

        /// <summary>
        /// 修改字典中的各字段
        /// </summary>
        public override int ModifyPipePointValue(Dictionary<string, object> dicUpdateValue, string strExpNum, long logId)
        {
            // ExpNum and Id come from the caller and locate the row through strWhereExpNumId.
            DynamicParameters param = new DynamicParameters(new { ExpNum = strExpNum, Id = logId });
            List<string> lstSets = new List<string>();
            foreach (KeyValuePair<string, object> keyValue in dicUpdateValue)
            {
                // The parameter is added before the set clause, so both read the same
                // lstSets.Count as the index.
                param.Add("Value" + lstSets.Count, keyValue.Value);
                // Keys go into the SQL verbatim as column names; only the values are parameters.
                // For example, {Subsid, Remark} gives "set Subsid = @Value0, Remark = @Value1".
                lstSets.Add(keyValue.Key + " = @Value" + lstSets.Count);
            }
            // Returns the number of rows changed, which is 0 when no row has both that number and
            // that Id.
            return Conn.Execute("update PipePoint set " + string.Join(", ", lstSets) + " where " + strWhereExpNumId, param);
        }

        /// <summary>
        /// 井深处理：井的井深取其管线端点的最大埋深（已有更深的井深时保留）
        /// </summary>
        public override int UpdateWellDepth()
        {
            // Both ends of every line are gathered with union all, grouped by upper-cased number,
            // and reduced to the greatest depth. A point changes only when its Subsid contains 井,
            // that depth is not null, and its WellDepth is null or smaller. For example, well JS3
            // with WellDepth 2 that ends a line at depth 3 and starts one at 1.2 gets 3; with
            // WellDepth 3.5 it keeps 3.5. Returns the count of points changed.
            return Conn.Execute(@"update PipePoint set WellDepth = d.MaxDepth
                from (select upper(ExpNum) as ExpNum, max(Depth) as MaxDepth
                      from (select BenExpNum as ExpNum, BenDepth as Depth from PipePline
                            union all select EndExpNum, EndDepth from PipePline)
                      group by upper(ExpNum)) as d
                where upper(PipePoint.ExpNum) = d.ExpNum and instr(PipePoint.Subsid, '井') > 0 and d.MaxDepth is not null
                  and (PipePoint.WellDepth is null or PipePoint.WellDepth < d.MaxDepth)");
        }

        /// <summary>
        /// 按Id修改全部字段
        /// </summary>
        public override int ModifyData(EntPipePoint entPipePoint)
        {
            // Every writable property except Id is written, and the row is found by the entity's
            // Id alone.
            return Conn.Execute(GetUpdateSql("PipePoint", typeof(EntPipePoint), "Id = @Id"), entPipePoint);
        }

        /// <summary>
        /// 修改点号与Id都相符的记录的全部字段
        /// </summary>
        public override int ModifyData(EntPipePoint entPipePoint, string strExpNum, long logId)
        {
            // The entity binds the new values in the set list, while OldExpNum and OldId locate
            // the row as it stands now. The entity may therefore carry a new ExpNum; Id is never
            // in the set list.
            DynamicParameters param = new DynamicParameters(entPipePoint);
            param.Add("OldExpNum", strExpNum);
            param.Add("OldId", logId);
            return Conn.Execute(GetUpdateSql("PipePoint", typeof(EntPipePoint), "upper(ExpNum) = upper(@OldExpNum) and Id = @OldId"), param);
        }

        /// <summary>
        /// 按Id批量修改
        /// </summary>
        public override int ModifyData(List<EntPipePoint> entPipePoints)
        {
            // Each list element is one execution, all inside one transaction, and the return is
            // the total rows changed.
            return Transaction(tran => Conn.Execute(GetUpdateSql("PipePoint", typeof(EntPipePoint), "Id = @Id"), entPipePoints, tran));
        }

        /// <summary>
        /// 点号注记移到管点坐标
        /// </summary>
        public override int UpdateExpNumCoordinate(List<EntPipePoint> entPipePoints)
        {
            // ExpNum is the column prefix, so this writes ExpNumX and ExpNumY.
            return UpdateNoteCoordinate("ExpNum", entPipePoints);
        }

        /// <summary>
        /// 图上编号注记移到管点坐标
        /// </summary>
        public override int UpdateMapNumCoordinate(List<EntPipePoint> entPipePoints)
        {
            // Writes MapNumX and MapNumY.
            return UpdateNoteCoordinate("MapNum", entPipePoints);
        }

        /// <summary>
        /// 说明注记移到管点坐标
        /// </summary>
        public override int UpdateExplainCoordinate(List<EntPipePoint> entPipePoints)
        {
            // Writes ExplainX and ExplainY.
            return UpdateNoteCoordinate("Explain", entPipePoints);
        }

        /// <summary>
        /// 排水流向注记移到管点坐标，方向取以该点为起点的第一条管线的方向，没有时为0
        /// </summary>
        public override int UpdatePsCheQiCoordinateAndDirection(List<EntPipePoint> entPipePoints)
        {
            // Every point's lookup and update share one transaction, and the per-point counts are
            // summed.
            return Transaction(tran => entPipePoints.Sum(point =>
            {
                // The direction comes from the first line that starts at the point, taken by
                // lowest Id. The query also receives tran because it runs on the connection while
                // the transaction is open.
                EntPipePline pline = Conn.QueryFirstOrDefault<EntPipePline>("select * from PipePline where upper(BenExpNum) = upper(@ExpNum) order by Id limit 1", new { point.ExpNum }, tran);
                // A point that starts no line gets angle 0.
                double dAngle = pline == null ? 0 : DaoPipePline.GetPlineAngle(pline);
                // The point is matched by Id only, and its own X and Y become the note position.
                return Conn.Execute("update PipePoint set PsCheQiX = @X, PsCheQiY = @Y, PsCheQiAngle = @Angle where Id = @Id", new { point.X, point.Y, Angle = dAngle, point.Id }, tran);
            }));
        }

        /// <summary>
        /// 某注记的坐标改为管点坐标
        /// </summary>
        /// <param name="strNote">注记字段前缀</param>
        private int UpdateNoteCoordinate(string strNote, List<EntPipePoint> entPipePoints)
        {
            // strNote is joined into the column names, so it must be a column prefix such as
            // ExpNum, MapNum or Explain. Each list element binds X, Y and Id.
            return Transaction(tran => Conn.Execute("update PipePoint set " + strNote + "X = @X, " + strNote + "Y = @Y where Id = @Id", entPipePoints, tran));
        }

        #endregion

        #region 判断管点数据

        /// <summary>
        /// 获取该点号管点的Id，没有时为0
        /// </summary>
        public override long IsHasPoint(string strExpNum)
        {
            // ExecuteScalar<long?> gives null when no row matches, and that becomes 0; when
            // numbers repeat, the smallest Id is returned.
            return Conn.ExecuteScalar<long?>("select Id from PipePoint where upper(ExpNum) = upper(@ExpNum) order by Id limit 1", new { ExpNum = strExpNum }) ?? 0;
        }

        /// <summary>
        /// 是否有另一个管点（Id不同）使用该点号
        /// </summary>
        public override bool IsHasPoint(string strExpNum, long logId)
        {
            // Leaving out the point's own Id lets it keep its number, while any other point with
            // the same number, in any letter case, counts.
            return Conn.ExecuteScalar<long>("select count(*) from PipePoint where upper(ExpNum) = upper(@ExpNum) and Id <> @Id", new { ExpNum = strExpNum, Id = logId }) > 0;
        }

        /// <summary>
        /// 获取管点连接的管线数
        /// </summary>
        public override int GetExpNumPipeNum(string strExpNum)
        {
            // A line counts once even when both of its ends match the number.
            return Conn.ExecuteScalar<int>("select count(*) from PipePline where upper(BenExpNum) = upper(@ExpNum) or upper(EndExpNum) = upper(@ExpNum)", new { ExpNum = strExpNum });
        }

        /// <summary>
        /// 获取不为空的图幅名称
        /// </summary>
        public override List<string> GetDistinctMapName()
        {
            // "MapName <> ''" drops empty names and also nulls, since a comparison with null is
            // never true in SQL.
            return Conn.Query<string>("select distinct MapName from PipePoint where MapName <> '' order by MapName").ToList();
        }

        /// <summary>
        /// 获取管点的管线小类，图幅名称不为空时仅取该图幅
        /// </summary>
        public override List<string> GetDistinctPipeType(string strMapName = "")
        {
            // A null argument becomes '', so the "@MapName = ''" branch matches every row and all
            // sheets are included.
            return Conn.Query<string>("select distinct PipeMinType from PipePoint where @MapName = '' or MapName = @MapName order by PipeMinType", new { MapName = strMapName ?? "" }).ToList();
        }

        #endregion
    }
}
