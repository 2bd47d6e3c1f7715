/*
 * A mutable value type holding x, y and z. Each assignment makes an independent copy, and the
 * helpers in Calculation take and return it by value.
 */
namespace Com.Struct
{
    /// <summary>
    /// 三维坐标点
    /// </summary>
    public struct Point
    {
        public double x;
        public double y;
        public double z;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
