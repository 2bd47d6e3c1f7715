/*
 * Runs the library from start to finish against one database file. It stores the path in the
 * global setting and opens the connection, then inserts three sample points and two lines. It then
 * runs disposal with every option on, runs every check, saves the findings and prints them one per
 * line, tab-separated. The steps depend on each other in this order: data exists before disposal,
 * disposal comes before checking, and saving comes before the connection is closed.
 */
using System;
using System.Collections.Generic;
using Com;
using Com.Entity.Pipe;
using DaoFactory;
using DaoFactory.DaoPipe;

namespace Example
{
    /// <summary>
    /// 示例：新建工程数据库，录入几个管点和管线，处理、检查并保存检查记录
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted, the database file; any other count prints usage to
            // standard error and exits with 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("用法: dotnet run --project example -- <数据库文件>");
                return 1;
            }
            // The path goes into the global setting before the connection object is created and
            // opened.
            ComApplication.DataPathName = args[0];
            DaoConnection daoConnection = new DaoConnection();
            daoConnection.OpenDataConn();

            DaoPipePoint daoPipePoint = new DaoPipePoint();
            // The first point is entered as " ys1", with a leading space and lower case, while the
            // first line refers to "YS1"; IsAgainWriteExpNum is documented as trimming spaces and
            // upper-casing point numbers. Two points and one line have no Belong, which the
            // IsFillInBelong option is documented to fill.
            daoPipePoint.AddData(new List<EntPipePoint>()
            {
                new EntPipePoint() { ExpNum = " ys1", X = 512300, Y = 3456780, Surf_H = 10.2, Subsid = "检查井", PipeMaxType = "排水", PipeMinType = "雨水", Belong = "市政" },
                new EntPipePoint() { ExpNum = "YS2", X = 512340, Y = 3456780, Surf_H = 10.1, Subsid = "检查井", PipeMaxType = "排水", PipeMinType = "雨水" },
                new EntPipePoint() { ExpNum = "YS3", X = 512340, Y = 3456820, Surf_H = 10.0, Subsid = "检查井", PipeMaxType = "排水", PipeMinType = "雨水" }
            });
            DaoPipePline daoPipePline = new DaoPipePline();
            daoPipePline.AddData(new List<EntPipePline>()
            {
                new EntPipePline() { BenExpNum = "YS1", EndExpNum = "YS2", PipeMaxType = "排水", PipeMinType = "雨水", BenDepth = 1.5, EndDepth = 1.6, D_S = "400", Material = "砼", Buried = "管埋", Belong = "市政" },
                new EntPipePline() { BenExpNum = "YS2", EndExpNum = "YS3", PipeMaxType = "排水", PipeMinType = "雨水", BenDepth = 1.7, EndDepth = 1.4, D_S = "300", Material = "砼", Buried = "管埋" }
            });

            // All eight disposal options are switched on.
            DaoPipeDispose daoPipeDispose = new DaoPipeDispose()
            {
                IsAgainWriteExpNum = true, IsDestroyPipePline = true, IsDisposePipePoint = true, IsFillInBelong = true,
                IsFillIFeatureOnPipeNum = true, IsIncludedAngleFeature = true, IsFillInMapName = true, IsFillInMapNum = true
            };
            daoPipeDispose.DataDisposal();

            // All sixteen check flags are on. In point coordinates each sample line spans 40, for
            // example YS1 (512300, 3456780) to YS2 (512340, 3456780), which is below GXCCValue 50.
            DaoPipeDataCheck daoPipeDataCheck = new DaoPipeDataCheck()
            {
                chkGdSS = true, chkGdZB = true, chkGdDouble = true, chkQsBM = true, chkMyXY = true, chkDYZS = true,
                chkGxSS = true, chkPSYC = true, chkGDDC = true, chkGXCC = true, chkGxDouble = true, chkSdHL = true,
                chkDXWZ = true, chkJNYC = true, chkSmallTolargePipeCheck = true, chkRequiredIsNullCheck = true,
                PSYCValue = 0.1, GDDCValue = 0.5, GXCCValue = 50, JNYCValue = 0.1
            };
            List<EntPipeDataCheck> checks = daoPipeDataCheck.ExecutePipeDataCheck();
            // The findings are saved first, and then the same list is printed.
            daoPipeDataCheck.ImportDataCheck(checks);
            foreach (EntPipeDataCheck check in checks)
            {
                Console.WriteLine(check.IndexNum + "\t" + check.CheckObject + "\t" + check.ExpNum + "\t" + check.CheckType + "\t" + check.ErrorContent + "\t" + check.Information);
            }
            daoConnection.CloseDataConn();
            return 0;
        }
    }
}
