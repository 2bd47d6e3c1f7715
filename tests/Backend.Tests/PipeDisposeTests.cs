/*
 * Exercises DaoPipeDispose, which reworks stored pipe points and lines in the database that
 * DatabaseTest provides. Each test writes rows through DaoPipePoint and DaoPipePline, runs one
 * DaoPipeDispose entry point, and reads the rows back through the same two DAOs. The Is… switches
 * choose which steps DataDisposal runs. One test turns all of them on, and another turns on only
 * the point step to show that the other steps leave the rows alone.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;
using DaoFactory.DaoPipe;
using Xunit;

namespace Backend.Tests
{
    public class PipeDisposeTests : DatabaseTest
    {
        private readonly DaoPipePoint daoPipePoint = new DaoPipePoint();
        private readonly DaoPipePline daoPipePline = new DaoPipePline();

        /// <summary>
        /// JS1-JS2-JS3成直线，JS3-JS4转直角，JS4连向没有管点的JS99，JS5为孤点
        /// </summary>
        private void AddSurvey()
        {
            // JS1 is stored as " js1", in lower case with a leading space, so the full run can be
            // seen rewriting it to "JS1" while the point-only run keeps it as it was.
            EntPipePoint js1 = NewPoint(" js1", 512300, 3456760), js2 = NewPoint("JS2", 512310, 3456760), js3 = NewPoint("JS3", 512320, 3456760);
            EntPipePoint js4 = NewPoint("JS4", 512320, 3456770), js5 = NewPoint("JS5", 512600, 3456900);
            daoPipePoint.AddData(new List<EntPipePoint>() { js1, js2, js3, js4, js5 });
            EntPipePline first = NewPline(js1, js2);
            first.Belong = "水务";
            // JS99 is never stored as a point. With IsDestroyPipePline on, the line to it is gone
            // afterwards; otherwise it stays and counts toward JS4's Pipes.
            daoPipePline.AddData(new List<EntPipePline>() { first, NewPline(js2, js3), NewPline(js3, js4), NewPline(js4, NewPoint("JS99", 0, 0)) });
        }

        [Fact]
        public void DataDisposalRunsEachChosenStep()
        {
            AddSurvey();
            DaoPipeDispose daoPipeDispose = new DaoPipeDispose()
            {
                IsAgainWriteExpNum = true, IsDestroyPipePline = true, IsDisposePipePoint = true, IsFillInBelong = true,
                IsFillIFeatureOnPipeNum = true, IsIncludedAngleFeature = true, IsFillInMapName = true, IsFillInMapNum = true
            };
            daoPipeDispose.DataDisposal();

            List<EntPipePoint> points = daoPipePoint.GetData();
            Assert.Equal(new[] { "JS1", "JS2", "JS3", "JS4", "JS5" }, points.Select(p => p.ExpNum));
            Assert.Equal(new[] { "JS1|JS2", "JS2|JS3", "JS3|JS4" }, daoPipePline.GetData().Select(l => l.BenExpNum + "|" + l.EndExpNum));
            // Lines meeting each point after the line to JS99 is removed: JS1 and JS4 end one, JS2
            // and JS3 join two, and JS5 has none.
            Assert.Equal(new[] { 1, 2, 2, 1, 0 }, points.Select(p => p.Pipes));
            Assert.Equal(new[] { "水务", "水务", "", "", "" }, points.Select(p => p.Belong));
            // JS2 lies between two collinear lines and JS3 where the run turns 90 degrees; points
            // with one line or none get no feature.
            Assert.Equal(new[] { "", "直线点", "转折点", "", "" }, points.Select(p => p.Feature));
            // Sheet names are Y then X in kilometres, each rounded down to a 0.25 step. Y 3456760
            // gives 3456.76, so 3456.75, and X 512300 gives 512.30, so 512.25; JS5 at X 512600
            // gives 512.50.
            Assert.Equal(new[] { "3456.75-512.25", "3456.75-512.25", "3456.75-512.25", "3456.75-512.25", "3456.75-512.50" }, points.Select(p => p.MapName));
            // Map numbers restart on each sheet, so JS5, alone on its sheet, becomes JS1.
            Assert.Equal(new[] { "JS1", "JS2", "JS3", "JS4", "JS1" }, points.Select(p => p.MapNum));
        }

        [Fact]
        public void DataDisposalLeavesTheStepsThatAreOff()
        {
            AddSurvey();
            List<EntPipePoint> before = daoPipePoint.GetData();
            DaoPipeDispose daoPipeDispose = new DaoPipeDispose();
            daoPipeDispose.IsDisposePipePoint = true;
            daoPipeDispose.DataDisposal();

            List<EntPipePoint> after = daoPipePoint.GetData();
            Assert.Equal(new[] { 1, 2, 2, 2, 0 }, after.Select(p => p.Pipes));
            // Clearing the recounted Pipes lets the comparison show that no other column changed.
            after.ForEach(p => p.Pipes = 0);
            for (int i = 0; i < before.Count; i++)
            {
                AssertSameFields(before[i], after[i]);
            }
            Assert.Equal(4, daoPipePline.GetData().Count);
        }

        [Fact]
        public void DrawMapPutsLabelsOnPointsAndFlagsOnDrainageOnly()
        {
            EntPipePoint ys1 = NewPoint("YS1", 0, 0, "雨水"), ys2 = NewPoint("YS2", 10, 10, "雨水"), js1 = NewPoint("JS1", 5, 0), js2 = NewPoint("JS2", 5, 9);
            daoPipePline.AddData(new List<EntPipePline>() { NewPline(ys1, ys2), NewPline(js1, js2) });
            // YS2 is moved after its line was built, so the stored line still ends at (10,10)
            // until DataDisposalToDrawMap pulls that end to (20,10).
            ys2.X = 20;
            daoPipePoint.AddData(new List<EntPipePoint>() { ys1, ys2, js1, js2 });
            DaoPipeDispose daoPipeDispose = new DaoPipeDispose();
            daoPipeDispose.IsDisposePipePoint = true;
            daoPipeDispose.DataDisposalToDrawMap();

            List<EntPipePoint> points = daoPipePoint.GetData();
            Assert.All(points, p => Assert.Equal((1, p.X, p.Y, p.X, p.Y, p.X, p.Y), (p.Pipes, p.ExpNumX, p.ExpNumY, p.MapNumX, p.MapNumY, p.ExplainX, p.ExplainY)));
            // Only the 雨水 points get a PsCheQi position; the JS points get none.
            Assert.Equal(new[] { "YS1", "YS2" }, daoPipePoint.GetDataFromPsCheQi().Select(p => p.ExpNum));
            List<EntPipePline> plines = daoPipePline.GetData();
            Assert.Equal(new[] { plines[0].Id }, daoPipePline.GetDataFromBenPsCheQi().Select(l => l.Id));
            Assert.Equal(new[] { plines[0].Id }, daoPipePline.GetDataFromEndPsCheQi().Select(l => l.Id));
            Assert.Equal((20.0, 10.0, 20.0, 10.0), (plines[0].EndX.Value, plines[0].EndY.Value, plines[0].EndPsCheQiX.Value, plines[0].EndPsCheQiY.Value));
        }

        [Fact]
        public void LinesAreDrawnBetweenFollowingPointNumbers()
        {
            EntPipePoint js1 = NewPoint("JS1", 0, 0), js2 = NewPoint("JS2", 10, 0), js3 = NewPoint("JS3", 20, 0), js5 = NewPoint("JS5", 40, 0);
            js2.Surf_H = 11;
            daoPipePoint.AddData(new List<EntPipePoint>() { js3, js5, js2, js1, NewPoint("YS4", 30, 0, "雨水") });
            daoPipePline.AddData(NewPline(js3, js2));

            new DaoPipeDispose().DataPointExpMethodToPline();

            List<EntPipePline> plines = daoPipePline.GetData();
            // Only JS1-JS2 is added: JS2-JS3 already exists the other way round, JS3 and JS5 are
            // not consecutive, and YS4 has no neighbour with its prefix.
            Assert.Equal(new[] { "JS3|JS2", "JS1|JS2" }, plines.Select(l => l.BenExpNum + "|" + l.EndExpNum));
            EntPipePline drawn = plines[1];
            Assert.Equal(("给水", "给水", 0.0, 10.0, 10.0, 11.0), (drawn.PipeMaxType, drawn.PipeMinType, drawn.BenX.Value, drawn.BenSurf_H.Value, drawn.EndX.Value, drawn.EndSurf_H.Value));
        }

        [Fact]
        public void SheetsAreNamedAndPointsNumberedInNumberOrder()
        {
            daoPipePoint.AddData(new List<EntPipePoint>()
            {
                NewPoint("JS10", 512300, 3456760), NewPoint("JS2", 512310, 3456760), NewPoint("YS7", 512320, 3456760, "雨水"), NewPoint("JS1", 512600, 3456500)
            });
            DaoPipeDispose daoPipeDispose = new DaoPipeDispose();

            daoPipeDispose.UpdateMapName();
            Assert.Equal(new[] { "3456.75-512.25", "3456.75-512.25", "3456.75-512.25", "3456.50-512.50" }, daoPipePoint.GetData().Select(p => p.MapName));
            daoPipeDispose.UpdateMapNum();
            // Numbers follow numeric order within each sheet and prefix: JS2 becomes JS1, JS10
            // becomes JS2, YS7 is the sheet's first YS, and JS1 on the other sheet restarts at 1.
            Assert.Equal(new[] { "JS2", "JS1", "YS1", "JS1" }, daoPipePoint.GetData().Select(p => p.MapNum));
            daoPipeDispose.UpdateMapName(1);
            // With argument 1 the sheets are named by number instead; here 3456.50-512.50 gets 1
            // and 3456.75-512.25 gets 2.
            Assert.Equal(new[] { "2", "2", "2", "1" }, daoPipePoint.GetData().Select(p => p.MapName));
        }
    }
}
