/*
 * One row of the PipePline table: a segment joining a start and an end point number. It carries
 * copies of the endpoint coordinates and ground heights, plus depths, section, material, burial
 * method and the positions of the flow-direction labels at both ends. Length and
 * GetTopBottomDifference derive length and gradient from the nullable fields.
 */
using System;

namespace Com.Entity.Pipe
{
    /// <summary>
    /// 管线实体类（PipePline表）
    /// </summary>
    public class EntPipePline
    {
        public long Id { get; set; }
        /// <summary>
        /// 起点号
        /// </summary>
        public string BenExpNum { get; set; } = "";
        /// <summary>
        /// 终点号
        /// </summary>
        public string EndExpNum { get; set; } = "";
        public string PipeMaxType { get; set; } = "";
        public string PipeMinType { get; set; } = "";
        public double? BenX { get; set; }
        public double? BenY { get; set; }
        public double? EndX { get; set; }
        public double? EndY { get; set; }
        public double? BenSurf_H { get; set; }
        public double? EndSurf_H { get; set; }
        public double? BenDepth { get; set; }
        public double? EndDepth { get; set; }
        /// <summary>
        /// 管径断面
        /// </summary>
        public string D_S { get; set; } = "";
        public string Material { get; set; } = "";
        /// <summary>
        /// 埋设方式
        /// </summary>
        public string Buried { get; set; } = "";
        public int? TotalHole { get; set; }
        public int? UsedHole { get; set; }
        public int? CabNum { get; set; }
        public string PressureOrVoltage { get; set; } = "";
        public string Belong { get; set; } = "";
        public string State { get; set; } = "";
        public string Remark { get; set; } = "";
        #region 注记位置
        public double? BenPsCheQiX { get; set; }
        public double? BenPsCheQiY { get; set; }
        public double? BenPsCheQiAngle { get; set; }
        public double? EndPsCheQiX { get; set; }
        public double? EndPsCheQiY { get; set; }
        public double? EndPsCheQiAngle { get; set; }
        #endregion

        /// <summary>
        /// 管线长度，缺少的坐标按0计
        /// </summary>
        public double Length
        {
            get
            {
                // Sample: start (512300, 3456780) and end (512340, 3456780) give dx 40 and dy 0,
                // so the length is 40. If one end lacks coordinates, the length is measured from
                // the origin.
                double dx = (EndX ?? 0) - (BenX ?? 0);
                double dy = (EndY ?? 0) - (BenY ?? 0);
                return Math.Sqrt(dx * dx + dy * dy);
            }
        }

        /// <summary>
        /// 管顶底差：终点管高减起点管高，正值为逆坡
        /// </summary>
        /// <returns>高差，缺少数据时为0</returns>
        public double GetTopBottomDifference()
        {
            // If any of the four values is missing the method returns 0, which cannot be told
            // apart from a level pipe.
            if (BenSurf_H == null || BenDepth == null || EndSurf_H == null || EndDepth == null)
            {
                return 0;
            }
            // Pipe height is ground minus depth. For ground 10.1 and depth 1.7 at the start and
            // 10.0 and 1.4 at the end, the heights are 8.4 and 8.6. The result is +0.2, which
            // counts as reverse slope.
            return ((double)EndSurf_H - (double)EndDepth) - ((double)BenSurf_H - (double)BenDepth);
        }
    }
}
