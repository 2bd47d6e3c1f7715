/*
 * Checks DaoPipePoint, the data access for pipe points, against the database that DatabaseTest
 * supplies. Points are stored, read by id, point number or a SQL condition, modified by column or
 * by whole row, looked up, relocated and deleted. Lines are added through DaoPipePline where a
 * point method reads them or changes them. The modify and delete calls that take both a point
 * number and an id act only when both match the same row, and numbers match regardless of case.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;
using DaoFactory;
using DaoFactory.DaoPipe;
using Xunit;

namespace Backend.Tests
{
    public class PipePointTests : DatabaseTest
    {
        private readonly DaoPipePoint daoPipePoint = new DaoPipePoint();
        private readonly DaoPipePline daoPipePline = new DaoPipePline();

        [Fact]
        public void PointsAreStoredReadAndDeleted()
        {
            EntPipePoint entPipePoint = new EntPipePoint()
            {
                ExpNum = "JS1", MapNum = "JS1", MapName = "3456.75-512.25", PipeMaxType = "给水", PipeMinType = "给水", X = 512300.5, Y = 3456780.25,
                Surf_H = 10.2, Feature = "三通", Subsid = "阀门井", WellDepth = 1.8, Belong = "水务", Pipes = 3, State = "新增", Remark = "备注",
                ExpNumX = 1, ExpNumY = 2, MapNumX = 3, MapNumY = 4, ExplainX = 5, ExplainY = 6, PsCheQiX = 7, PsCheQiY = 8, PsCheQiAngle = 0.5
            };
            // Adding one point returns its id; adding a list returns how many points were stored.
            long logId = daoPipePoint.AddData(entPipePoint);
            Assert.Equal(2, daoPipePoint.AddData(new List<EntPipePoint>() { NewPoint("JS2", 1, 1), NewPoint("YS1", 2, 2, "雨水") }));

            AssertSameFields(entPipePoint, daoPipePoint.GetData(logId));
            Assert.Equal(logId, daoPipePoint.GetData("js1").Single().Id);
            Assert.Equal(new[] { "JS1", "JS2", "YS1" }, daoPipePoint.GetData().Select(p => p.ExpNum));
            Assert.Equal(new[] { "JS2" }, daoPipePoint.GetDataHasWhere(new DaoAppFactory().Upper() + "(ExpNum) = 'JS2'").Select(p => p.ExpNum));
            // Only JS1 has PsCheQi values set; points built with NewPoint have none.
            Assert.Equal(new[] { "JS1" }, daoPipePoint.GetDataFromPsCheQi().Select(p => p.ExpNum));

            // The number matches but the id does not, so nothing is deleted.
            Assert.False(daoPipePoint.DeleteData("JS1", logId + 100));
            Assert.True(daoPipePoint.DeleteData("js1", logId));
            Assert.Null(daoPipePoint.GetData(logId));
            // The list overload returns the number of rows deleted.
            Assert.Equal(1, daoPipePoint.DeleteData(daoPipePoint.GetData("JS2")));
            Assert.Equal(new[] { "YS1" }, daoPipePoint.GetData().Select(p => p.ExpNum));
        }

        [Fact]
        public void ModifyingChangesOnlyTheNamedRowAndColumns()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0);
            js1.Id = daoPipePoint.AddData(js1);
            js2.Id = daoPipePoint.AddData(js2);
            daoPipePline.AddData(new List<EntPipePline>() { NewPline(js1, js2), NewPline(js2, js1) });

            // Returns 3: the point row plus the two line rows where JS1 is an end, as Ben of the
            // first and End of the second, all renamed to JS9.
            Assert.Equal(3, daoPipePoint.ModifyExpNum("JS9", js1.Id));
            Assert.Equal("JS9", daoPipePoint.GetData(js1.Id).ExpNum);
            Assert.Equal(new[] { "JS9|JS2", "JS2|JS9" }, daoPipePline.GetData().Select(l => l.BenExpNum + "|" + l.EndExpNum));

            // Returns 0 because JS9 is not the number of the row with js2.Id.
            Assert.Equal(0, daoPipePoint.ModifyPipePointValue("Remark", "错", "JS9", js2.Id));
            Assert.Equal(1, daoPipePoint.ModifyPipePointValue("Remark", "改", "js9", js1.Id));
            // Sets several columns in one call from name-value pairs, and Surf_H stays 10.
            Assert.Equal(1, daoPipePoint.ModifyPipePointValue(new Dictionary<string, object>() { { "Feature", "直线点" }, { "WellDepth", 2.5 } }, "JS9", js1.Id));
            EntPipePoint modified = daoPipePoint.GetData(js1.Id);
            Assert.Equal(("改", "直线点", 2.5, 10.0), (modified.Remark, modified.Feature, modified.WellDepth, modified.Surf_H));
            AssertSameFields(js2, daoPipePoint.GetData(js2.Id));

            js2.Remark = "整行";
            // The number is wrong for this id, so no row changes.
            Assert.Equal(0, daoPipePoint.ModifyData(js2, "JS1", js2.Id));
            Assert.Equal(1, daoPipePoint.ModifyData(js2, "JS2", js2.Id));
            Assert.Equal("整行", daoPipePoint.GetData(js2.Id).Remark);
        }

        [Fact]
        public void PointNumbersAreLookedUp()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0);
            js1.Id = daoPipePoint.AddData(js1);
            js2.Id = daoPipePoint.AddData(js2);
            daoPipePline.AddData(NewPline(js1, js2));

            // Returns the id of the point with that number, or 0 when there is none.
            Assert.Equal(js2.Id, daoPipePoint.IsHasPoint("js2"));
            Assert.Equal(0, daoPipePoint.IsHasPoint("JS3"));
            // With an id, the check is whether another point holds the number: JS1 belongs to
            // js1.Id itself, so the result is false, but seen from js2.Id the number is taken.
            Assert.False(daoPipePoint.IsHasPoint("JS1", js1.Id));
            Assert.True(daoPipePoint.IsHasPoint("JS1", js2.Id));
            // Counts the lines meeting the point; an unknown number gives 0.
            Assert.Equal(1, daoPipePoint.GetExpNumPipeNum("js1"));
            Assert.Equal(0, daoPipePoint.GetExpNumPipeNum("JS3"));
        }

        [Fact]
        public void LabelsMoveToThePointAndWellsTakeTheirDeepestLine()
        {
            EntPipePoint ys1 = NewPoint("YS1", 0, 0, "雨水"), ys2 = NewPoint("YS2", 10, 10, "雨水"), ys3 = NewPoint("YS3", 0, 10, "雨水");
            ys1.Subsid = ys2.Subsid = ys3.Subsid = "检查井";
            ys3.WellDepth = 5;
            List<EntPipePoint> points = new List<EntPipePoint>() { ys1, ys2, ys3 };
            points.ForEach(p => p.Id = daoPipePoint.AddData(p));
            // The last two NewPline arguments become the Ben and End depths.
            daoPipePline.AddData(new List<EntPipePline>() { NewPline(ys1, ys2, 1.5, 2.1), NewPline(ys2, ys3, 1.9, 2.4) });

            // Each well takes the deepest line end at it: YS1 has only 1.5, and YS2 takes the
            // larger of 2.1 and 1.9. YS3 keeps its preset 5 and is not counted, so the result is
            // 2.
            Assert.Equal(2, daoPipePoint.UpdateWellDepth());
            Assert.Equal(new double?[] { 1.5, 2.1, 5 }, daoPipePoint.GetData().Select(p => p.WellDepth));

            Assert.Equal(3, daoPipePoint.UpdateExpNumCoordinate(points));
            Assert.Equal(3, daoPipePoint.UpdateMapNumCoordinate(points));
            Assert.Equal(3, daoPipePoint.UpdateExplainCoordinate(points));
            // Only the two points passed get a marker; YS2's PsCheQiX stays null.
            Assert.Equal(2, daoPipePoint.UpdatePsCheQiCoordinateAndDirection(new List<EntPipePoint>() { ys1, ys3 }));
            EntPipePoint stored = daoPipePoint.GetData(ys2.Id);
            Assert.Equal(new double?[] { 10, 10, 10, 10, 10, 10, null }, new[] { stored.ExpNumX, stored.ExpNumY, stored.MapNumX, stored.MapNumY, stored.ExplainX, stored.ExplainY, stored.PsCheQiX });
            // YS1 starts the line to (10,10), so its angle is pi/4; YS3, which only ends a line,
            // gets 0.
            Assert.Equal(System.Math.PI / 4, daoPipePoint.GetData(ys1.Id).PsCheQiAngle.Value, 9);
            Assert.Equal(0, daoPipePoint.GetData(ys3.Id).PsCheQiAngle);
        }

        [Fact]
        public void DistinctSheetsAndTypesAreListed()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), ys1 = NewPoint("YS1", 0, 0, "雨水"), ws1 = NewPoint("WS1", 0, 0, "污水");
            js1.MapName = "B";
            ys1.MapName = "A";
            daoPipePoint.AddData(new List<EntPipePoint>() { js1, ys1, ws1 });

            // Sheet names come back sorted, and WS1, which has no sheet name set, adds none.
            Assert.Equal(new[] { "A", "B" }, daoPipePoint.GetDistinctMapName());
            // Lists the distinct types of the points on sheet A only.
            Assert.Equal(new[] { "雨水" }, daoPipePoint.GetDistinctPipeType("A"));
            Assert.Equal(3, daoPipePoint.GetDistinctPipeType().Count);
        }
    }
}
