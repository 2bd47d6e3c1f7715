/*
 * Runs pipe data quality checks over a snapshot of every pipe point and pipe line, loaded once in
 * the constructor, and stores or reads the resulting records in PipeDataCheck. Each check walks
 * the in-memory lists, often through a case-insensitive point-number dictionary, and turns each
 * problem into a record through PointGroupCheck or PlineCheck. Both builders take IndexNum from
 * the shared counter intNum, so numbering continues across checks in the order they are called.
 * ImportDataCheck then replaces the stored records with the collected list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com;
using Com.Configure;
using Com.Entity.Pipe;
using Com.Struct;
using Dapper;
using DaoBase.DaoPipe;
using static DaoSQLite.DaoSQLiteHelper;

namespace DaoSQLite.DaoPipe
{
    /// <summary>
    /// 管线数据检查：载入检查数据，完成重复、完整性、埋深检查和检查记录的保存
    /// </summary>
    public class DaoPipeDataCheck : DaoPipeDataCheckBase
    {
        /// <summary>
        /// 构造函数：载入全部管点、管线和管线类型
        /// </summary>
        public DaoPipeDataCheck()
        {
            // The lists are read once here, so database changes made after construction are not
            // seen by the checks of this instance.
            points = new DaoPipePoint().GetData();
            plines = new DaoPipePline().GetData();
            ScPipeTypeColours = SystemConfigure.GetPipeTypeColours();
        }

        #region 检查记录

        /// <summary>
        /// 保存检查记录，替换原有记录
        /// </summary>
        public override void ImportDataCheck(List<EntPipeDataCheck> checks)
        {
            // The delete runs before the insert in the same transaction, so the saved records
            // replace the old set instead of adding to it.
            Transaction(tran => Conn.Execute("delete from PipeDataCheck", null, tran)
                              + Conn.Execute(GetInsertSql("PipeDataCheck", typeof(EntPipeDataCheck)), checks, tran));
        }

        /// <summary>
        /// 获取检查记录，按序号排列
        /// </summary>
        public override List<EntPipeDataCheck> GetDataCheck()
        {
            return Conn.Query<EntPipeDataCheck>("select * from PipeDataCheck order by IndexNum").ToList();
        }

        #endregion

        #region 检查

        /// <summary>
        /// 埋深合理性检查：非架空管线端点埋深为空或不大于0；端点埋深大于井深
        /// </summary>
        public override List<EntPipeDataCheck> PlineDepthReasonableCheck()
        {
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();
            Dictionary<string, EntPipePoint> dicPoints = GetDicPoints();
            foreach (EntPipePline pline in plines)
            {
                string strInformation = "起点埋深:" + pline.BenDepth + ",终点埋深:" + pline.EndDepth;
                // The negated comparison is also true for a null depth, because a lifted
                // comparison with null is false; for example, BenDepth null or 0 flags a buried
                // line, while an overhead line is never flagged here.
                if (pline.Buried != "架空" && (!(pline.BenDepth > 0) || !(pline.EndDepth > 0)))
                {
                    checks.Add(PlineCheck(pline, "埋深合理性检查", "埋深不合理", strInformation));
                }
                // This test is independent of the one above, so a single line can produce two
                // records.
                if (IsDeeperThanWell(pline.BenExpNum, pline.BenDepth, dicPoints) || IsDeeperThanWell(pline.EndExpNum, pline.EndDepth, dicPoints))
                {
                    checks.Add(PlineCheck(pline, "埋深合理性检查", "埋深大于井深", strInformation));
                }
            }
            return checks;
        }

        /// <summary>
        /// 管线重复检查：连接相同两点号的管线（不分方向）
        /// </summary>
        public override List<EntPipeDataCheck> PlineDoubleCheck()
        {
            // The key is the two upper-cased end numbers, sorted and joined with "|", so A1→B2 and
            // b2→a1 share the key "A1|B2"; every member of a duplicated group gets a record, the
            // first one included.
            return plines.GroupBy(l => string.Join("|", new[] { l.BenExpNum.ToUpper(), l.EndExpNum.ToUpper() }.OrderBy(s => s, StringComparer.Ordinal)))
                         .Where(g => g.Count() > 1)
                         .SelectMany(g => g)
                         .ToList()
                         .Select(l => PlineCheck(l, "管线重复检查", "管线重复", "管线点号:" + l.BenExpNum + ",连接点号:" + l.EndExpNum))
                         .ToList();
        }

        /// <summary>
        /// 点线完整性检查：管线起点、终点没有管点
        /// </summary>
        public override List<EntPipeDataCheck> PointAndPlineIntegrityCheck()
        {
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();
            Dictionary<string, EntPipePoint> dicPoints = GetDicPoints();
            foreach (EntPipePline pline in plines)
            {
                // Point numbers are compared upper-cased, as the dictionary keys are; a missing
                // start and a missing end each produce their own record.
                if (!dicPoints.ContainsKey(pline.BenExpNum.ToUpper()))
                {
                    checks.Add(PlineCheck(pline, "点线完整性检查", "起点无管点", "管线点号:" + pline.BenExpNum));
                }
                if (!dicPoints.ContainsKey(pline.EndExpNum.ToUpper()))
                {
                    checks.Add(PlineCheck(pline, "点线完整性检查", "终点无管点", "连接点号:" + pline.EndExpNum));
                }
            }
            return checks;
        }

        /// <summary>
        /// 管点坐标重复检查：坐标精确到毫米相同
        /// </summary>
        public override List<EntPipeDataCheck> PointCoorDoubleCheck()
        {
            // Grouping is on the X and Y values rounded to three decimals, so 10.1234 and 10.1231
            // fall together as 10.123, while 10.1236 becomes 10.124 and stays apart.
            return PointGroupCheck(points.GroupBy(p => (Math.Round(p.X, 3), Math.Round(p.Y, 3))), "管点坐标重复检查", "管线点坐标重复");
        }

        /// <summary>
        /// 管点重复检查：点号被多个管点使用
        /// </summary>
        public override List<EntPipeDataCheck> PointDoubleCheck()
        {
            // Numbers that differ only in letter case count as the same number.
            return PointGroupCheck(points.GroupBy(p => p.ExpNum.ToUpper()), "管点重复检查", "管线点号重复");
        }

        #endregion

        #region 检查记录生成

        /// <summary>
        /// 分组中多于一个的管点各生成一条检查记录
        /// </summary>
        private List<EntPipeDataCheck> PointGroupCheck<TKey>(IEnumerable<IGrouping<TKey, EntPipePoint>> groups, string strCheckType, string strErrorContent)
        {
            // Only groups with more than one point are reported, and each point in them gets a
            // record; IndexNum advances the shared counter once per record.
            return groups.Where(g => g.Count() > 1)
                         .SelectMany(g => g)
                         .ToList()
                         .Select(point => new EntPipeDataCheck()
                         {
                             IndexNum = intNum += 1,
                             CheckObject = "管线点",
                             MapName = point.MapName,
                             ExpNum = point.ExpNum,
                             PipeMaxType = point.PipeMaxType,
                             PipeMinType = point.PipeMinType,
                             CheckType = strCheckType,
                             ErrorContent = strErrorContent,
                             Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                             Remarks = point.Remark,
                             X = point.X,
                             Y = point.Y,
                             Angle = 0,
                             PipeId = point.Id
                         })
                         .ToList();
        }

        /// <summary>
        /// 生成管线检查记录，位置为管线中点
        /// </summary>
        private EntPipeDataCheck PlineCheck(EntPipePline pline, string strCheckType, string strErrorContent, string strInformation)
        {
            // A missing end coordinate is taken as 0, which moves the midpoint and angle toward
            // the origin.
            Point start = new Point(pline.BenX ?? 0, pline.BenY ?? 0, 0);
            Point end = new Point(pline.EndX ?? 0, pline.EndY ?? 0, 0);
            // The record sits at the midpoint of the line; its sheet name is computed from that
            // midpoint, passing y before x as UpdateMapName does for points.
            Point midPoint = Calculation.GetMidPoint(start, end);
            return new EntPipeDataCheck()
            {
                IndexNum = intNum += 1,
                CheckObject = "管线段",
                MapName = Calculation.CalculationMapName(midPoint.y, midPoint.x, 0),
                ExpNum = pline.BenExpNum,
                EndExpNum = pline.EndExpNum,
                PipeMaxType = pline.PipeMaxType,
                PipeMinType = pline.PipeMinType,
                CheckType = strCheckType,
                ErrorContent = strErrorContent,
                Information = strInformation,
                Remarks = pline.Remark,
                X = midPoint.x,
                Y = midPoint.y,
                Angle = Calculation.GetLineAngleJust_DataCoor(start, end),
                PipeId = pline.Id
            };
        }

        /// <summary>
        /// 点号（大写）到管点的字典
        /// </summary>
        private Dictionary<string, EntPipePoint> GetDicPoints()
        {
            // TryAdd keeps the first point for a repeated upper-cased number and ignores the rest
            // instead of throwing.
            Dictionary<string, EntPipePoint> dicPoints = new Dictionary<string, EntPipePoint>();
            foreach (EntPipePoint point in points)
            {
                dicPoints.TryAdd(point.ExpNum.ToUpper(), point);
            }
            return dicPoints;
        }

        /// <summary>
        /// 端点埋深是否大于该点的井深
        /// </summary>
        private static bool IsDeeperThanWell(string strExpNum, double? dDepth, Dictionary<string, EntPipePoint> dicPoints)
        {
            EntPipePoint point;
            // An end whose number has no point is not flagged; a null depth compares false, so it
            // is not flagged either.
            return dicPoints.TryGetValue(strExpNum.ToUpper(), out point) && dDepth > point.WellDepth;
        }

        #endregion
    }
}
