/*
 * Static geometry helpers built on the Point struct: the midpoint of two points, the map-sheet
 * name for a coordinate, and a line's direction folded so that text written along the line reads
 * upright.
 */
using System;
using System.Globalization;
using Com.Struct;

namespace Com
{
    /// <summary>
    /// 坐标计算
    /// </summary>
    public static class Calculation
    {
        /// <summary>
        /// 获取两点的中点
        /// </summary>
        public static Point GetMidPoint(Point start, Point end)
        {
            return new Point((start.x + end.x) / 2, (start.y + end.y) / 2, (start.z + end.z) / 2);
        }

        /// <summary>
        /// 计算点所在的图幅名称（西南角公里数，北坐标在前）
        /// </summary>
        /// <param name="y">北坐标</param>
        /// <param name="x">东坐标</param>
        /// <param name="intScale">比例尺级别，0为1:500</param>
        /// <returns>图幅名称</returns>
        public static string CalculationMapName(double y, double x, int intScale)
        {
            // The sheet side doubles with each scale level: level 0 gives 250, level 1 gives 500,
            // level 2 gives 1000.
            double dSize = 250 * Math.Pow(2, intScale);
            // Worked at level 0: y 3456780 / 250 floors to 13827, times 250 is 3456750, / 1000 is
            // 3456.75; x 512300 gives 512.25. The name is "3456.75-512.25".
            double dSouth = Math.Floor(y / dSize) * dSize / 1000;
            double dWest = Math.Floor(x / dSize) * dSize / 1000;
            return dSouth.ToString("0.00", CultureInfo.InvariantCulture) + "-" + dWest.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取线的方向角（弧度），保证沿线文字正向可读
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        /// <returns>(-π/2, π/2] 内的角度</returns>
        public static double GetLineAngleJust_DataCoor(Point start, Point end)
        {
            double dAngle = Math.Atan2(end.y - start.y, end.x - start.x);
            // A line pointing due west (atan2 = π) folds to 0, and one pointing due south (−π/2)
            // folds to π/2.
            if (dAngle > Math.PI / 2)
            {
                dAngle -= Math.PI;
            }
            else if (dAngle <= -Math.PI / 2)
            {
                dAngle += Math.PI;
            }
            return dAngle;
        }
    }
}
