/*
 * Reads and writes the PipePline table with Dapper over the shared connection Conn, matching start
 * and end point numbers case-insensitively through upper(). Batch inserts, deletes and updates
 * pass a list, so Dapper runs the statement once per item inside Transaction, while single-row
 * calls run directly. Besides plain CRUD, it copies point coordinates and ground heights onto line
 * ends and places each end's drainage flow label at that end with the line's angle, which depends
 * on the end coordinates being synced first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com;
using Com.Entity.Pipe;
using Com.Struct;
using Dapper;
using DaoBase.DaoPipe;
using static DaoSQLite.DaoSQLiteHelper;

namespace DaoSQLite.DaoPipe
{
    /// <summary>
    /// 管线数据访问（PipePline表），点号不区分大小写
    /// </summary>
    public class DaoPipePline : DaoPipePlineBase
    {
        /// <summary>
        /// 按起点号、终点号与Id定位记录的条件
        /// </summary>
        private const string strWhereExpNumId = "upper(BenExpNum) = upper(@BenExpNum) and upper(EndExpNum) = upper(@EndExpNum) and Id = @Id";

        /// <summary>
        /// 管线的方向角（沿线文字正向），缺少的坐标按0计
        /// </summary>
        internal static double GetPlineAngle(EntPipePline pline)
        {
            // A line missing end coordinates gets an angle measured from the origin, not a
            // meaningful direction.
            return Calculation.GetLineAngleJust_DataCoor(new Point(pline.BenX ?? 0, pline.BenY ?? 0, 0), new Point(pline.EndX ?? 0, pline.EndY ?? 0, 0));
        }

        #region 新增管线数据

        /// <summary>
        /// 新增管线数据
        /// </summary>
        /// <returns>新增记录的Id值</returns>
        public override long AddData(EntPipePline ent)
        {
            // The insert and last_insert_rowid() run as one command on the same connection, so the
            // returned value is the rowid of this insert.
            return Conn.ExecuteScalar<long>(GetInsertSql("PipePline", typeof(EntPipePline)) + "; select last_insert_rowid()", ent);
        }

        /// <summary>
        /// 批量新增管线数据
        /// </summary>
        /// <returns>新增的记录数</returns>
        public override int AddData(List<EntPipePline> plines)
        {
            // The returned count is the total number of rows inserted by the per-item executions.
            return Transaction(tran => Conn.Execute(GetInsertSql("PipePline", typeof(EntPipePline)), plines, tran));
        }

        #endregion

        #region 删除管线数据

        /// <summary>
        /// 按Id删除记录
        /// </summary>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(EntPipePline ent)
        {
            // Only the Id of the entity is used; its point numbers are ignored.
            return Conn.Execute("delete from PipePline where Id = @Id", new { ent.Id });
        }

        /// <summary>
        /// 按Id批量删除记录
        /// </summary>
        /// <returns>删除的记录数</returns>
        public override int DeleteData(List<EntPipePline> ents)
        {
            // Each entity supplies its own @Id, so the count is the number of rows deleted across
            // the list.
            return Transaction(tran => Conn.Execute("delete from PipePline where Id = @Id", ents, tran));
        }

        /// <summary>
        /// 删除起点号、终点号与Id都相符的记录
        /// </summary>
        public override bool DeleteData(string strBenExpNum, string strEndExpNum, long logId)
        {
            // The result is true when at least one row matched the numbers, ignoring case, and the
            // Id.
            return Conn.Execute("delete from PipePline where " + strWhereExpNumId, new { BenExpNum = strBenExpNum, EndExpNum = strEndExpNum, Id = logId }) > 0;
        }

        /// <summary>
        /// 按Id删除记录
        /// </summary>
        public override bool DeleteData(long logId)
        {
            // The Id is wrapped in an otherwise blank entity, because the entity overload reads
            // only Id.
            return DeleteData(new EntPipePline() { Id = logId }) > 0;
        }

        #endregion

        #region 获取管线数据

        /// <summary>
        /// 按Id获取记录，没有时为null
        /// </summary>
        public override EntPipePline GetData(long longId)
        {
            // Returns null when no row has that Id.
            return Conn.QueryFirstOrDefault<EntPipePline>("select * from PipePline where Id = @Id", new { Id = longId });
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        public override List<EntPipePline> GetData()
        {
            // "1 = 1" is an always-true condition, so the order clause can follow the where
            // keyword.
            return GetDataHasWhere("1 = 1 order by Id");
        }

        /// <summary>
        /// 获取符合条件语句的记录
        /// </summary>
        public override List<EntPipePline> GetDataHasWhere(string strWhereText)
        {
            return GetDataHasWhere(strWhereText, null);
        }

        /// <summary>
        /// 获取有起点排水流向注记的管线
        /// </summary>
        public override List<EntPipePline> GetDataFromBenPsCheQi()
        {
            return GetDataHasWhere("BenPsCheQiX is not null order by Id");
        }

        /// <summary>
        /// 获取有终点排水流向注记的管线
        /// </summary>
        public override List<EntPipePline> GetDataFromEndPsCheQi()
        {
            return GetDataHasWhere("EndPsCheQiX is not null order by Id");
        }

        /// <summary>
        /// 获取起点或终点为该点号的管线
        /// </summary>
        public override List<EntPipePline> GetPipePlineDataFromExpNum(string strExpNum)
        {
            // The same @ExpNum parameter feeds both sides, so a line matches whether the point is
            // its start or its end.
            return GetDataHasWhere("upper(BenExpNum) = upper(@ExpNum) or upper(EndExpNum) = upper(@ExpNum) order by Id", new { ExpNum = strExpNum });
        }

        /// <summary>
        /// 按条件语句和参数查询
        /// </summary>
        private List<EntPipePline> GetDataHasWhere(string strWhereText, object objParam)
        {
            // strWhereText is placed directly after where, so callers pass a condition with any
            // order clause and no leading where.
            return Conn.Query<EntPipePline>("select * from PipePline where " + strWhereText, objParam).ToList();
        }

        #endregion

        #region 修改管线数据

        /// <summary>
        /// 修改起点号、终点号与Id都相符的记录的全部字段
        /// </summary>
        public override bool ModifyData(EntPipePline entPipePline, string strBenExpNum, string strEndExpNum, long logId)
        {
            // The old key values go in under Old... names so they do not clash with the entity's
            // own BenExpNum, EndExpNum and Id parameters that carry the new values.
            DynamicParameters param = new DynamicParameters(entPipePline);
            param.Add("OldBenExpNum", strBenExpNum);
            param.Add("OldEndExpNum", strEndExpNum);
            param.Add("OldId", logId);
            return Conn.Execute(GetUpdateSql("PipePline", typeof(EntPipePline), "upper(BenExpNum) = upper(@OldBenExpNum) and upper(EndExpNum) = upper(@OldEndExpNum) and Id = @OldId"), param) > 0;
        }

        /// <summary>
        /// 按Id批量修改
        /// </summary>
        public override int ModifyData(List<EntPipePline> ents)
        {
            // Each entity is matched by its own Id, and the count totals the rows updated across
            // the list.
            return Transaction(tran => Conn.Execute(GetUpdateSql("PipePline", typeof(EntPipePline), "Id = @Id"), ents, tran));
        }

        /// <summary>
        /// 修改一个字段
        /// </summary>
        public override int ModifyPipePlineValue(string strKey, object objValue, string strBenExpNum, string strEndExpNum, long logId)
        {
            // strKey is placed directly into the SQL as the column name; only the value is passed
            // as a parameter.
            return Conn.Execute("update PipePline set " + strKey + " = @Value where " + strWhereExpNumId, new { Value = objValue, BenExpNum = strBenExpNum, EndExpNum = strEndExpNum, Id = logId });
        }

        /// <summary>
        /// 管线端点的坐标和地面高程取自其管点
        /// </summary>
        public override int UpdatePipePlineNoteCoordinate(List<EntPipePline> entPipePlines)
        {
            // When several points share a number, the one with the lowest Id supplies the
            // coordinates.
            const string strPointSql = "select * from PipePoint where upper(ExpNum) = upper(@ExpNum) order by Id limit 1";
            // All lookups and updates share one transaction, and the sum of per-line update counts
            // is the result.
            return Transaction(tran => entPipePlines.Sum(pline =>
            {
                EntPipePoint benPoint = Conn.QueryFirstOrDefault<EntPipePoint>(strPointSql, new { ExpNum = pline.BenExpNum }, tran);
                EntPipePoint endPoint = Conn.QueryFirstOrDefault<EntPipePoint>(strPointSql, new { ExpNum = pline.EndExpNum }, tran);
                // A missing point leaves that end's values as they were on the entity, and the
                // update below still writes them back.
                if (benPoint != null)
                {
                    pline.BenX = benPoint.X;
                    pline.BenY = benPoint.Y;
                    pline.BenSurf_H = benPoint.Surf_H;
                }
                if (endPoint != null)
                {
                    pline.EndX = endPoint.X;
                    pline.EndY = endPoint.Y;
                    pline.EndSurf_H = endPoint.Surf_H;
                }
                return Conn.Execute("update PipePline set BenX = @BenX, BenY = @BenY, BenSurf_H = @BenSurf_H, EndX = @EndX, EndY = @EndY, EndSurf_H = @EndSurf_H where Id = @Id", pline, tran);
            }));
        }

        /// <summary>
        /// 起点排水流向注记放到管线起点，方向为管线方向
        /// </summary>
        public override int UpdateBenPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines)
        {
            // The label is placed at the line start with the line's angle.
            return UpdatePsCheQi("Ben", entPipePlines, pline => pline.BenX, pline => pline.BenY);
        }

        /// <summary>
        /// 终点排水流向注记放到管线终点，方向为管线方向
        /// </summary>
        public override int UpdateEndPsCheQiCoordinateAndDirection(List<EntPipePline> entPipePlines)
        {
            return UpdatePsCheQi("End", entPipePlines, pline => pline.EndX, pline => pline.EndY);
        }

        /// <summary>
        /// 修改一端的排水流向注记
        /// </summary>
        /// <param name="strEnd">端点字段前缀：Ben或End</param>
        private int UpdatePsCheQi(string strEnd, List<EntPipePline> entPipePlines, Func<EntPipePline, double?> funcX, Func<EntPipePline, double?> funcY)
        {
            // Positions and angles come from the passed line objects, not from the database, so
            // the end coordinates must already be synced.
            var items = entPipePlines.Select(pline => new { X = funcX(pline), Y = funcY(pline), Angle = GetPlineAngle(pline), pline.Id }).ToList();
            // strEnd forms the column names, so "Ben" writes BenPsCheQiX, BenPsCheQiY and
            // BenPsCheQiAngle.
            return Transaction(tran => Conn.Execute("update PipePline set " + strEnd + "PsCheQiX = @X, " + strEnd + "PsCheQiY = @Y, " + strEnd + "PsCheQiAngle = @Angle where Id = @Id", items, tran));
        }

        #endregion

        #region 判断管线数据

        /// <summary>
        /// 是否已有连接这两个点号的管线（不分方向）
        /// </summary>
        public override bool HavePipePline(EntPipePline entPipePline)
        {
            // Both orientations are counted, ignoring case, so a line from B to A counts as
            // existing for A to B.
            return Conn.ExecuteScalar<long>(@"select count(*) from PipePline
                where (upper(BenExpNum) = upper(@BenExpNum) and upper(EndExpNum) = upper(@EndExpNum))
                   or (upper(BenExpNum) = upper(@EndExpNum) and upper(EndExpNum) = upper(@BenExpNum))", new { entPipePline.BenExpNum, entPipePline.EndExpNum }) > 0;
        }

        #endregion
    }
}
