/*
 * Cleans and derives pipe data by reading and writing through a PipePoint and a PipePline data
 * access object. DataDisposal runs the steps switched on by the Is... flags in a fixed order, each
 * step reloading from the database so it sees what earlier steps saved. DataDisposalToDrawMap
 * follows it by copying point coordinates onto line ends and moving the labels onto the points.
 * DataPointExpMethodToPline links consecutive point numbers with new lines, and UpdateMapName and
 * UpdateMapNum fill sheet names and per-sheet numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com;
using Com.Configure;
using Com.Entity.Pipe;
using DaoBase.DaoPipe;

namespace DaoSQLite.DaoPipe
{
    /// <summary>
    /// 管线数据处理，通过管点、管线数据访问类完成
    /// </summary>
    public class DaoPipeDispose : DaoPipeDisposeBase
    {
        /// <summary>
        /// 管点数据访问
        /// </summary>
        private readonly DaoPipePoint daoPipePoint = new DaoPipePoint();

        /// <summary>
        /// 管线数据访问
        /// </summary>
        private readonly DaoPipePline daoPipePline = new DaoPipePline();

        /// <summary>
        /// 管点数据处理并同步到图层：处理后将管线端点、各注记放到管点上，排水流向注记只放排水管点和管线
        /// </summary>
        public override void DataDisposalToDrawMap()
        {
            DataDisposal();
            // Line end coordinates are synced before the labels are moved, because the line
            // drainage labels below take their position and angle from those end coordinates.
            UpdatePipePointCoor();
            List<EntPipePoint> points = daoPipePoint.GetData();
            daoPipePoint.UpdateExpNumCoordinate(points);
            daoPipePoint.UpdateMapNumCoordinate(points);
            daoPipePoint.UpdateExplainCoordinate(points);
            // Only points whose minor type counts as drainage get their flow label moved.
            daoPipePoint.UpdatePsCheQiCoordinateAndDirection(points.Where(p => SystemConfigure.IsDrainage(p.PipeMinType)).ToList());
            // The lines are read after the coordinate sync above, so the labels use the updated
            // end coordinates.
            List<EntPipePline> plines = daoPipePline.GetData().Where(l => SystemConfigure.IsDrainage(l.PipeMinType)).ToList();
            daoPipePline.UpdateBenPsCheQiCoordinateAndDirection(plines);
            daoPipePline.UpdateEndPsCheQiCoordinateAndDirection(plines);
        }

        /// <summary>
        /// 管点数据处理：按选项依次执行各步骤
        /// </summary>
        public override void DataDisposal()
        {
            if (IsAgainWriteExpNum)
            {
                // Normalising numbers comes first, so the later steps that match numbers work on
                // trimmed, upper-cased values.
                AgainWriteExpNum();
            }
            if (IsDestroyPipePline)
            {
                // Lines are deleted when either end number has no pipe point, compared
                // upper-cased.
                List<string> lstExpNums = daoPipePoint.GetData().Select(p => p.ExpNum.ToUpper()).ToList();
                daoPipePline.DeleteData(daoPipePline.GetData().Where(l => !lstExpNums.Contains(l.BenExpNum.ToUpper()) || !lstExpNums.Contains(l.EndExpNum.ToUpper())).ToList());
            }
            if (IsDisposePipePoint)
            {
                // The pipe count of a point is the number of lines that start or end at its
                // number.
                ModifyPoints((point, lines, dicPoints) => point.Pipes = lines.Count);
            }
            if (IsFillInBelong)
            {
                ModifyPoints((point, lines, dicPoints) =>
                {
                    if (point.Belong == "")
                    {
                        // An empty owner is filled from the first line at the point whose owner is
                        // not empty, and stays empty if there is none.
                        point.Belong = lines.Select(l => l.Belong).FirstOrDefault(s => s != "") ?? "";
                    }
                });
            }
            if (IsFillIFeatureOnPipeNum)
            {
                ModifyPoints((point, lines, dicPoints) =>
                {
                    if (point.Feature == "" && lines.Count >= 2)
                    {
                        // An empty feature is set only when two or more lines meet: two gives a
                        // straight point, three a three-way, four a four-way, and five or more a
                        // multi-way.
                        point.Feature = lines.Count == 2 ? "直线点" : lines.Count == 3 ? "三通" : lines.Count == 4 ? "四通" : "多通";
                    }
                });
            }
            if (IsIncludedAngleFeature)
            {
                // Runs after the pipe-count feature step, so a straight point set there can still
                // be turned into a turning point by angle.
                ModifyPoints(IncludedAngleFeature);
            }
            if (IsFillInMapName)
            {
                // Passing 0 keeps the computed sheet names and does not replace them with sequence
                // numbers.
                UpdateMapName(0);
            }
            if (IsFillInMapNum)
            {
                UpdateMapNum();
            }
        }

        /// <summary>
        /// 根据点号顺序生成管线：同一前缀且编号相连的管点由小到大连线，已有连线的不再生成
        /// </summary>
        public override void DataPointExpMethodToPline()
        {
            // Points are sorted by prefix and then by number, so neighbours in this list are
            // candidates for a link.
            List<EntPipePoint> points = OrderByExpNum(daoPipePoint.GetData()).ToList();
            for (int i = 1; i < points.Count; i++)
            {
                EntPipePoint benPoint = points[i - 1];
                EntPipePoint endPoint = points[i];
                int intBenNumber, intEndNumber;
                string strBenCode = SystemConfigure.SplitExpNum(benPoint.ExpNum, out intBenNumber);
                string strEndCode = SystemConfigure.SplitExpNum(endPoint.ExpNum, out intEndNumber);
                // A line is made only when both points split into the same prefix, ignoring case,
                // and the end number is exactly one more; for example, prefix "JS" with 5 and 6 is
                // linked, while 5 and 7 are skipped.
                if (!string.Equals(strBenCode, strEndCode, StringComparison.OrdinalIgnoreCase) || intEndNumber != intBenNumber + 1)
                {
                    continue;
                }
                EntPipePline pline = new EntPipePline()
                {
                    BenExpNum = benPoint.ExpNum,
                    EndExpNum = endPoint.ExpNum,
                    PipeMaxType = benPoint.PipeMaxType,
                    PipeMinType = benPoint.PipeMinType,
                    BenX = benPoint.X,
                    BenY = benPoint.Y,
                    BenSurf_H = benPoint.Surf_H,
                    EndX = endPoint.X,
                    EndY = endPoint.Y,
                    EndSurf_H = endPoint.Surf_H
                };
                // The existing-line check matches both directions, so a line from 6 to 5 already
                // in the table stops a new line from 5 to 6.
                if (!daoPipePline.HavePipePline(pline))
                {
                    daoPipePline.AddData(pline);
                }
            }
        }

        /// <summary>
        /// 管线端点坐标同步到管点
        /// </summary>
        public override void UpdatePipePointCoor()
        {
            // Every line is passed, so all line ends take the coordinates and ground height of
            // their current points.
            daoPipePline.UpdatePipePlineNoteCoordinate(daoPipePline.GetData());
        }

        /// <summary>
        /// 填写图幅名称；编号起始值大于0时按图幅名称顺序改为编号
        /// </summary>
        /// <param name="intNumber">编号起始值</param>
        public override void UpdateMapName(int intNumber = 0)
        {
            List<EntPipePoint> points = daoPipePoint.GetData();
            // Sheet names are recomputed for every point from its coordinates, with Y passed
            // before X.
            points.ForEach(p => p.MapName = Calculation.CalculationMapName(p.Y, p.X, 0));
            if (intNumber > 0)
            {
                // With sheet names sorted as ["A", "B", "C"] and intNumber 10, points on A get
                // "10", on B "11" and on C "12".
                List<string> lstMapNames = points.Select(p => p.MapName).Distinct().OrderBy(s => s, StringComparer.Ordinal).ToList();
                points.ForEach(p => p.MapName = (intNumber + lstMapNames.IndexOf(p.MapName)).ToString());
            }
            daoPipePoint.ModifyData(points);
        }

        /// <summary>
        /// 填写图上点号：每个图幅、每种管类内按点号顺序编为前缀加1、2、3…
        /// </summary>
        public override void UpdateMapNum()
        {
            // The counter restarts for each pair of sheet name and minor type, so three "JS"
            // points in one group become JS1, JS2 and JS3 in point-number order.
            List<EntPipePoint> points = daoPipePoint.GetData();
            foreach (var group in points.GroupBy(p => new { p.MapName, p.PipeMinType }))
            {
                int intIndex = 0;
                foreach (EntPipePoint point in OrderByExpNum(group))
                {
                    point.MapNum = SystemConfigure.SplitExpNum(point.ExpNum, out _) + (intIndex += 1);
                }
            }
            daoPipePoint.ModifyData(points);
        }

        #region 处理步骤

        /// <summary>
        /// 管点号、管线端点号去空格并大写
        /// </summary>
        private void AgainWriteExpNum()
        {
            List<EntPipePoint> points = daoPipePoint.GetData();
            // Every point is saved back, even those whose number did not change.
            points.ForEach(p => p.ExpNum = p.ExpNum.Trim().ToUpper());
            daoPipePoint.ModifyData(points);
            List<EntPipePline> plines = daoPipePline.GetData();
            plines.ForEach(l =>
            {
                l.BenExpNum = l.BenExpNum.Trim().ToUpper();
                l.EndExpNum = l.EndExpNum.Trim().ToUpper();
            });
            // Line end numbers get the same trim and upper-casing, so lines still match their
            // points after the rename.
            daoPipePline.ModifyData(plines);
        }

        /// <summary>
        /// 按夹角填写点特征：两条管线在该点转向超过10°为转折点，否则为直线点
        /// </summary>
        private static void IncludedAngleFeature(EntPipePoint point, List<EntPipePline> lines, Dictionary<string, EntPipePoint> dicPoints)
        {
            // Only points with exactly two lines are handled, and only when the feature is empty
            // or already straight or turning, so other features are never overwritten.
            if (lines.Count != 2 || (point.Feature != "" && point.Feature != "直线点" && point.Feature != "转折点"))
            {
                return;
            }
            List<EntPipePoint> otherPoints = new List<EntPipePoint>();
            foreach (EntPipePline line in lines)
            {
                // The other end is whichever number does not match this point, ignoring case; a
                // line whose both ends carry the point's number takes its start number.
                string strOther = string.Equals(line.BenExpNum, point.ExpNum, StringComparison.OrdinalIgnoreCase) ? line.EndExpNum : line.BenExpNum;
                EntPipePoint otherPoint;
                if (!dicPoints.TryGetValue(strOther.ToUpper(), out otherPoint))
                {
                    // If either neighbour number has no point, the feature is left as it was.
                    return;
                }
                otherPoints.Add(otherPoint);
            }
            double dAngle1 = Math.Atan2(otherPoints[0].Y - point.Y, otherPoints[0].X - point.X);
            double dAngle2 = Math.Atan2(otherPoints[1].Y - point.Y, otherPoints[1].X - point.X);
            // The difference of the two bearings, in degrees, is folded into the range 0 to 180
            // below; for example, neighbours due east and due west give 180.
            double dIncluded = Math.Abs(dAngle1 - dAngle2) * 180 / Math.PI;
            if (dIncluded > 180)
            {
                dIncluded = 360 - dIncluded;
            }
            // 180 minus the included angle is the turn: east and west give 0, so the point stays
            // straight, while east and north give 90, which exceeds 10, so it becomes a turning
            // point.
            point.Feature = 180 - dIncluded > 10 ? "转折点" : "直线点";
        }

        /// <summary>
        /// 逐个管点按其管线修改并保存
        /// </summary>
        /// <param name="actModify">修改方法：管点、该点的管线、点号（大写）到管点的字典</param>
        private void ModifyPoints(Action<EntPipePoint, List<EntPipePline>, Dictionary<string, EntPipePoint>> actModify)
        {
            // Points and lines are loaded once per call; every point is saved at the end, whether
            // or not the action changed it.
            List<EntPipePoint> points = daoPipePoint.GetData();
            List<EntPipePline> plines = daoPipePline.GetData();
            Dictionary<string, EntPipePoint> dicPoints = new Dictionary<string, EntPipePoint>();
            foreach (EntPipePoint point in points)
            {
                // TryAdd keeps the first point for a repeated upper-cased number.
                dicPoints.TryAdd(point.ExpNum.ToUpper(), point);
            }
            foreach (EntPipePoint point in points)
            {
                string strExpNum = point.ExpNum.ToUpper();
                // Each point scans the whole line list for ends matching its upper-cased number,
                // so the cost grows with points times lines.
                actModify(point, plines.Where(l => l.BenExpNum.ToUpper() == strExpNum || l.EndExpNum.ToUpper() == strExpNum).ToList(), dicPoints);
            }
            daoPipePoint.ModifyData(points);
        }

        /// <summary>
        /// 按点号排序：先前缀，再编号
        /// </summary>
        private static IEnumerable<EntPipePoint> OrderByExpNum(IEnumerable<EntPipePoint> points)
        {
            // The prefix is compared upper-cased and ordinal, then the number is compared as an
            // integer so 9 comes before 10, and the full number breaks ties.
            return points.OrderBy(p => SystemConfigure.SplitExpNum(p.ExpNum, out _).ToUpper(), StringComparer.Ordinal)
                         .ThenBy(p =>
                         {
                             int intNumber;
                             SystemConfigure.SplitExpNum(p.ExpNum, out intNumber);
                             return intNumber;
                         })
                         .ThenBy(p => p.ExpNum, StringComparer.Ordinal);
        }

        #endregion
    }
}
