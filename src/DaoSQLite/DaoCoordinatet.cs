/*
 * Stores redundant coordinates in the redundantCoordinate table and turns those whose point number
 * has no pipe point into new PipePoint rows. WriteCoordinateToDB bulk-inserts in one transaction,
 * and CoordinatetDataToPointTable reads the unmatched rows through ReaderCoordinateNoPoint, maps
 * them and passes them to the pipe point batch insert.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity;
using Com.Entity.Pipe;
using Dapper;
using static DaoSQLite.DaoSQLiteHelper;

namespace DaoSQLite
{
    /// <summary>
    /// 冗余坐标数据访问（redundantCoordinate表）
    /// </summary>
    public class DaoCoordinatet : DaoBase.DaoCoordinatetBase
    {
        /// <summary>
        /// 冗余坐标写入数据库
        /// </summary>
        public override void WriteCoordinateToDB(List<EntCoordinate> coordinates)
        {
            Transaction(tran => Conn.Execute(GetInsertSql("redundantCoordinate", typeof(EntCoordinate)), coordinates, tran));
        }

        /// <summary>
        /// 没有管点的冗余坐标写入点表
        /// </summary>
        /// <returns>写入行数</returns>
        public override int CoordinatetDataToPointTable()
        {
            // Only the number, X and Y carry over, and H becomes the ground height Surf_H; every
            // other point field keeps its default.
            List<EntPipePoint> points = ReaderCoordinateNoPoint()
                .Select(c => new EntPipePoint() { ExpNum = c.ExpNum, X = c.X, Y = c.Y, Surf_H = c.H })
                .ToList();
            return new DaoPipe.DaoPipePoint().AddData(points);
        }

        /// <summary>
        /// 读取点号没有管点的冗余坐标
        /// </summary>
        public override List<EntCoordinate> ReaderCoordinateNoPoint()
        {
            // upper() on both sides makes the match case-insensitive, so coordinate "a1" counts as
            // covered by point "A1".
            return Conn.Query<EntCoordinate>(@"select * from redundantCoordinate as c
                where not exists (select 1 from PipePoint as p where upper(p.ExpNum) = upper(c.ExpNum)) order by c.Id").ToList();
        }
    }
}
