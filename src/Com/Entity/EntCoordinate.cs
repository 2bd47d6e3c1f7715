/*
 * One row of the redundantCoordinate table: a point number with plane coordinates and elevation.
 * The DaoCoordinatetBase contract exchanges lists of these.
 */
namespace Com.Entity
{
    /// <summary>
    /// 冗余坐标实体类（redundantCoordinate表）
    /// </summary>
    public class EntCoordinate
    {
        public string ExpNum { get; set; } = "";
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// 高程
        /// </summary>
        public double H { get; set; }
    }
}
