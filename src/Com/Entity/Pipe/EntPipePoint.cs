/*
 * One row of the PipePoint table: a surveyed point with its survey number, map number and sheet,
 * major and minor type, and plane coordinates. It also holds nullable ground height and well
 * depth, feature and appendage text, ownership, and label anchor positions. Pipes is the number of
 * lines meeting at the point. FeaturelogicCheck compares Pipes with the count the Feature implies.
 * PointRequiredIsNullCheck treats X or Y equal to 0 as missing coordinates.
 */
namespace Com.Entity.Pipe
{
    /// <summary>
    /// 管点实体类（PipePoint表）
    /// </summary>
    public class EntPipePoint
    {
        public long Id { get; set; }
        /// <summary>
        /// 物探点号
        /// </summary>
        public string ExpNum { get; set; } = "";
        /// <summary>
        /// 图上点号
        /// </summary>
        public string MapNum { get; set; } = "";
        /// <summary>
        /// 图幅名称
        /// </summary>
        public string MapName { get; set; } = "";
        public string PipeMaxType { get; set; } = "";
        public string PipeMinType { get; set; } = "";
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// 地面高程
        /// </summary>
        public double? Surf_H { get; set; }
        /// <summary>
        /// 点特征
        /// </summary>
        public string Feature { get; set; } = "";
        /// <summary>
        /// 附属物
        /// </summary>
        public string Subsid { get; set; } = "";
        public double? WellDepth { get; set; }
        /// <summary>
        /// 权属
        /// </summary>
        public string Belong { get; set; } = "";
        /// <summary>
        /// 管点连接的管线数
        /// </summary>
        public int Pipes { get; set; }
        public string State { get; set; } = "";
        public string Remark { get; set; } = "";
        #region 注记位置
        public double? ExpNumX { get; set; }
        public double? ExpNumY { get; set; }
        public double? MapNumX { get; set; }
        public double? MapNumY { get; set; }
        public double? ExplainX { get; set; }
        public double? ExplainY { get; set; }
        public double? PsCheQiX { get; set; }
        public double? PsCheQiY { get; set; }
        public double? PsCheQiAngle { get; set; }
        #endregion
    }
}
