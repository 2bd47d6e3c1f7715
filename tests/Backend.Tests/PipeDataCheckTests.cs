/*
 * Builds small networks of points and lines in the temporary database, runs DaoPipeDataCheck with
 * all options or chosen chk flags, and compares the findings as "number:content" strings. Points
 * sit at offsets from a fixed origin, so their positions and map sheets look real. Lines come
 * filled in correctly, so each test breaks only the rules it means to. The last test calls the
 * storage checks directly, with no flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;
using DaoFactory.DaoPipe;
using Xunit;

namespace Backend.Tests
{
    public class PipeDataCheckTests : DatabaseTest
    {
        private readonly DaoPipePoint daoPipePoint = new DaoPipePoint();
        private readonly DaoPipePline daoPipePline = new DaoPipePline();

        /// <summary>
        /// Offsets are added to this origin, so a point at (0, 0) lies on sheet 3456.75-512.25.
        /// </summary>
        private const double dX = 512300, dY = 3456760;

        /// <summary>
        /// 管点，管点边数、点特征和备注
        /// </summary>
        private static EntPipePoint Point(string strExpNum, double x, double y, int intPipes, string strFeature = "", string strPipeMinType = "给水", string strRemark = "")
        {
            EntPipePoint point = NewPoint(strExpNum, dX + x, dY + y, strPipeMinType);
            // Pipes is the stored segment count that the point checks compare with; it does not
            // have to match the lines actually added.
            point.Pipes = intPipes;
            point.Feature = strFeature;
            point.Remark = strRemark;
            return point;
        }

        /// <summary>
        /// 规范填写的管线
        /// </summary>
        private static EntPipePline Pline(EntPipePoint benPoint, EntPipePoint endPoint, string strD_S = "100", double dBenDepth = 1.2, double dEndDepth = 1.2)
        {
            EntPipePline pline = NewPline(benPoint, endPoint, dBenDepth, dEndDepth);
            pline.D_S = strD_S;
            // Drainage lines get 砼, all others get 钢, and every line is 管埋.
            pline.Material = pline.PipeMaxType == "排水" ? "砼" : "钢";
            pline.Buried = "管埋";
            return pline;
        }

        private void Add(List<EntPipePoint> points, params EntPipePline[] plines)
        {
            daoPipePoint.AddData(points);
            daoPipePline.AddData(plines.ToList());
        }

        /// <summary>
        /// 打开所有选项或指定选项后执行检查
        /// </summary>
        private static List<EntPipeDataCheck> Check(Action<DaoPipeDataCheck> actSet = null)
        {
            // Thresholds are 0.1 for reverse slope, 1 for height difference, 50 for length and 0.3
            // for in-well reverse depth; the expected values below follow from them.
            DaoPipeDataCheck daoPipeDataCheck = new DaoPipeDataCheck() { PSYCValue = 0.1, GDDCValue = 1, GXCCValue = 50, JNYCValue = 0.3 };
            if (actSet == null)
            {
                // With no setter, reflection turns on every public field starting with "chk",
                // which means every check.
                foreach (var field in typeof(DaoPipeDataCheck).GetFields().Where(f => f.Name.StartsWith("chk")))
                {
                    field.SetValue(daoPipeDataCheck, true);
                }
            }
            else
            {
                // Only the flags the lambda sets are on. The empty lambda in
                // CleanDataAndChecksLeftOffFindNothing expects that no check runs.
                actSet(daoPipeDataCheck);
            }
            return daoPipeDataCheck.ExecutePipeDataCheck();
        }

        private static string[] Found(List<EntPipeDataCheck> checks)
        {
            // Findings are reduced to "ExpNum:ErrorContent", so order and content are compared
            // together.
            return checks.Select(c => c.ExpNum + ":" + c.ErrorContent).ToArray();
        }

        [Fact]
        public void ExecutePipeDataCheckFindsEachBrokenRuleAndSavesTheFindings()
        {
            EntPipePoint ys1 = Point("YS1", 0, 0, 1, "起点", "雨水"), ys2 = Point("YS2", 60, 0, 2, "直线点", "雨水"), ys3 = Point("YS3", 60, 10, 1, "终点", "雨水");
            // JS1 appears twice, and JS7 and JS8 share coordinates. JS9 is built only as a line
            // end and is never added as a point.
            EntPipePoint js1 = Point("JS1", 0, 50, 1, "起点"), js1Again = Point("JS1", 0, 60, 0, "起点"), js7 = Point("JS7", 20, 50, 3, "乱写"), js8 = Point("JS8", 20, 50, 2, "三通");
            js1Again.Surf_H = null;
            Add(new List<EntPipePoint>() { ys1, ys2, ys3, js1, js1Again, js7, js8 },
                Pline(ys1, ys2, "600", 1.5, 1.6), Pline(ys2, ys3, "400", 2.0, 1.5), Pline(js7, js8), Pline(js8, js7), Pline(js7, Point("JS9", 30, 50, 0), "100", 1.2, 0));

            List<EntPipeDataCheck> checks = Check();

            // IndexNum numbers the findings from 1 in order, with no gaps.
            Assert.Equal(Enumerable.Range(1, checks.Count), checks.Select(c => c.IndexNum));
            Assert.Equal(new[] { "点特征逻辑检查", "点特征规范检查", "管点坐标重复检查", "管点重复检查", "排水没下游检查", "一致性检查", "管顶底差检查", "管线超长检查", "排水逆差检查",
                                 "管线重复检查", "埋深合理性检查", "点线完整性检查", "大管流小管", "物探必填项为空" }, checks.Select(c => c.CheckType).Distinct());
            string[] found = Found(checks);
            // YS1-YS2 is 60 long, 10 over the limit of 50. Along YS2-YS3 the depth falls from 2.0
            // to 1.5, so the pipe rises by 0.5. A 600 pipe enters YS2 and a 400 pipe leaves it.
            // JS7 and JS8 are joined in both directions.
            foreach (string strFinding in new[] { "JS1:管线点号重复", "JS7:管线点坐标重复", "JS8:管线重复", "JS7:终点无管点", "JS7:埋深不合理", "JS7:点特征填写不规范", "JS8:管点边数与3相矛盾",
                                                  "YS3:排水没下游", "YS2:大管流小管", "YS2:逆差:0.50", "YS1:管线超长:10.00", "JS1:地面高程为空" })
            {
                Assert.Contains(strFinding, found);
            }

            DaoPipeDataCheck daoPipeDataCheck = new DaoPipeDataCheck();
            daoPipeDataCheck.ImportDataCheck(checks);
            List<EntPipeDataCheck> saved = daoPipeDataCheck.GetDataCheck();
            Assert.Equal(checks.Count, saved.Count);
            for (int i = 0; i < checks.Count; i++)
            {
                AssertSameFields(checks[i], saved[i]);
            }
            // Importing two findings leaves two stored, so each import replaces the earlier rows.
            daoPipeDataCheck.ImportDataCheck(checks.Take(2).ToList());
            Assert.Equal(2, daoPipeDataCheck.GetDataCheck().Count);
        }

        [Fact]
        public void CleanDataAndChecksLeftOffFindNothing()
        {
            EntPipePoint js1 = Point("JS1", 0, 0, 1, "起点"), js2 = Point("JS2", 10, 0, 2, "直线点"), js3 = Point("JS3", 20, 0, 1, "终点");
            Add(new List<EntPipePoint>() { js1, js2, js3 }, Pline(js1, js2), Pline(js2, js3));
            // A straight chain with matching features and segment counts finds nothing even with
            // every check on.
            Assert.Empty(Check());

            Add(new List<EntPipePoint>() { Point("JS2", 10, 0, 0) });
            Assert.Empty(Check(d => { }));
            // Both JS2 records are reported, each as its own finding.
            Assert.Equal(new[] { "JS2:管线点号重复", "JS2:管线点号重复" }, Found(Check(d => d.chkGdDouble = true)));
        }

        [Fact]
        public void PointLogicChecksFeatureSubsidAndSegmentCount()
        {
            Add(new List<EntPipePoint>()
            {
                Point("JS1", 0, 0, 0, "", "给水", "废井"), Point("JS2", 10, 0, 0), Point("JS3", 20, 0, 2, "三通"), Point("JS4", 30, 0, 12, "多通")
            });
            // The Id is looked up by number because ModifyPipePointValue requires both number and
            // Id.
            daoPipePoint.ModifyPipePointValue("Subsid", "乱", "JS3", daoPipePoint.IsHasPoint("JS3"));

            // JS1 has 0 segments but remark 废井 and is not reported. JS2 has no feature and 0
            // segments, so it is both badly filled and isolated. JS4 多通 with 12 segments passes.
            Assert.Equal(new[] { "JS2:点特征填写不规范", "JS2:孤点", "JS3:附属物填写不规范", "JS3:管点边数与3相矛盾" }, Found(Check(d => d.chkGdSS = true)));
        }

        [Fact]
        public void UnknownDirectionSkipsMarkedEnds()
        {
            Add(new List<EntPipePoint>()
            {
                Point("JS1", 0, 0, 1), Point("JS2", 10, 0, 1, "预留口"), Point("JS3", 20, 0, 0, "", "给水", "出测区"), Point("JS4", 30, 0, 2)
            });

            // JS2 (feature 预留口) and JS3 (remark 出测区) are single-ended but exempt, and JS4 has 2
            // segments.
            Assert.Equal(new[] { "JS1:去向不明" }, Found(Check(d => d.chkQsBM = true)));
        }

        [Fact]
        public void DrainageWithoutDownstreamSkipsOutfalls()
        {
            EntPipePoint ys1 = Point("YS1", 0, 0, 1, "", "雨水"), ys2 = Point("YS2", 10, 0, 2, "", "雨水"), ys3 = Point("YS3", 20, 0, 1, "", "雨水");
            EntPipePoint ys4 = Point("YS4", 0, 10, 1, "", "雨水"), ys5 = Point("YS5", 10, 10, 1, "出水口", "雨水");
            Add(new List<EntPipePoint>() { ys1, ys2, ys3, ys4, ys5 }, Pline(ys1, ys2), Pline(ys2, ys3), Pline(ys4, ys5));

            // YS3 ends the YS1-YS2-YS3 chain with no outflow. YS5 also ends a chain but is marked
            // 出水口.
            Assert.Equal(new[] { "YS3:排水没下游" }, Found(Check(d => d.chkMyXY = true)));
        }

        [Fact]
        public void LargeIntoSmallPipeSkipsSizeChanges()
        {
            EntPipePoint ys1 = Point("YS1", 0, 0, 1, "", "雨水"), ys2 = Point("YS2", 10, 0, 3, "", "雨水"), ys3 = Point("YS3", 20, 0, 1, "", "雨水");
            EntPipePoint ys4 = Point("YS4", 0, 10, 1, "", "雨水"), ys5 = Point("YS5", 10, 10, 2, "变径", "雨水"), ys6 = Point("YS6", 20, 10, 1, "", "雨水");
            Add(new List<EntPipePoint>() { ys1, ys2, ys3, ys4, ys5, ys6 },
                Pline(ys1, ys2, "600"), Pline(ys2, ys3, "400"), Pline(ys2, ys6, "400X300"), Pline(ys4, ys5, "600"), Pline(ys5, ys6, "400"));

            List<EntPipeDataCheck> checks = Check(d => d.chkSmallTolargePipeCheck = true);
            // YS5 is marked 变径, so its 600-to-400 change passes. YS2 is not marked, and its
            // outgoing 400 pipe is smaller than the incoming 600.
            Assert.Equal(new[] { "YS2:大管流小管" }, Found(checks));
            // The information text starts with the two sizes that were compared.
            Assert.StartsWith("大管：600,小管:400", checks[0].Information);
        }

        [Fact]
        public void UniformityComparesBothSidesOfADetectionPoint()
        {
            EntPipePoint js1 = Point("JS1", 0, 0, 1), js2 = Point("JS2", 10, 0, 2), js3 = Point("JS3", 20, 0, 1);
            EntPipePoint js4 = Point("JS4", 0, 10, 1), js5 = Point("JS5", 10, 10, 2, "变材"), js6 = Point("JS6", 20, 10, 1);
            EntPipePoint js7 = Point("JS7", 0, 20, 1), js8 = Point("JS8", 10, 20, 2, "变径"), js9 = Point("JS9", 20, 20, 1);
            EntPipePline pline23 = Pline(js2, js3), pline56 = Pline(js5, js6);
            pline23.Material = pline56.Material = "PE";
            Add(new List<EntPipePoint>() { js1, js2, js3, js4, js5, js6, js7, js8, js9 },
                Pline(js1, js2), pline23, Pline(js4, js5), pline56, Pline(js7, js8), Pline(js8, js9));

            // At JS2 the material changes from 钢 to PE without a mark, while JS5 carries 变材. JS8
            // is marked 变径, yet both sides are 100.
            Assert.Equal(new[] { "JS2:管材不一致", "JS8:管径一致,却填写变径" }, Found(Check(d => d.chkDYZS = true)));
        }

        [Fact]
        public void LineLogicChecksAttributesSlopeHeightAndLength()
        {
            EntPipePoint js1 = Point("JS1", 0, 0, 1), ys2 = Point("YS2", 0, 10, 1, "", "雨水"), ys3 = Point("YS3", 0, 20, 1, "", "雨水");
            EntPipePoint ys4 = Point("YS4", 0, 80, 1, "", "雨水"), ys5 = Point("YS5", 0, 0, 1, "", "雨水");
            // JS1 (给水) to YS2 (雨水) breaks the type, material and depth rules at once. Its start
            // depth of 10.5 against an end depth of 1.2 on equal surfaces is a drop of 9.30 over
            // 10 m, above the threshold of 1.
            EntPipePline wrong = Pline(js1, ys2, "100", 10.5, 1.2);
            wrong.Material = "木";
            // The depth falls from 2.0 to 0.5 along the flow, so the pipe rises by 1.50, above
            // both 0.1 and 1.
            EntPipePline uphill = Pline(ys2, ys3, "300", 2.0, 0.5);
            uphill.Remark = "";
            EntPipePline atOrigin = Pline(ys3, ys5, "300", 1.2, 1.2);
            // Moving the end X to 0 would make this line far longer than 50, yet the expected list
            // holds no finding for it.
            atOrigin.EndX = 0;
            Add(new List<EntPipePoint>() { js1, ys2, ys3, ys4 }, wrong, uphill, Pline(ys3, ys4, "300"), atOrigin);

            List<EntPipeDataCheck> checks = Check(d => d.chkGxSS = d.chkPSYC = d.chkGDDC = d.chkGXCC = true);
            Assert.Equal(new[] { "JS1:起终点管类不相同", "JS1:管材填写不规范", "JS1:埋深大于10米", "JS1:管高差:9.30,管长:10.00", "YS2:逆差:1.50", "YS2:管高差:1.50,管长:10.00", "YS3:管线超长:10.00" }, Found(checks));
            // The first finding is placed at the line's midpoint (dX, dY + 5) with the angle π/2
            // of the vertical line, and names YS2 as its other end.
            Assert.Equal(("管线段", "YS2", dX, dY + 5, Math.PI / 2), (checks[0].CheckObject, checks[0].EndExpNum, checks[0].X, checks[0].Y, checks[0].Angle));
            Assert.Equal("3456.75-512.25", checks[0].MapName);

            DaoPipeDataCheck daoPipeDataCheck = new DaoPipeDataCheck() { chkGxSS = true };
            // A fresh instance already holds the lines in plines. Clearing one D_S makes the line
            // check throw, and the message names the line JS1-YS2.
            daoPipeDataCheck.plines[0].D_S = null;
            Assert.StartsWith("线表相关逻辑检查发生错误：管线段JS1-YS2", Assert.Throws<Exception>(() => daoPipeDataCheck.ExecutePipeDataCheck()).Message);
        }

        [Fact]
        public void WellReverseDepthIsFoundPastTheThreshold()
        {
            EntPipePoint ys1 = Point("YS1", 0, 0, 1, "", "雨水"), ys2 = Point("YS2", 10, 0, 2, "", "雨水"), ys3 = Point("YS3", 20, 0, 1, "", "雨水");
            EntPipePoint ys4 = Point("YS4", 0, 10, 1, "", "雨水"), ys5 = Point("YS5", 10, 10, 2, "", "雨水", "井内逆差"), ys6 = Point("YS6", 20, 10, 1, "", "雨水");
            EntPipePoint ys7 = Point("YS7", 0, 20, 1, "", "雨水"), ys8 = Point("YS8", 10, 20, 2, "", "雨水"), ys9 = Point("YS9", 20, 20, 1, "", "雨水");
            Add(new List<EntPipePoint>() { ys1, ys2, ys3, ys4, ys5, ys6, ys7, ys8, ys9 },
                Pline(ys1, ys2, "300", 2, 2.5), Pline(ys2, ys3, "300", 2, 2), Pline(ys4, ys5, "300", 2, 2.5), Pline(ys5, ys6, "300", 2, 2),
                Pline(ys7, ys8, "300", 2, 2.2), Pline(ys8, ys9, "300", 2, 2));

            // At YS2 the incoming end lies at 2.5 and the outgoing start at 2, a difference of
            // 0.50 over the 0.3 threshold. YS5 has the same difference but remark 井内逆差. At YS8 the
            // difference is only 0.2.
            Assert.Equal(new[] { "YS2:井内逆差:0.50" }, Found(Check(d => d.chkJNYC = true)));
        }

        [Fact]
        public void RequiredFieldFindingsArePlacedOnTheirPointOrLine()
        {
            EntPipePoint js1 = Point("JS1", 0, 0, 1, "起点"), js2 = Point("JS2", 10, 0, 1, "终点");
            js2.Surf_H = null;
            EntPipePline pline = Pline(js1, js2);
            pline.Material = "";
            Add(new List<EntPipePoint>() { js1, js2 }, pline);

            List<EntPipeDataCheck> checks = Check(d => d.chkRequiredIsNullCheck = true);
            // Point findings come before line findings. The empty material is reported at the
            // line's start point, JS1.
            Assert.Equal(new[] { "JS2:地面高程为空", "JS1:材质为空" }, Found(checks));
            Assert.Equal(("管线点", dX + 10), (checks[0].CheckObject, checks[0].X));
            // The line finding sits at the midpoint dX + 5, with Information "材质:空".
            Assert.Equal(("管线段", "JS2", dX + 5, "材质:空"), (checks[1].CheckObject, checks[1].EndExpNum, checks[1].X, checks[1].Information));
        }

        [Fact]
        public void StorageChecksFindRepeatsGapsAndDepths()
        {
            // JS1 and "js1" share a number regardless of letter case. Their X values differ by
            // 0.0003 and count as the same place, while JS2, 0.002 away, does not.
            EntPipePoint js1 = Point("JS1", 1.0001, 2, 2), js1Lower = Point("js1", 1.0004, 2, 1), js2 = Point("JS2", 1.002, 2, 3), js3 = Point("JS3", 30, 0, 1);
            js3.Subsid = "检查井";
            js3.WellDepth = 2;
            EntPipePline overhead = Pline(js2, js3);
            overhead.Buried = "架空";
            overhead.BenDepth = null;
            EntPipePline noDepth = Pline(js1, js2);
            noDepth.EndDepth = null;
            // JS1-JS2 and its reverse form one repeat, and JS2-JS3 appears twice. JS3-JS9 and
            // JS8-JS3 each have an end with no point. The second JS2-JS3 line ends at depth 3 in a
            // well that is 2 deep.
            Add(new List<EntPipePoint>() { js1, js1Lower, js2, js3 },
                noDepth, Pline(js2, js1), overhead, Pline(js2, js3, "100", 1.2, 3), Pline(js3, Point("JS9", 40, 0, 0)), Pline(Point("JS8", 40, 0, 0), js3));
            DaoPipeDataCheck daoPipeDataCheck = new DaoPipeDataCheck();

            Assert.Equal(new[] { "JS1:管线点号重复", "js1:管线点号重复" }, Found(daoPipeDataCheck.PointDoubleCheck()));
            Assert.Equal(new[] { "JS1:管线点坐标重复", "js1:管线点坐标重复" }, Found(daoPipeDataCheck.PointCoorDoubleCheck()));
            Assert.Equal(new[] { "JS1:管线重复", "JS2:管线重复", "JS2:管线重复", "JS2:管线重复" }, Found(daoPipeDataCheck.PlineDoubleCheck()));
            Assert.Equal(new[] { "JS3:终点无管点", "JS8:起点无管点" }, Found(daoPipeDataCheck.PointAndPlineIntegrityCheck()));
            // The overhead line has no start depth but is not reported. The line with no end depth
            // is reported at JS1.
            Assert.Equal(new[] { "JS1:埋深不合理", "JS2:埋深大于井深" }, Found(daoPipeDataCheck.PlineDepthReasonableCheck()));
        }
    }
}
