/*
 * Covers the move of stored coordinates into pipe points, and the writing of PDA point and line
 * rows. Coordinate tests go through the DaoFactory classes and then read back through
 * DaoPipePoint. PDA tests insert one entity of each kind and compare every field of the row read
 * back by raw Dapper queries.
 */
using System.Collections.Generic;
using System.Linq;
using Com;
using Com.Entity;
using Com.Entity.PDA;
using Com.Entity.Pipe;
using Dapper;
using DaoFactory;
using DaoFactory.DaoPDA;
using DaoFactory.DaoPipe;
using Xunit;

namespace Backend.Tests
{
    public class CoordinateAndPDATests : DatabaseTest
    {
        [Fact]
        public void CoordinatesWithoutAPointBecomePointsOnce()
        {
            DaoPipePoint daoPipePoint = new DaoPipePoint();
            // JS1 exists beforehand, so the coordinate "js1" already has a point, because numbers
            // are compared regardless of letter case.
            daoPipePoint.AddData(NewPoint("JS1", 1, 1));
            DaoCoordinatet daoCoordinatet = new DaoCoordinatet();
            daoCoordinatet.WriteCoordinateToDB(new List<EntCoordinate>()
            {
                new EntCoordinate() { ExpNum = "js1", X = 5, Y = 5, H = 5 },
                new EntCoordinate() { ExpNum = "JS8", X = 512300.5, Y = 3456780.25, H = 10.5 },
                new EntCoordinate() { ExpNum = "JS9", X = 512310, Y = 3456790, H = 11 }
            });

            Assert.Equal(new[] { "JS8", "JS9" }, daoCoordinatet.ReaderCoordinateNoPoint().Select(c => c.ExpNum));
            // Only JS8 and JS9 become points. Their X, Y and H go to X, Y and Surf_H.
            Assert.Equal(2, daoCoordinatet.CoordinatetDataToPointTable());
            EntPipePoint js8 = daoPipePoint.GetData("JS8").Single();
            Assert.Equal((512300.5, 3456780.25, 10.5), (js8.X, js8.Y, js8.Surf_H.Value));
            Assert.Single(daoPipePoint.GetData("JS9"));
            // A second run finds every coordinate already has a point and creates none, so the
            // table keeps 3 rows.
            Assert.Equal(0, daoCoordinatet.CoordinatetDataToPointTable());
            Assert.Equal(3, daoPipePoint.GetData().Count);
        }

        [Fact]
        public void PDAExportWritesEveryField()
        {
            EntPDAPoint pdaPoint = new EntPDAPoint() { ExpNum = "JS1", PipeType = "给水", X = 512300.5, Y = 3456780.25, Surf_H = 10.2, Feature = "三通", Subsid = "阀门", Remark = "备注" };
            EntPDAPline pdaPline = new EntPDAPline() { BenExpNum = "JS1", EndExpNum = "JS2", PipeType = "给水", D_S = "100", Material = "钢", BenDepth = 1.1, EndDepth = 1.3, Remark = "备注" };
            new DaoPDAPoint().AddData(new List<EntPDAPoint>() { pdaPoint });
            new DaoPDAPline().AddData(new List<EntPDAPline>() { pdaPline });

            // Every field except Id must survive the insert and read-back.
            AssertSameFields(pdaPoint, ComApplication.DataConn.Query<EntPDAPoint>("select * from PDA_Point").Single());
            AssertSameFields(pdaPline, ComApplication.DataConn.Query<EntPDAPline>("select * from PDA_Pline").Single());
        }
    }
}
