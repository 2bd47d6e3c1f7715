/*
 * Checks DaoPipePline, the data access for pipe lines, against the database that DatabaseTest
 * supplies. Lines are built with NewPline from points or written out in full. They are then
 * stored, looked up by id, point number or a SQL condition, modified, moved to follow their
 * points, given PsCheQi markers and deleted. Lookups by point number ignore case, and calls that
 * name both ends also need those ends in the stored order.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;
using DaoFactory.DaoPipe;
using Xunit;

namespace Backend.Tests
{
    public class PipePlineTests : DatabaseTest
    {
        private readonly DaoPipePoint daoPipePoint = new DaoPipePoint();
        private readonly DaoPipePline daoPipePline = new DaoPipePline();

        [Fact]
        public void LinesAreStoredReadAndDeleted()
        {
            EntPipePline entPipePline = new EntPipePline()
            {
                BenExpNum = "DL1", EndExpNum = "DL2", PipeMaxType = "电力", PipeMinType = "电力", BenX = 0, BenY = 0, EndX = 30, EndY = 40,
                BenSurf_H = 10, EndSurf_H = 9.5, BenDepth = 1.1, EndDepth = 1.3, D_S = "400X300", Material = "铜", Buried = "管块",
                TotalHole = 6, UsedHole = 2, CabNum = 2, PressureOrVoltage = "10", Belong = "供电", State = "新增", Remark = "备注",
                BenPsCheQiX = 1, BenPsCheQiY = 2, BenPsCheQiAngle = 0.3, EndPsCheQiX = 4, EndPsCheQiY = 5, EndPsCheQiAngle = 0.6
            };
            // Adding one line returns its id; adding a list returns how many lines were stored.
            long logId = daoPipePline.AddData(entPipePline);
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0), js3 = NewPoint("JS3", 20, 0);
            Assert.Equal(3, daoPipePline.AddData(new List<EntPipePline>() { NewPline(js1, js2), NewPline(js2, js3), NewPline(js3, js1) }));

            EntPipePline stored = daoPipePline.GetData(logId);
            AssertSameFields(entPipePline, stored);
            // Length is derived from the end coordinates: from (0,0) to (30,40) it is 50.
            Assert.Equal(50, stored.Length, 9);
            Assert.Equal(4, daoPipePline.GetData().Count);
            // The argument is a SQL condition on the line columns.
            Assert.Equal(new[] { "JS2|JS3" }, daoPipePline.GetDataHasWhere("upper(BenExpNum) = 'JS2'").Select(l => l.BenExpNum + "|" + l.EndExpNum));
            // Matches lines that have the number at either end, ignoring case.
            List<EntPipePline> atJs2 = daoPipePline.GetPipePlineDataFromExpNum("js2");
            Assert.Equal(new[] { "JS1|JS2", "JS2|JS3" }, atJs2.Select(l => l.BenExpNum + "|" + l.EndExpNum));

            // This call is rejected because the ends must be given in stored order, Ben then End;
            // the case of the numbers does not matter.
            Assert.False(daoPipePline.DeleteData("JS2", "JS1", atJs2[0].Id));
            Assert.True(daoPipePline.DeleteData("js1", "js2", atJs2[0].Id));
            // The entity and list overloads return the number of rows deleted, while the id
            // overload returns whether a row was deleted.
            Assert.Equal(1, daoPipePline.DeleteData(atJs2[1]));
            Assert.False(daoPipePline.DeleteData(atJs2[1].Id));
            Assert.True(daoPipePline.DeleteData(logId));
            // Of the four lines only JS3-JS1 is left, so deleting everything read back removes 1.
            Assert.Equal(1, daoPipePline.DeleteData(daoPipePline.GetData()));
            Assert.Empty(daoPipePline.GetData());
        }

        [Fact]
        public void ModifyingChangesOnlyTheNamedRow()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0), js3 = NewPoint("JS3", 20, 0);
            daoPipePline.AddData(new List<EntPipePline>() { NewPline(js1, js2), NewPline(js2, js3) });
            List<EntPipePline> plines = daoPipePline.GetData();
            EntPipePline other = plines[1];

            EntPipePline changed = NewPline(js1, js3);
            changed.Material = "钢";
            // The ends passed identify the row as it is stored, JS1-JS2, not by the new JS1-JS3
            // values, so this call finds nothing.
            Assert.False(daoPipePline.ModifyData(changed, "JS1", "JS3", plines[0].Id));
            Assert.True(daoPipePline.ModifyData(changed, "js1", "JS2", plines[0].Id));
            AssertSameFields(changed, daoPipePline.GetData(plines[0].Id));
            AssertSameFields(other, daoPipePline.GetData(other.Id));

            // Sets one named column. Swapping the ends in the next call matches no row and returns
            // 0.
            Assert.Equal(1, daoPipePline.ModifyPipePlineValue("D_S", "200", "JS2", "JS3", other.Id));
            Assert.Equal(0, daoPipePline.ModifyPipePlineValue("D_S", "300", "JS3", "JS2", other.Id));
            // BenDepth keeps its earlier value.
            Assert.Equal(("200", 1.2), (daoPipePline.GetData(other.Id).D_S, daoPipePline.GetData(other.Id).BenDepth));

            other.Remark = "批量";
            Assert.Equal(1, daoPipePline.ModifyData(new List<EntPipePline>() { other }));
            Assert.Equal("批量", daoPipePline.GetData(other.Id).Remark);
        }

        [Fact]
        public void LineEndsFollowTheirPointsAndFlagsTakeTheLineAngle()
        {
            EntPipePoint ys1 = NewPoint("YS1", 0, 0, "雨水"), ys2 = NewPoint("YS2", 10, 0, "雨水");
            daoPipePline.AddData(new List<EntPipePline>() { NewPline(ys1, ys2), NewPline(ys2, NewPoint("YS3", 0, 0, "雨水")) });
            // YS2 moves after the lines were built, and YS3 is never stored as a point.
            ys2.X = 20;
            ys2.Y = 20;
            ys2.Surf_H = 12;
            daoPipePoint.AddData(new List<EntPipePoint>() { ys1, ys2 });

            // Both lines are rewritten from the stored points: YS2's ends take (20,20) and Surf_H
            // 12, while line two's end at the unstored YS3 keeps its old values.
            Assert.Equal(2, daoPipePline.UpdatePipePlineNoteCoordinate(daoPipePline.GetData()));
            List<EntPipePline> plines = daoPipePline.GetData();
            Assert.Equal(new double?[] { 0, 0, 10, 20, 20, 12 }, new[] { plines[0].BenX, plines[0].BenY, plines[0].BenSurf_H, plines[0].EndX, plines[0].EndY, plines[0].EndSurf_H });
            Assert.Equal(new double?[] { 20, 20, 12, 0, 0, 10 }, new[] { plines[1].BenX, plines[1].BenY, plines[1].BenSurf_H, plines[1].EndX, plines[1].EndY, plines[1].EndSurf_H });

            // NewPline leaves the markers unset.
            Assert.Empty(daoPipePline.GetDataFromBenPsCheQi());
            // Each call updates only the lines passed in and returns how many it updated.
            Assert.Equal(1, daoPipePline.UpdateBenPsCheQiCoordinateAndDirection(plines.Take(1).ToList()));
            Assert.Equal(2, daoPipePline.UpdateEndPsCheQiCoordinateAndDirection(plines));
            EntPipePline flagged = daoPipePline.GetDataFromBenPsCheQi().Single();
            Assert.Equal((0.0, 0.0, 20.0, 20.0), (flagged.BenPsCheQiX.Value, flagged.BenPsCheQiY.Value, flagged.EndPsCheQiX.Value, flagged.EndPsCheQiY.Value));
            // The angle is the line direction from (0,0) to (20,20), atan2(20, 20) = pi/4, and it
            // is the same at both ends.
            Assert.Equal(System.Math.PI / 4, flagged.BenPsCheQiAngle.Value, 9);
            Assert.Equal(System.Math.PI / 4, flagged.EndPsCheQiAngle.Value, 9);
            Assert.Equal(2, daoPipePline.GetDataFromEndPsCheQi().Count);
        }

        [Fact]
        public void ALineBetweenTwoNumbersIsFoundEitherWayRound()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0), js3 = NewPoint("JS3", 20, 0);
            daoPipePline.AddData(NewPline(js1, js2));

            // The line is found either way round and regardless of case.
            Assert.True(daoPipePline.HavePipePline(NewPline(js1, js2)));
            Assert.True(daoPipePline.HavePipePline(new EntPipePline() { BenExpNum = "js2", EndExpNum = "js1" }));
            Assert.False(daoPipePline.HavePipePline(NewPline(js2, js3)));
        }
    }
}
