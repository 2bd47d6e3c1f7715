/*
 * Checks pieces that need no pipe data: SQL dialect names chosen by data type, creation of a fresh
 * project database, map sheet names, line angles, pipe height differences, feature logic,
 * required-field findings, select lists and pipe types taken from number prefixes. Each test runs
 * against the temporary database that DatabaseTest opens. Most cases compare outputs for a few
 * hand-picked inputs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Com;
using Com.Configure;
using Com.Entity.Pipe;
using Com.Enums;
using Com.Struct;
using Com.SystemParameter;
using Dapper;
using DaoFactory;
using Xunit;

namespace Backend.Tests
{
    public class BuildTests : DatabaseTest
    {
        [Fact]
        public void DialectNamesFollowTheDataType()
        {
            // Each factory is built while a different data type is set, and the assertions expect
            // each one to keep the dialect it was built with.
            ComApplication.SystemDataType = EDataType.MSAccess;
            DaoAppFactory access = new DaoAppFactory();
            ComApplication.SystemDataType = EDataType.SQLite;
            DaoAppFactory sqlite = new DaoAppFactory();

            Assert.Equal(("substr", "upper"), (sqlite.SubString(), sqlite.Upper()));
            Assert.Equal(("Mid", "UCase"), (access.SubString(), access.Upper()));
        }

        [Fact]
        public void OpeningANewFileCreatesTheDatabaseOnce()
        {
            // Yields "tables/colour rows/select rows", so one string captures the schema and both
            // seeded tables.
            const string strCounts = "select (select count(*) from sqlite_master where type = 'table' and name in ('PipePoint', 'PipePline', 'PDA_Point', 'PDA_Pline', 'redundantCoordinate', 'PipeDataCheck', 'ScPipeTypeColour', 'ScPipeSelectList')) || '/' || (select count(*) from ScPipeTypeColour) || '/' || (select count(*) from ScPipeSelectList)";
            string strFirst = ComApplication.DataConn.ExecuteScalar<string>(strCounts);
            DaoConnection daoConnection = new DaoConnection();
            DbConnection firstConn = ComApplication.DataConn;
            daoConnection.CloseDataConn();
            // Reopening the same file reruns the schema script. The equal counts show that it
            // neither adds tables nor seeds the rows a second time.
            daoConnection.OpenDataConn();

            // The earlier connection object must really be closed, not just dropped from
            // ComApplication.
            Assert.Equal(System.Data.ConnectionState.Closed, firstConn.State);
            Assert.Equal("8/7/28", strFirst);
            Assert.Equal(strFirst, ComApplication.DataConn.ExecuteScalar<string>(strCounts));
        }

        [Fact]
        public void MapNameIsTheSouthWestCornerOfTheSheet()
        {
            // Both names are consistent with the south-west corner in kilometres: 3456789.1
            // rounded down to 250 m gives 3456.75 and 512345.6 gives 512.25, while mode 1 rounds
            // to 500 m and gives 3456.50 and 512.00.
            Assert.Equal("3456.75-512.25", Calculation.CalculationMapName(3456789.1, 512345.6, 0));
            Assert.Equal("3456.50-512.00", Calculation.CalculationMapName(3456789.1, 512345.6, 1));
        }

        [Fact]
        public void LineAngleIsTurnedToReadUpright()
        {
            Point origin = new Point(0, 0, 0);
            // Opposite directions give the same angle: (1,1) and (-1,-1) both give π/4, and (0,-1)
            // gives π/2 rather than -π/2, so text along the line always reads upright. Comparisons
            // use 9 decimals.
            Assert.Equal(Math.PI / 4, Calculation.GetLineAngleJust_DataCoor(origin, new Point(1, 1, 0)), 9);
            Assert.Equal(Math.PI / 4, Calculation.GetLineAngleJust_DataCoor(origin, new Point(-1, -1, 0)), 9);
            Assert.Equal(-Math.PI / 4, Calculation.GetLineAngleJust_DataCoor(origin, new Point(-1, 1, 0)), 9);
            Assert.Equal(Math.PI / 2, Calculation.GetLineAngleJust_DataCoor(origin, new Point(0, -1, 0)), 9);
        }

        [Fact]
        public void TopBottomDifferenceIsTheRiseAlongThePipe()
        {
            EntPipePline pline = new EntPipePline() { BenSurf_H = 10, BenDepth = 2, EndSurf_H = 10, EndDepth = 1.5 };
            // Equal surface heights with depths 2 and 1.5 give a rise of 0.5; a null end depth
            // gives 0.
            Assert.Equal(0.5, pline.GetTopBottomDifference(), 9);
            pline.EndDepth = null;
            Assert.Equal(0, pline.GetTopBottomDifference());
        }

        [Fact]
        public void FeatureLogicGivesTheNeededSegmentCountOnConflict()
        {
            SystemParameterStandardBase standard = new SystemParameterStandardFactory();
            // A result of 0 means no conflict; a nonzero result is the segment count the feature
            // or remark calls for, such as 3 for 三通 and 1 for a remark that contains 入户.
            Assert.Equal(0, standard.FeaturelogicCheck(3, "三通", ""));
            Assert.Equal(3, standard.FeaturelogicCheck(2, "三通", ""));
            Assert.Equal(1, standard.FeaturelogicCheck(2, "", "此处入户"));
            Assert.Equal(0, standard.FeaturelogicCheck(2, "阀门", "入户"));
        }

        [Fact]
        public void RequiredFieldChecksNameEachEmptyField()
        {
            SystemParameterStandardBase standard = new SystemParameterStandardFactory();
            // Only ExpNum and X are set, so the point lacks its full coordinate, surface height
            // and feature. The line lacks only its end depth.
            List<EntPipeDataCheck> pointChecks = standard.PointRequiredIsNullCheck(new EntPipePoint() { ExpNum = "JS1", X = 1 });
            List<EntPipeDataCheck> plineChecks = standard.PlineRequiredIsNullCheck(new EntPipePline() { BenExpNum = "JS1", EndExpNum = "JS2", D_S = "100", Material = "钢", Buried = "直埋", BenDepth = 1 });

            Assert.Equal(new[] { "坐标为空", "地面高程为空", "特征或附属物为空" }, pointChecks.ConvertAll(c => c.ErrorContent));
            Assert.Equal("坐标:空", pointChecks[0].Information);
            Assert.Equal(new[] { "终点埋深为空" }, plineChecks.ConvertAll(c => c.ErrorContent));
        }

        [Fact]
        public void SelectListsComeByStandardTypeAndField()
        {
            ScPipeSelectList selectList = new ScPipeSelectList();
            Dictionary<string, List<string>> dicAll = selectList.GetDicPipeSelectLists(1, 7, "");
            Dictionary<string, List<string>> dicBuried = selectList.GetDicPipeSelectLists(1, 7, "埋设方式");

            Assert.Equal(new[] { "埋设方式", "点特征", "管线材质", "附属物" }, new SortedSet<string>(dicAll.Keys, StringComparer.Ordinal));
            Assert.Contains("管块", dicBuried["埋设方式"]);
            Assert.Single(dicBuried);
            // Only standard type 1 has lists in the seeded data; type 2 yields an empty
            // dictionary.
            Assert.Empty(selectList.GetDicPipeSelectLists(2, 7, ""));
        }

        [Fact]
        public void PipeTypesComeFromThePointNumberPrefix()
        {
            // The prefix match ignores letter case ("ys" gives 雨水), and an unknown prefix gives an
            // empty string.
            Assert.Equal("雨水", SystemConfigure.GetPipeMinTypeName("ys12"));
            Assert.Equal("", SystemConfigure.GetPipeMinTypeName("XX1"));
            Assert.True(SystemConfigure.IsDrainage("污水"));
            Assert.False(SystemConfigure.IsDrainage("给水"));
            Assert.True(SystemConfigure.IsCable("路灯") && SystemConfigure.IsCable("电信"));
            Assert.False(SystemConfigure.IsCable("燃气"));
        }
    }
}
