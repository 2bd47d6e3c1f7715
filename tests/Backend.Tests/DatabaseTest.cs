/*
 * Gives each test a fresh SQLite project file in the temp folder, opened in the constructor and
 * deleted in Dispose. xUnit builds a new instance for every test. It also supplies builders for
 * consistent points and lines, and a field-by-field equality check. Parallel runs are switched off
 * for the assembly because the data type, path and connection live in ComApplication, which all
 * tests share.
 */
using System;
using System.IO;
using System.Linq;
using Com;
using Com.Entity.Pipe;
using Com.Enums;
using DaoFactory;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// 每个测试使用新建的临时工程数据库
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps files from colliding between tests.
        /// </summary>
        protected readonly string strDataPathName = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N") + ".db");

        protected DatabaseTest()
        {
            ComApplication.SystemDataType = EDataType.SQLite;
            ComApplication.DataPathName = strDataPathName;
            // The type and path must be set before opening, since the connection reads them.
            new DaoConnection().OpenDataConn();
        }

        public void Dispose()
        {
            new DaoConnection().CloseDataConn();
            // Clearing the Sqlite pools releases the file so that File.Delete can remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(strDataPathName);
        }

        /// <summary>
        /// 管点，管类取小类所属大类
        /// </summary>
        protected static EntPipePoint NewPoint(string strExpNum, double x, double y, string strPipeMinType = "给水")
        {
            // Subsid 探测点 and Surf_H 10 give every point the same fixed surface height and
            // attachment value.
            return new EntPipePoint() { ExpNum = strExpNum, X = x, Y = y, Surf_H = 10, PipeMaxType = MaxType(strPipeMinType), PipeMinType = strPipeMinType, Subsid = "探测点" };
        }

        /// <summary>
        /// 管线，端点坐标取自给定管点
        /// </summary>
        protected static EntPipePline NewPline(EntPipePoint benPoint, EntPipePoint endPoint, double dBenDepth = 1.2, double dEndDepth = 1.2)
        {
            // End coordinates and surface heights come from the two points, so lengths and height
            // differences follow from their positions.
            return new EntPipePline()
            {
                BenExpNum = benPoint.ExpNum, EndExpNum = endPoint.ExpNum, PipeMaxType = benPoint.PipeMaxType, PipeMinType = benPoint.PipeMinType,
                BenX = benPoint.X, BenY = benPoint.Y, EndX = endPoint.X, EndY = endPoint.Y, BenSurf_H = benPoint.Surf_H, EndSurf_H = endPoint.Surf_H,
                BenDepth = dBenDepth, EndDepth = dEndDepth
            };
        }

        private static string MaxType(string strPipeMinType)
        {
            // 雨水 and 污水 map to 排水, 电信 to 通信, 路灯 to 电力, and any other type to itself.
            return new[] { "雨水", "污水" }.Contains(strPipeMinType) ? "排水" : strPipeMinType == "电信" ? "通信" : strPipeMinType == "路灯" ? "电力" : strPipeMinType;
        }

        /// <summary>
        /// 两个实体除Id外的各字段相同
        /// </summary>
        protected static void AssertSameFields<T>(T expected, T actual)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.Name != "Id"))
            {
                // Values are compared with object.Equals after boxing, and the property name is
                // the failure message.
                Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)), property.Name);
            }
        }
    }
}
