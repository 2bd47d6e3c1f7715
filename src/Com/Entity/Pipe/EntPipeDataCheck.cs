/*
 * One check finding, as stored in PipeDataCheck and printed by the example. It holds the running
 * number, what was checked, the point numbers and types involved, the check type, error text and
 * details, and a position and angle. Records built by RequiredChecks set only ErrorContent and
 * Information.
 */
namespace Com.Entity.Pipe
{
    /// <summary>
    /// 数据检查记录实体类（PipeDataCheck表）
    /// </summary>
    public class EntPipeDataCheck
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int IndexNum { get; set; }
        public string CheckObject { get; set; } = "";
        public string MapName { get; set; } = "";
        public string ExpNum { get; set; } = "";
        public string EndExpNum { get; set; } = "";
        public string PipeMaxType { get; set; } = "";
        public string PipeMinType { get; set; } = "";
        public string CheckType { get; set; } = "";
        public string ErrorContent { get; set; } = "";
        public string Information { get; set; } = "";
        public string Remarks { get; set; } = "";
        public double X { get; set; }
        public double Y { get; set; }
        public double Angle { get; set; }
        public long PipeId { get; set; }
    }
}
