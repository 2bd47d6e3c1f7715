/*
 * Runs a batch of quality checks over surveyed pipe points and pipe segments and returns each
 * problem found as an EntPipeDataCheck record. The constructor picks a storage-backed check object
 * by ComApplication.SystemDataType and takes the inherited points, plines and ScPipeTypeColours
 * lists from it. Duplicate, coordinate-duplicate, depth-reasonableness and point-line integrity
 * checks, plus saving and loading results, are handed straight to that object; the remaining
 * checks are worked out here in memory from those lists. ExecutePipeDataCheck is the entry point:
 * it runs point checks, then line checks, each gated by an inherited chk flag, and then renumbers
 * the joined results. The in-memory checks number findings from the inherited intNum counter, and
 * each wraps a failure in a new Exception whose message names the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com;
using Com.Configure;
using Com.Enums;
using Com.Entity.Pipe;
using Com.ExpandMethod;
using Com.SystemParameter;
using DaoBase.DaoPipe;
using Com.Struct;

namespace DaoFactory.DaoPipe
{
    /// <summary>
    /// 管线数据检查工厂
    /// </summary>
    public class DaoPipeDataCheck :DaoPipeDataCheckBase
    {
        /// <summary>
        /// 基础数据检查
        /// </summary>
        private DaoPipeDataCheckBase daoPipeDataCheck;

        /// <summary>
        /// 系统参数规范
        /// </summary>
        private SystemParameterStandardBase systemParameterStandard = new SystemParameterStandardFactory();

        /// <summary>
        /// 初始化管线数据检查工厂
        /// </summary>
        public DaoPipeDataCheck()
        {
            //数据库数据类型
            switch (ComApplication.SystemDataType)
            {
                // SQLite and any data type not listed get the SQLite implementation. The object
                // stored in daoPipeDataCheck receives every overridden call below, and it is also
                // where the inherited data lists used by the in-memory checks come from.
                case EDataType.SQLite:
                    daoPipeDataCheck = new DaoSQLite.DaoPipe.DaoPipeDataCheck();
                    break;
                case EDataType.MSAccess:
                    break;
                default:
                    daoPipeDataCheck = new DaoSQLite.DaoPipe.DaoPipeDataCheck();
                    break;
            }

            //检查数据
            points = daoPipeDataCheck.points;
            // Like the point list just above, the segment list and the pipe type list are taken
            // from the storage object. The in-memory checks in this class read their points and
            // segments only from these inherited lists.
            plines = daoPipeDataCheck.plines;
            ScPipeTypeColours = daoPipeDataCheck.ScPipeTypeColours;
        }

        /// <summary>
        /// 执行管线数据检查
        /// </summary>
        public List<EntPipeDataCheck> ExecutePipeDataCheck()
        {
            // Findings are appended in a fixed order: point logic, then the optional point checks,
            // then line logic, then the optional line and cross checks. That order decides the
            // final IndexNum of every finding, so moving a call changes the numbering users see.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            // Resetting the counter makes the in-memory checks number their findings from 1 during
            // this run instead of continuing from an earlier run on the same object.
            intNum = 0;

            //点检查
            checks.AddRange(PointLogicCheck());

            // PointLogicCheck, called just above without a gate, tests its own chkGdSS flag
            // internally. Every check from here on runs only when its inherited flag is set, and a
            // disabled check adds nothing to the list.
            if (chkGdZB)
            {
                // Coordinate duplicates and point duplicates are found by the storage object, not
                // from the in-memory lists.
                checks.AddRange(PointCoorDoubleCheck());
            }
            if (chkGdDouble)
            {
                checks.AddRange(PointDoubleCheck());
            }
            if (chkQsBM)
            {
                // Adds 去向不明 findings: points with at most one edge that carry no excusing keyword
                // and no known end feature.
                checks.AddRange(PointQxBmCheck());
            }
            if (chkMyXY)
            {
                // Adds findings for drainage point numbers that end a segment but start none.
                checks.AddRange(PointMyXYCheck());
            }
            if (chkDYZS)
            {
                // Adds findings for two-edge detection points whose two segments disagree in
                // attributes.
                checks.AddRange(PointUniformityCheck());
            }

            //线检查
            checks.AddRange(PlineLogicCheck());

            // PlineLogicCheck, called just above without a gate, tests its own four flags
            // (chkGxSS, chkPSYC, chkGDDC, chkGXCC) internally, so it may return nothing.
            if (chkGxDouble)
            {
                checks.AddRange(PlineDoubleCheck());
            }
            if (chkSdHL)
            {
                // Depth reasonableness is decided by the storage object.
                checks.AddRange(PlineDepthReasonableCheck());
            }
            if (chkDXWZ)
            {
                // Point-line integrity is decided by the storage object.
                checks.AddRange(PointAndPlineIntegrityCheck());
            }
            if (chkJNYC)
            {
                // Adds findings for drainage wells whose incoming pipes lie deeper than the
                // outgoing ones by more than JNYCValue.
                checks.AddRange(DrainageWellDeficitCheck());
            }
            if (chkSmallTolargePipeCheck)
            {
                // Adds findings where a larger upstream drainage pipe feeds a smaller downstream
                // one.
                checks.AddRange(PointSmallTolargePipeCheck());
            }
            if (chkRequiredIsNullCheck)
            {
                // Required-field findings come from systemParameterStandard and are turned into
                // full records here.
                checks.AddRange(RequiredIsNullCheck());
            }

            // The storage checks number their findings with the storage object's own counter, so
            // every finding is numbered again here in the order of the checks.
            intNum = 0;
            // The assignment inside the lambda runs first and then yields the new value, so the
            // first finding gets 1, the second 2 and so on; with no findings the counter stays 0.
            checks.ForEach(check => check.IndexNum = intNum += 1);
            return checks;
        }

        /// <summary>
        /// 保存管线数据检查
        /// </summary>
        public override void ImportDataCheck(List<EntPipeDataCheck> checks)
        {
            // Saving is done entirely by the storage object; this class keeps no reference to the
            // list passed in.
            daoPipeDataCheck.ImportDataCheck(checks);
        }

        /// <summary>
        /// 获取数据检查记录
        /// </summary>
        public override List<EntPipeDataCheck> GetDataCheck()
        {
            // Previously saved findings are read back by the storage object and returned
            // unchanged.
            return daoPipeDataCheck.GetDataCheck();
        }

        /// <summary>
        /// 埋深合理性检查
        /// </summary>
        public override List<EntPipeDataCheck> PlineDepthReasonableCheck()
        {
            // Runs on the storage object's own data and rules; the returned list is passed through
            // as is.
            return daoPipeDataCheck.PlineDepthReasonableCheck();
        }

        /// <summary>
        /// 管线重复检查
        /// </summary>
        public override List<EntPipeDataCheck> PlineDoubleCheck()
        {
            // Duplicate segments are detected by the storage object; nothing here filters or
            // changes its result.
            return daoPipeDataCheck.PlineDoubleCheck();
        }

        /// <summary>
        /// 点线完整性检查
        /// </summary>
        public override List<EntPipeDataCheck> PointAndPlineIntegrityCheck()
        {
            // The storage object decides which points and segments fail to match each other; the
            // list is passed through as is.
            return daoPipeDataCheck.PointAndPlineIntegrityCheck();
        }

        /// <summary>
        /// 管点坐标重复检查
        /// </summary>
        public override List<EntPipeDataCheck> PointCoorDoubleCheck()
        {
            // Coordinate duplicates are detected by the storage object and returned unchanged.
            return daoPipeDataCheck.PointCoorDoubleCheck();
        }

        /// <summary>
        /// 管点重复检查
        /// </summary>
        public override List<EntPipeDataCheck> PointDoubleCheck()
        {
            // Duplicate points are detected by the storage object and returned unchanged.
            return daoPipeDataCheck.PointDoubleCheck();
        }

        #region 点逻辑检查
        /// <summary>
        /// 点逻辑检查
        /// </summary>
        /// <returns></returns>
        private List<EntPipeDataCheck> PointLogicCheck()
        {
            // Produces up to four findings per point: empty point number, non-standard feature,
            // non-standard appurtenance, and an edge count that contradicts the feature. Nothing
            // at all is produced when chkGdSS is off.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();
            try
            {
                if (chkGdSS)
                {
                    // One select-list reader serves every pipe type; the allowed values are
                    // fetched again for each entry of ScPipeTypeColours.
                    ScPipeSelectList pipeSelectList = new ScPipeSelectList();
                    //循环管类型
                    foreach (ScPipeTypeColour pipeType in ScPipeTypeColours)
                    {
                        // Returns the allowed values per field name for the current standard and
                        // this pipe type. The keys 点特征 and 附属物 are read below; when a key is
                        // missing, every non-empty value of that field is treated as non-standard.
                        Dictionary<string, List<string>> dicPipeSelectLists = pipeSelectList.GetDicPipeSelectLists(ComApplication.CurrentPipeStandardId, pipeType.Id, "");
                        //管点集合
                        var pipesTypes = points.Where(b => b.PipeMaxType == pipeType.PipeMaxTypeName && b.PipeMinType == pipeType.PipeMinTypeName && (string.IsNullOrEmpty(b.State)||b.State=="删除"));
                        // Points are matched to a type by exact max and min type names and kept
                        // only when State is empty or exactly 删除. A point whose type pair is not
                        // in ScPipeTypeColours is never examined by this check.
                        foreach (EntPipePoint point in pipesTypes)
                        {
                            // This repeats the outer chkGdSS test, so it is always true at this
                            // point.
                            if (chkGdSS)
                            {
                                //管点点号为空
                                if (string.IsNullOrEmpty(point.ExpNum))
                                {
                                    // An empty point number is reported with ExpNum shown as 空.
                                    // The point still goes through every check below, so one point
                                    // can produce several findings.
                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                                    {
                                        IndexNum = intNum += 1,
                                        CheckObject = "管线点",
                                        MapName = point.MapName,
                                        ExpNum = "空",
                                        PipeMaxType = point.PipeMaxType,
                                        PipeMinType = point.PipeMinType,
                                        CheckType = "管线点号为空检查",
                                        ErrorContent = "管线点号为空",
                                        Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                                        Remarks = point.Remark,
                                        X = point.X,
                                        Y = point.Y,
                                        Angle = 0,
                                        PipeId = point.Id
                                    };
                                    checks.Add(dataCheck);
                                }

                                //点特征规范
                                bool isFindPoint = false;
                                // isFindPoint means a non-empty feature matched the standard list;
                                // isFindPointFeature means an empty feature was excused by the
                                // remark. Either flag suppresses the feature finding.
                                string strPointFeature = point.Feature;
                                bool isFindPointFeature = false;
                                // An empty feature is accepted only when the remark contains one
                                // of the listed well or edge keywords. For example, an empty
                                // feature with remark 废井 passes, while an empty feature with an
                                // empty remark is reported as 点特征填写不规范.
                                if (string.IsNullOrEmpty(strPointFeature))
                                {
                                    if (point.Remark.Contains("地物井") || point.Remark.Contains("游离井") || point.Remark.Contains("偏心井") || point.Remark.Contains("井偏") ||
                                        point.Remark.Contains("废井") || point.Remark.Contains("地物点") || point.Remark.Contains("地物井点") || point.Remark.Contains("边框点") ||
                                        point.Remark.Contains("井边点") || point.Remark.Contains("渠边点"))
                                    {
                                        isFindPointFeature = true;
                                        strPointFeature = "空";
                                    }
                                }
                                else
                                {
                                    // A non-empty feature must equal a list entry exactly; a value
                                    // that only contains or is contained in an entry does not
                                    // count.
                                    if (dicPipeSelectLists.ContainsKey("点特征"))
                                    {
                                        List<string> lstPoints = dicPipeSelectLists["点特征"];
                                        foreach (string value in lstPoints)
                                        {
                                            if (value == strPointFeature)
                                            {
                                                isFindPoint = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (!isFindPoint && !isFindPointFeature)
                                {
                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                                    {
                                        IndexNum = intNum += 1,
                                        CheckObject = "管线点",
                                        MapName = point.MapName,
                                        ExpNum = point.ExpNum,
                                        PipeMaxType = point.PipeMaxType,
                                        PipeMinType = point.PipeMinType,
                                        CheckType = "点特征规范检查",
                                        ErrorContent = "点特征填写不规范",
                                        Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                                        Remarks = point.Remark,
                                        X = point.X,
                                        Y = point.Y,
                                        Angle = 0,
                                        PipeId = point.Id
                                    };
                                    checks.Add(dataCheck);
                                }

                                //附属物规范
                                List<string> lstSubsids = new List<string>();
                                // An empty appurtenance is never reported. A non-empty one must
                                // equal an entry of the 附属物 list exactly.
                                if (!string.IsNullOrEmpty(point.Subsid))
                                {
                                    bool isFindSubsid = false;
                                    if (dicPipeSelectLists.ContainsKey("附属物"))
                                    {
                                        lstSubsids = dicPipeSelectLists["附属物"];
                                        foreach (string value in lstSubsids)
                                        {
                                            if (value == point.Subsid)
                                            {
                                                isFindSubsid = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!isFindSubsid)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                                        {
                                            IndexNum = intNum += 1,
                                            CheckObject = "管线点",
                                            MapName = point.MapName,
                                            ExpNum = point.ExpNum,
                                            PipeMaxType = point.PipeMaxType,
                                            PipeMinType = point.PipeMinType,
                                            CheckType = "附属物规范检查",
                                            ErrorContent = "附属物填写不规范",
                                            Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                                            Remarks = point.Remark,
                                            X = point.X,
                                            Y = point.Y,
                                            Angle = 0,
                                            PipeId = point.Id
                                        };
                                        checks.Add(dataCheck);
                                    }
                                }

                                //管点边数
                                string error = string.Empty;
                                // The connected edge count decides the logic finding. Zero means a
                                // lone point unless excused. From 1 to 10 the standard object
                                // judges it. Any other count, above 10 or negative, is a lone
                                // point unless the feature or remark marks a multi-way (多通) or
                                // branch (分支) point.
                                switch (point.Pipes)
                                {
                                    case 0:
                                        error = "孤点";
                                        // The remark must be non-empty and appear inside the
                                        // joined keyword text, so a remark of exactly 废井 excuses
                                        // the lone point. A point whose appurtenance contains 立管
                                        // is never excused by this rule.
                                        if (point.Remark != "" && "地物井游离井偏心井井偏废井地物点地物井点边框点井边点渠边点".Contains(point.Remark) && !point.Subsid.Contains("立管"))
                                        {
                                            error = "";
                                        }
                                        // A riser (立管) is excused instead when its remark mentions
                                        // 直流地面 or 直排; this test runs after the one above and can
                                        // clear an error that the previous test left.
                                        if (point.Subsid.Contains("立管") && (point.Remark.Contains("直流地面") || point.Remark.Contains("直排")))
                                        {
                                            error = "";
                                        }
                                        break;
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                        // FeaturelogicCheck receives the edge count, feature and
                                        // remark. Any positive result counts as a contradiction
                                        // and is placed in the message: a result of 3 yields
                                        // 管点边数与3相矛盾, while 0 or less yields no finding.
                                        int pipe = systemParameterStandard.FeaturelogicCheck(point.Pipes, point.Feature, point.Remark);
                                        if (pipe > 0)
                                        {
                                            error = "管点边数与" + pipe.ToString() + "相矛盾";
                                        }
                                        break;
                                    default:
                                        if (point.Feature != "多通" && !point.Remark.Contains("多通") && !point.Feature.Contains("分支") && !point.Remark.Contains("分支"))
                                        {
                                            error = "孤点";
                                        }
                                        break;
                                }
                                // At most one logic finding per point: error holds only the final
                                // decision of the switch.
                                if (!string.IsNullOrEmpty(error))
                                {
                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                                    {
                                        IndexNum = intNum += 1,
                                        CheckObject = "管线点",
                                        MapName = point.MapName,
                                        ExpNum = point.ExpNum,
                                        PipeMaxType = point.PipeMaxType,
                                        PipeMinType = point.PipeMinType,
                                        CheckType = "点特征逻辑检查",
                                        ErrorContent = error,
                                        Information = "点特征：" + point.Feature + ",管点边数:" + point.Pipes + ",备注:" + point.Remark,
                                        Remarks = point.Remark,
                                        X = point.X,
                                        Y = point.Y,
                                        Angle = 0,
                                        PipeId = point.Id
                                    };
                                    checks.Add(dataCheck);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the loops ends the whole check. The original message is kept
                // behind a prefix naming the point logic check, and the findings gathered so far
                // are not returned.
                throw new Exception("点表相关逻辑检查发生错误：" + ex.Message);
            }
            return checks;
        }
        #endregion

        #region 去向不明检查
        /// <summary>
        /// 去向不明检查
        /// </summary>
        /// <returns></returns>
        private List<EntPipeDataCheck> PointQxBmCheck()
        {
            // Reports points that look like a dead end with no stated reason: at most one edge, no
            // excusing keyword in the remark, and a feature that is not one of the known end
            // features.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            try
            {
                // Uses the same State filter as the other in-memory point checks: empty or exactly
                // 删除.
                var points1 = points.Where(b => string.IsNullOrEmpty(b.State) || b.State == "删除");
                // Pipes <= 1 covers both lone points and single-edge points. The remark keywords,
                // for example leaving the survey area, entering, abandoned or eccentric wells, and
                // the feature 立管点 all exclude a point before the feature test.
                var points2 = points1.Where(p => p.Pipes <= 1 && (!p.Remark.Contains("非测区") && !p.Remark.Contains("出测区") && !p.Remark.Contains("户出") && !p.Remark.Contains("出地") && !p.Remark.Contains("普查区") && !p.Remark.Contains("地物井") && !p.Remark.Contains("废井") && !p.Remark.Contains("废弃") && !p.Remark.Contains("入") && !p.Remark.Contains("偏心井") && !p.Remark.Contains("井偏") && !p.Remark.Contains("进") && !p.Remark.Contains("游离井") && !p.Remark.Contains("自抽")
                   && !p.Feature.Contains("立管点") && !p.Remark.Contains("小管径") && !p.Remark.Contains("变径小于探测范围")));

                foreach (EntPipePoint point in points2)
                {
                    // The feature is tested as a substring of this joined text, so any listed end
                    // feature, such as 终点 or 出水口, excuses the point.
                    string strFeature = "上墙边点封头变径预留口出地出测区入户起始点起点终点户出放水口进出水口进水口出水口上杆终止点出非普查区去向出入地点裸露点";
                    // An empty feature is always reported. For example, a single-edge point with
                    // feature 三通 and an empty remark is reported as 去向不明, while the same point
                    // with feature 终点 is not.
                    if(string.IsNullOrEmpty(point.Feature)|| !strFeature.Contains(point.Feature))
                    {
                        EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                        {
                            IndexNum = intNum += 1,
                            CheckObject = "管线点",
                            MapName = point.MapName,
                            ExpNum = point.ExpNum,
                            PipeMaxType = point.PipeMaxType,
                            PipeMinType = point.PipeMinType,
                            CheckType = "去向不明检查",
                            ErrorContent = "去向不明",
                            Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                            Remarks = point.Remark,
                            X = point.X,
                            Y = point.Y,
                            Angle = 0,
                            PipeId = point.Id
                        };
                        checks.Add(dataCheck);
                    }
                }
                return checks;
            }
            catch (Exception ex)
            {
                // The failure is rethrown with a prefix naming the 去向不明 check; no partial result
                // is returned.
                throw new Exception("管点去向不明检查发生错误：" + ex.Message);
            }
        }
        #endregion

        #region 没有下游检查
        /// <summary>
        /// Finds drainage points where flow stops. A point number qualifies when it ends some
        /// drainage segment but starts none, unless the point's feature, appurtenance or remark
        /// contains one of the excusing keywords.
        /// </summary>
        public List<EntPipeDataCheck> PointMyXYCheck()
        {
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            try
            {
                // The locals shadow the inherited fields, so these queries name base.points and
                // base.plines explicitly. Both keep records whose State is empty or exactly 删除.
                var points = from b in base.points where (string.IsNullOrEmpty(b.State) || b.State == "删除") select b;
                var plines = from b in base.plines where (string.IsNullOrEmpty(b.State) || b.State == "删除") select b;
                // A segment counts as drainage when its min type contains 雨水, 污水, 排水 or 合流.
                var pipeLines = from l in plines where (l.PipeMinType.Contains("雨水") || l.PipeMinType.Contains("污水") || l.PipeMinType.Contains("排水") || l.PipeMinType.Contains("合流")) select l;

                // These are the distinct start and end numbers of the drainage segments; an end
                // number missing from the start list has no downstream segment. For example,
                // segments A→B and B→C give starts {A, B} and ends {B, C}, so only C is examined.
                List<string> benExpNums = pipeLines.Select(l => l.BenExpNum).Distinct().ToList();
                List<string> endExpNums = pipeLines.Select(l => l.EndExpNum).Distinct().ToList();
                foreach (string strExpNum in endExpNums)
                {
                    // List.Contains compares the point numbers exactly, while the point lookup
                    // below upper-cases both sides.
                    if (!benExpNums.Contains(strExpNum))
                    {
                        // Every point with that number, ignoring case, is reported unless its
                        // feature, appurtenance or remark contains one of the excusing keywords.
                        // Several points sharing a number each give their own finding.
                        var pipePoints = points.Where(p => p.ExpNum.ToUpper() == strExpNum.ToUpper() && !p.Feature.Contains("非") && !p.Feature.Contains("出测区") && !p.Feature.Contains("出水") && !p.Feature.Contains("入")
                            && !p.Feature.Contains("边点") && !p.Subsid.Contains("出测区") && !p.Subsid.Contains("出水") && !p.Subsid.Contains("入") && !p.Remark.Contains("自抽") && !p.Remark.Contains("非测区") && !p.Remark.Contains("出测区") && !p.Remark.Contains("出水") &&
                            !p.Remark.Contains("入") && !p.Remark.Contains("进") && !p.Remark.Contains("接"));
                        foreach (EntPipePoint point in pipePoints)
                        {
                            EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                            {
                                IndexNum = intNum += 1,
                                CheckObject = "管线点",
                                MapName = point.MapName,
                                ExpNum = point.ExpNum,
                                PipeMaxType = point.PipeMaxType,
                                PipeMinType = point.PipeMinType,
                                CheckType = "排水没下游检查",
                                ErrorContent = "排水没下游",
                                Information = "点特征：" + point.Feature + ",附属物:" + point.Subsid + ",备注:" + point.Remark,
                                Remarks = point.Remark,
                                X = point.X,
                                Y = point.Y,
                                Angle = 0,
                                PipeId = point.Id
                            };
                            checks.Add(dataCheck);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("排水没有下游检查发生错误：" + ex.Message);
            }
            return checks;
        }
        #endregion

        #region 小管流大管
        /// <summary>
        /// Flags drainage junctions where a larger upstream pipe feeds a smaller downstream one,
        /// comparing the integer section value D_S of each segment.
        /// </summary>
        public List<EntPipeDataCheck> PointSmallTolargePipeCheck()
        {
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            try
            {
                var points = from b in base.points where (string.IsNullOrEmpty(b.State) || b.State == "删除") select b;
                var plines = from b in base.plines where (string.IsNullOrEmpty(b.State) || b.State == "删除") select b;
                // intValue only receives the TryParse output. The parse acts as a filter, so
                // segments with non-integer sections, such as 800X600, take no part in the
                // comparison on either side.
                int intValue = 0;
                var pipeLines = from l in plines where (l.PipeMinType.Contains("雨水") || l.PipeMinType.Contains("污水") || l.PipeMinType.Contains("排水") || l.PipeMinType.Contains("合流")) 
                                && int.TryParse(l.D_S,out intValue) select l;

                // Each kept segment is treated as downstream of its start point. Its upstream
                // segments are the kept segments whose end number equals that start number,
                // ignoring case.
                foreach (EntPipePline pline_BenExpNum in pipeLines)
                {
                    bool isCheck = false;
                    int intBenExpNum = StringExpand.ToInt(pline_BenExpNum.D_S);
                    int tempPipe = 0;
                    var pipeLinesEnd = pipeLines.Where(l => l.EndExpNum.ToUpper() == pline_BenExpNum.BenExpNum.ToUpper());
                    foreach (EntPipePline pline_EndExpNum in pipeLinesEnd)
                    {
                        int intEndExpNum = StringExpand.ToInt(pline_EndExpNum.D_S);
                        // tempPipe keeps the last upstream size compared. Because the loop stops
                        // at the first larger one, it holds that size whenever isCheck is set.
                        tempPipe = intEndExpNum;
                        // Example: an upstream 600 ending at point P and a downstream 400 starting
                        // at P give 600 > 400, so P is reported with 大管：600,小管:400. Equal sizes
                        // are not reported.
                        if (intEndExpNum > intBenExpNum)
                        {
                            isCheck = true;
                            break;
                        }
                    }
                    if(isCheck)
                    {
                        // Points at that start number are excused when the feature or remark
                        // mentions 变径, or the remark mentions 大管流小管. A point that starts two
                        // downstream segments may be reported once for each of them.
                        var pipePoints = points.Where(p => p.ExpNum.ToUpper() == pline_BenExpNum.BenExpNum.ToUpper() && !p.Feature.Contains("变径") && !p.Remark.Contains("变径")
                        && !p.Remark.Contains("大管流小管"));
                        foreach (EntPipePoint point in pipePoints)
                        {
                            EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                            {
                                IndexNum = intNum += 1,
                                CheckObject = "管线点",
                                MapName = point.MapName,
                                ExpNum = point.ExpNum,
                                PipeMaxType = point.PipeMaxType,
                                PipeMinType = point.PipeMinType,
                                CheckType = "大管流小管",
                                ErrorContent = "大管流小管",
                                Information = "大管：" + tempPipe.ToString() + ",小管:" + intBenExpNum.ToString() + ",备注:" + point.Remark,
                                Remarks = point.Remark,
                                X = point.X,
                                Y = point.Y,
                                Angle = 0,
                                PipeId = point.Id
                            };
                            checks.Add(dataCheck);
                        }
                    }
                }

                return checks;
            }
            catch (Exception ex)
            {
                throw new Exception("排水没有下游检查发生错误：" + ex.Message);
            }
        }
        #endregion

        #region 点属表一致性检查
        /// <summary>
        /// 点属表一致性检查
        /// </summary>
        /// <returns></returns>
        private List<EntPipeDataCheck> PointUniformityCheck()
        {
            // Compares the attributes of the two segments on either side of a plain detection
            // point. It reports each difference that the point's feature or remark does not
            // explain, and also the reverse case where a change is declared but the values agree.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();
            // The State filter applies to the points only; the segments are taken below from
            // base.plines without it.
            var points = from b in base.points where (string.IsNullOrEmpty(b.State) || b.State == "删除") select b;
            try
            {
                // Only points with exactly two edges whose appurtenance is 探测点 or empty are
                // checked.
                var pipePoints = points.Where(c => c.Pipes == 2 && (c.Subsid == "探测点" || string.IsNullOrEmpty(c.Subsid)));//只检查探测点
                foreach (EntPipePoint point in pipePoints)
                {
                    // A segment belongs to the point when either end number equals the point
                    // number exactly. The point is skipped unless exactly two such segments exist.
                    var pipePlines = base.plines.Where(l => l.BenExpNum == point.ExpNum || l.EndExpNum == point.ExpNum);
                    if (pipePlines.Count() == 2)
                    {
                        // Slot 0 holds the first segment's values and slot 1 the second's, in the
                        // order the query enumerates them.
                        string[] strDSs = new string[2];
                        string[] strMaterials = new string[2];
                        string[] strDepths = new string[2];
                        string[] strTotalHoles = new string[2];
                        string[] strUsedHoles = new string[2];
                        string[] strCabNums = new string[2];
                        string[] strPressureOrVoltages = new string[2];
                        string[] strBelongs = new string[2];

                        int number = 0;
                        foreach (EntPipePline line in pipePlines)
                        {
                            // Depths are formatted to two decimals before the comparison, so 1.2
                            // and 1.20 compare equal and a missing depth becomes an empty string.
                            string strBenDepth = "";
                            if (line.BenDepth.HasValue)
                            {
                                strBenDepth = line.BenDepth.Value.ToString("0.00");
                            }
                            string strEndDepth = "";
                            if (line.EndDepth.HasValue)
                            {
                                strEndDepth = line.EndDepth.Value.ToString("0.00");
                            }
                            if (number == 0)
                            {
                                strDSs[0] = line.D_S;
                                strMaterials[0] = line.Material;
                                // The depth taken is the one at this point: the start depth when
                                // the segment starts here, ignoring case, otherwise its end depth.
                                if (line.BenExpNum.ToUpper() == point.ExpNum.ToUpper())
                                {
                                    strDepths[0] = strBenDepth;
                                }
                                else
                                {
                                    strDepths[0] = strEndDepth;
                                }
                                // Nullable counts become empty strings when missing, so two
                                // missing values compare equal, while a missing value and 0 differ
                                // and are reported.
                                strTotalHoles[0] = line.TotalHole.ToString();
                                strUsedHoles[0] = line.UsedHole.ToString();
                                strCabNums[0] = line.CabNum.ToString();
                                strPressureOrVoltages[0] = line.PressureOrVoltage;
                                strBelongs[0] = line.Belong;
                            }
                            else
                            {
                                strDSs[1] = line.D_S;
                                strMaterials[1] = line.Material;
                                if (line.BenExpNum.ToUpper() == point.ExpNum.ToUpper())
                                {
                                    strDepths[1] = strBenDepth;
                                }
                                else
                                {
                                    strDepths[1] = strEndDepth;
                                }
                                strTotalHoles[1] = line.TotalHole.ToString();
                                strUsedHoles[1] = line.UsedHole.ToString();
                                strCabNums[1] = line.CabNum.ToString();
                                strPressureOrVoltages[1] = line.PressureOrVoltage;
                                strBelongs[1] = line.Belong;
                            }
                            number++;
                        }

                        // Every key is added at most once per point, because each sits in its own
                        // branch, so Add never meets a duplicate key; the loop at the end emits
                        // one finding per key.
                        Dictionary<string, string> errorInfos = new Dictionary<string, string>();
                        //管径、管材、埋深，变一致性
                        if (strDSs[0] != strDSs[1])
                        {
                            // Power types report a section difference only when both values are
                            // integers or both contain X. For example, 100 against 4X6 raises
                            // nothing, while 100 against 150 is reported unless the point declares
                            // 变径, 变规格 or 变孔.
                            if (point.PipeMinType.Contains("电力") || point.PipeMinType.Contains("供电") || point.PipeMinType == "高压" || point.PipeMinType == "低压")
                            {
                                int n = 0;
                                if ((int.TryParse(strDSs[0], out n) && int.TryParse(strDSs[1], out n)) || (strDSs[0].Contains("X") && strDSs[1].Contains("X")))
                                {
                                    if (point.Feature != "变径" && point.Feature != "变径点" && !point.Remark.Contains("变径") && point.Feature != "变规格" && !point.Remark.Contains("变规格") && point.Feature != "变孔" && !point.Remark.Contains("变孔"))
                                    {
                                        errorInfos.Add("管径不一致", "管径断面①:" + strDSs[0] + ",管径断面②:" + strDSs[1]);
                                    }
                                }
                                
                            }
                            else
                            {
                                // Other types report any section difference unless the feature or
                                // remark declares 变径, 变规格 or 变孔.
                                if (point.Feature != "变径" && point.Feature != "变径点" && !point.Remark.Contains("变径") && point.Feature != "变规格" && !point.Remark.Contains("变规格") && point.Feature != "变孔" && !point.Remark.Contains("变孔"))
                                {
                                    errorInfos.Add("管径不一致", "管径断面①:" + strDSs[0] + ",管径断面②:" + strDSs[1]);
                                }
                            }
                        }
                        else
                        {
                            // Equal sections with 变径 declared in the feature or remark are
                            // reported as a contradiction.
                            if (point.Feature == "变径" || point.Feature == "变径点" || point.Remark.Contains("变径"))
                            {
                                errorInfos.Add("管径一致,却填写变径", "管径断面①:" + strDSs[0] + ",管径断面②:" + strDSs[1]);
                            }
                            // The 变规格 contradiction is raised only when the word appears in both
                            // the feature and the remark.
                            if (point.Feature.Contains("变规格") && point.Remark.Contains("变规格"))
                            {
                                errorInfos.Add("管径一致,却有填写变规格", "管径断面①:" + strDSs[0] + ",管径断面②:" + strDSs[1]);
                            }
                        }
                        // Different materials need 变材 or 变质 in the feature or remark to be
                        // excused; equal materials with 变材 declared are reported instead.
                        if (strMaterials[0] != strMaterials[1])
                        {
                            if (point.Feature != "变材" && point.Feature != "变材点" && !point.Remark.Contains("变材") && point.Feature != "变质" && !point.Remark.Contains("变质"))
                            {
                                errorInfos.Add("管材不一致", "管材①:" + strMaterials[0] + ",管材②:" + strMaterials[1]);
                            }
                        }
                        else
                        {
                            if (point.Feature == "变材" || point.Feature == "变材点" || point.Remark.Contains("变材"))
                            {
                                errorInfos.Add("管材一致,却填写变材", "管材①:" + strMaterials[0] + ",管材②:" + strMaterials[1]);
                            }
                        }
                        // Differing depths are excused by 变径, 变深 or 变坡. Equal depths with 变深 or 变坡
                        // declared are reported, each as its own finding.
                        if (strDepths[0] != strDepths[1])
                        {
                            if (point.Feature != "变径" && point.Feature != "变径点" && !point.Remark.Contains("变径") && point.Feature != "变深" && point.Feature != "变深点" && !point.Remark.Contains("变深")
                                && point.Feature != "变坡" && point.Feature != "变坡点" && !point.Remark.Contains("变坡"))
                            {
                                errorInfos.Add("埋深不一致", "埋深①:" + strDepths[0] + ",埋深②:" + strDepths[1]);
                            }
                        }
                        else
                        {
                            if (point.Feature == "变深" || point.Feature == "变深点" || point.Remark.Contains("变深"))
                            {
                                errorInfos.Add("埋深一致,却填写变深", "埋深①:" + strDepths[0] + ",埋深②:" + strDepths[1]);
                            }
                            if (point.Feature == "变坡" || point.Feature == "变坡点" || point.Remark.Contains("变坡"))
                            {
                                errorInfos.Add("埋深一致,却填写变坡", "埋深①:" + strDepths[0] + ",埋深②:" + strDepths[1]);
                            }
                        }
                        //变总孔数，总孔数一致性
                        if (strTotalHoles[0] != strTotalHoles[1])
                        {
                            // A difference in total holes is excused by 变规格, 变孔 or 变径 in the
                            // feature or remark.
                            if (point.Feature != "变规格" && !point.Remark.Contains("变规格") && point.Feature != "变孔" && !point.Remark.Contains("变孔") && point.Feature != "变径" && !point.Remark.Contains("变径"))
                            {
                                errorInfos.Add("总孔数不一致", "总孔①:" + strTotalHoles[0] + ",总孔②:" + strTotalHoles[1]);
                            }
                        }
                        else
                        {
                            // Both contradictions here need the word in both the feature and the
                            // remark.
                            if (point.Feature.Contains("变孔") && point.Remark.Contains("变孔"))
                            {
                                errorInfos.Add("总孔数一致,却有填写变孔", "总孔①:" + strTotalHoles[0] + ",总孔②:" + strTotalHoles[1]);
                            }
                            if (point.Feature.Contains("变规格") && point.Remark.Contains("变规格"))
                            {
                                errorInfos.Add("总孔数一致,却有填写变规格", "总孔①:" + strTotalHoles[0] + ",总孔②:" + strTotalHoles[1]);
                            }
                        }
                        //变已用孔，已用孔一致性
                        if (strUsedHoles[0] != strUsedHoles[1])
                        {
                            // Used holes have the same excuses as total holes, but equal used
                            // holes raise nothing.
                            if (point.Feature != "变规格" && !point.Remark.Contains("变规格") && point.Feature != "变孔" && !point.Remark.Contains("变孔") && point.Feature != "变径" && !point.Remark.Contains("变径"))
                            {
                                errorInfos.Add("已用孔不一致", "已用孔①:" + strUsedHoles[0] + ",已用孔②:" + strUsedHoles[1]);
                            }
                        }
                        //变根数，根数一致性
                        if (strCabNums[0] != strCabNums[1])
                        {
                            // Cable count differences are always reported; no keyword excuses
                            // them.
                            errorInfos.Add("根数不一致", "根数①:" + strCabNums[0] + ",根数②:" + strCabNums[1]);
                        }
                        else
                        {
                            // When counts agree, the pipe type is looked up from the point number,
                            // and for a cable type a 变 in both feature and remark is reported.
                            if (SystemConfigure.IsCable(SystemConfigure.GetPipeMinTypeName(point.ExpNum)))
                            {
                                if (point.Feature.Contains("变") && point.Remark.Contains("变"))
                                {
                                    errorInfos.Add("根数一致,却有变字", "根数①:" + strCabNums[0] + ",根数②:" + strCabNums[1]);
                                }
                            }
                        }
                        //变电压，电压一致性
                        if (strPressureOrVoltages[0] != strPressureOrVoltages[1])
                        {
                            // Voltage differences are always reported; no keyword excuses them.
                            errorInfos.Add("电压不一致", "电压①:" + strPressureOrVoltages[0] + ",电压②:" + strPressureOrVoltages[1]);
                        }
                        //变权属，权属一致性
                        if (strBelongs[0] != strBelongs[1])
                        {
                            // Ownership differences are always reported as well.
                            errorInfos.Add("权属不一致", "权属①:" + strBelongs[0] + ",权属②:" + strBelongs[1]);
                        }
                        foreach (KeyValuePair<string, string> keyValueInfo in errorInfos)
                        {
                            // Each finding is placed at the point, with the key as ErrorContent
                            // and the two compared values as Information.
                            EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                            {
                                IndexNum = intNum += 1,
                                CheckObject = "管线点",
                                MapName = point.MapName,
                                ExpNum = point.ExpNum,
                                PipeMaxType = point.PipeMaxType,
                                PipeMinType = point.PipeMinType,
                                CheckType = "一致性检查",
                                ErrorContent = keyValueInfo.Key,
                                Information = keyValueInfo.Value,
                                Remarks = point.Remark,
                                X = point.X,
                                Y = point.Y,
                                Angle = 0,
                                PipeId = point.Id
                            };
                            checks.Add(dataCheck);
                        }
                    }
                }
                return checks;
            }
            catch (Exception ex)
            {
                // The failure is rethrown with a prefix naming the consistency check; no partial
                // result is returned.
                throw new Exception("管线点一致性检查发生错误：" + ex.Message);
            }
        }
        #endregion

        #region 线逻辑检查
        /// <summary>
        /// 线逻辑检查
        /// </summary>
        /// <returns></returns>
        private List<EntPipeDataCheck> PlineLogicCheck()
        {
            // Runs the segment rules for every segment whose type pair appears in
            // ScPipeTypeColours and fills each finding's shared fields only at the end of that
            // segment. Nothing is produced unless at least one of chkGxSS, chkPSYC, chkGDDC or
            // chkGXCC is set.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();
            try
            {
                if (chkGxSS || chkPSYC || chkGDDC || chkGXCC)
                {
                    //管线属性规范配置
                    ScPipeSelectList pipeSelectList = new ScPipeSelectList();

                    //循环管类型
                    foreach (ScPipeTypeColour pipeType in ScPipeTypeColours)
                    {
                        // Allowed values for this pipe type. The keys 管线材质 and 埋设方式 are read
                        // below; a missing key leaves an empty list, so every value of that field
                        // is reported.
                        Dictionary<string, List<string>> dicPipeSelectLists = pipeSelectList.GetDicPipeSelectLists(ComApplication.CurrentPipeStandardId, pipeType.Id, "");
                        //管线集合
                        var pipesLines = plines.Where(b => b.PipeMaxType == pipeType.PipeMaxTypeName && b.PipeMinType == pipeType.PipeMinTypeName && (string.IsNullOrEmpty(b.State) || b.State == "删除"));
                        // Segments are matched by exact type names and kept when State is empty or
                        // exactly 删除.
                        foreach (EntPipePline pline in pipesLines)
                        {
                            // The inner handler adds the segment's start and end numbers to a
                            // failure message. The outer handler then adds the check name, giving
                            // 线表相关逻辑检查发生错误：管线段A-B： followed by the original message.
                            try
                            {
                                // Findings for this segment carry only CheckType, Information and
                                // ErrorContent until the loop at the end fills in position, point
                                // numbers and type.
                                var itemChecks = new List<EntPipeDataCheck>();

                                // Depth texts use two decimals and appear only in messages; a
                                // missing depth gives an empty text.
                                string strBenDepth = string.Empty;
                                if (pline.BenDepth != null)
                                {
                                    double dDepthValue = (double)(pline.BenDepth);
                                    strBenDepth = dDepthValue.ToString("0.00");
                                }
                                string strEndDepth = string.Empty;
                                if (pline.EndDepth != null)
                                {
                                    double dDepthValue = (double)(pline.EndDepth);
                                    strEndDepth = dDepthValue.ToString("0.00");
                                }

                                //管线伤身检查
                                if (chkGxSS)
                                {
                                    //起点管点号不为空
                                    if (string.IsNullOrEmpty(pline.BenExpNum))
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "管线点号为空检查";
                                        dataCheck.Information = "管线点号:空";
                                        dataCheck.ErrorContent = "管线点号为空";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //终点管点号不为空
                                    if (string.IsNullOrEmpty(pline.EndExpNum))
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "连接点号为空检查";
                                        dataCheck.Information = "连接点号:空";
                                        dataCheck.ErrorContent = "连接点号为空";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //起点号类型和终点号类型相同
                                    string strBenTypeName = SystemConfigure.GetPipeMinTypeName(pline.BenExpNum);
                                    // Types are looked up from the two point numbers. Different
                                    // types are tolerated inside three groups: drainage;
                                    // communication, including 交通 and 监控; and power, including 路灯,
                                    // 交通 and 监控. For example, 雨水 to 污水 passes, while 雨水 to 给水 is
                                    // reported.
                                    string strEndTypeName = SystemConfigure.GetPipeMinTypeName(pline.EndExpNum);
                                    bool isError = false;
                                    if (strBenTypeName != strEndTypeName)
                                    {
                                        if ((strBenTypeName == "雨水" || strBenTypeName == "污水" || strBenTypeName.Contains("合流") || strBenTypeName == "排水")
                                            && (strEndTypeName == "雨水" || strEndTypeName == "污水" || strEndTypeName.Contains("合流") || strEndTypeName == "排水"))
                                        {

                                        }
                                        else
                                            if ((strBenTypeName == "电信" || strBenTypeName == "联通" || strBenTypeName == "移动" || strBenTypeName == "盈通" || strBenTypeName == "有线" || strBenTypeName == "军用" || strBenTypeName == "综合管沟" || strBenTypeName == "交通" || strBenTypeName == "监控")
                                            && (strEndTypeName == "电信" || strEndTypeName == "联通" || strEndTypeName == "移动" || strEndTypeName == "盈通" || strEndTypeName == "有线" || strEndTypeName == "军用" || strEndTypeName == "综合管沟" || strEndTypeName == "交通" || strEndTypeName == "监控"))
                                        {

                                        }
                                        else
                                            if ((strBenTypeName == "高压" || strBenTypeName == "低压" || strBenTypeName == "路灯" || strBenTypeName == "交通" || strBenTypeName == "监控")
                                                && (strEndTypeName == "高压" || strEndTypeName == "低压" || strEndTypeName == "路灯" || strEndTypeName == "交通" || strEndTypeName == "监控"))
                                        {

                                        }
                                        else
                                        {
                                            isError = true;
                                        }

                                    }
                                    if (isError)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "起终点管类检查";
                                        dataCheck.Information = "管线点号:" + pline.BenExpNum + ",连接点号" + pline.EndExpNum;
                                        dataCheck.ErrorContent = "起终点管类不相同";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //管线材料
                                    bool isFindMaterial = false;
                                    List<string> lstMaterials = new List<string>();
                                    if (dicPipeSelectLists.ContainsKey("管线材质"))
                                    {
                                        lstMaterials = dicPipeSelectLists["管线材质"];
                                    }
                                    // A drainage-type segment buried as 方沟 whose material is
                                    // exactly Material is accepted without the list. The type is
                                    // tested as a substring of the joined drainage names, so 雨水 or
                                    // 合流 qualifies.
                                    if ("排水雨水污水合流雨污合流".Contains(pline.PipeMinType) && pline.Buried == "方沟" && pline.Material == "Material")
                                    {
                                        isFindMaterial = true;
                                    }
                                    if (!isFindMaterial)
                                    {
                                        // Otherwise the material must equal an entry of the 管线材质
                                        // list exactly.
                                        isFindMaterial = lstMaterials.Contains(pline.Material);
                                    }
                                    if (!isFindMaterial)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "管线材料检查";
                                        dataCheck.Information = "管材:" + pline.Material;
                                        dataCheck.ErrorContent = "管材填写不规范";
                                        itemChecks.Add(dataCheck);
                                    }
                                    //埋设方式规范检查
                                    List<string> lstBurieds = new List<string>();
                                    if (dicPipeSelectLists.ContainsKey("埋设方式"))
                                    {
                                        lstBurieds = dicPipeSelectLists["埋设方式"];
                                    }
                                    // A Buried value that is not in the 埋设方式 list is reported as
                                    // 埋设方式填写不规范.
                                    if (!lstBurieds.Contains(pline.Buried))
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "埋设方式检查";
                                        dataCheck.Information = "埋设方式:" + pline.Buried;
                                        dataCheck.ErrorContent = "埋设方式填写不规范";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //埋设方式与孔径、总孔数之间的关系
                                    string strIsBurieds = "管埋";//架空  管埋  方沟  管块  直埋
                                    // For cable types, a numeric section or 直埋 implies 管埋 when
                                    // holes are recorded and 直埋 when they are not. A section with
                                    // X implies 管块 with holes and 方沟 without; anything else gives
                                    // 管径错误. For example, D_S 100 with TotalHole 1 expects 管埋, and
                                    // 800X600 with no holes expects 方沟.
                                    if (SystemConfigure.IsCable(pline.PipeMinType))
                                    {
                                        if (StringExpand.IsNumber(pline.D_S) || pline.D_S == "直埋")
                                        {
                                            if (pline.TotalHole != null && pline.TotalHole > 0)
                                            {
                                                strIsBurieds = "管埋";
                                            }
                                            else
                                            {
                                                strIsBurieds = "直埋";
                                            }
                                        }
                                        else
                                        {
                                            if (pline.D_S.Contains("X"))
                                            {
                                                if (pline.TotalHole != null && pline.TotalHole > 0)
                                                {
                                                    strIsBurieds = "管块";
                                                }
                                                else
                                                {
                                                    strIsBurieds = "方沟";
                                                }
                                            }
                                            else
                                            {
                                                strIsBurieds = "管径错误";
                                            }
                                        }
                                        // An 架空 remark or a negative depth switches the
                                        // expectation to 架空 when the recorded method is something
                                        // else, so such a segment is reported. A missing depth
                                        // does not trigger this, because a comparison with null is
                                        // false.
                                        if (pline.Remark.Contains("架空") && pline.Buried != "架空")
                                        {
                                            strIsBurieds = "架空";
                                        }
                                        if ((pline.BenDepth < 0 || pline.EndDepth < 0) && pline.Buried != "架空")
                                        {
                                            strIsBurieds = "架空";
                                        }
                                    }
                                    else
                                    {
                                        // Non-cable types ignore holes: a numeric section implies
                                        // 管埋, a section with X implies 方沟, and anything else gives
                                        // 管径错误.
                                        if (!string.IsNullOrEmpty(pline.D_S) && StringExpand.IsNumber(pline.D_S))
                                        {
                                            strIsBurieds = "管埋";
                                        }
                                        else
                                            if (pline.D_S.Contains("X"))
                                        {
                                            strIsBurieds = "方沟";
                                        }
                                        else
                                        {
                                            strIsBurieds = "管径错误";
                                        }
                                    }
                                    // A recorded 直埋 or 架空 overrides the expectation, so these two
                                    // values never produce the 埋设方式填写错误 finding.
                                    if (pline.Buried == "直埋")
                                    {
                                        strIsBurieds = "直埋";
                                    }
                                    if (pline.Buried == "架空")
                                    {
                                        strIsBurieds = "架空";
                                    }
                                    if (strIsBurieds != pline.Buried)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "埋设方式检查";
                                        dataCheck.Information = "埋设方式:" + pline.Buried + ",管径:" + pline.D_S + ",总孔数:" + pline.TotalHole + ",备注："+ pline.Remark;
                                        dataCheck.ErrorContent = "埋设方式填写错误";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //管径断面
                                    string strDSError = "";
                                    // An empty section is reported as 管径断面为空, and the X split
                                    // below is skipped.
                                    if (string.IsNullOrEmpty(pline.D_S))
                                    {
                                        strDSError = "管径断面为空";
                                    }
                                    else
                                    {
                                        // For 燃气, 煤气, 给水 and 工业, a non-numeric section is reported
                                        // at once as its own finding, separate from the split
                                        // check below.
                                        if (pline.PipeMinType == "燃气" || pline.PipeMinType == "煤气" || pline.PipeMinType == "给水" || pline.PipeMinType == "工业")
                                        {
                                            if (!StringExpand.IsNumber(pline.D_S))
                                            {
                                                EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                dataCheck.CheckType = "管径断面检查";
                                                dataCheck.Information = "管径断面:" + pline.D_S;
                                                dataCheck.ErrorContent = pline.PipeMinType + "的管径不能为非数字";
                                                itemChecks.Add(dataCheck);
                                            }
                                        }
                                        // For a W X H section both parts must be numeric; for
                                        // example 400X30a reports 断面后部分为非数字30a. When both parts
                                        // are bad, the later message replaces the first, and an X
                                        // at position 0 is not split.
                                        int index = pline.D_S.IndexOf("X");
                                        if (index > 0)
                                        {
                                            string strFront = pline.D_S.Substring(0, index);
                                            if (!StringExpand.IsNumber(strFront))
                                            {
                                                strDSError = "断面前部分为非数字";
                                                strDSError += strFront;
                                            }
                                            string strBack = pline.D_S.Substring(index + 1);
                                            if (!StringExpand.IsNumber(strBack))
                                            {
                                                strDSError = "断面后部分为非数字";
                                                strDSError += strBack;
                                            }
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(strDSError))
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "管径断面检查";
                                        dataCheck.Information = "管径断面:" + pline.D_S;
                                        dataCheck.ErrorContent = strDSError;
                                        itemChecks.Add(dataCheck);
                                    }

                                    //起点埋深>=10
                                    if (pline.BenDepth >= 10)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "起点埋深检查";
                                        dataCheck.Information = "起点埋深:" + strBenDepth;
                                        dataCheck.ErrorContent = "埋深大于10米";
                                        itemChecks.Add(dataCheck);
                                    }
                                    //起点埋深比管线高
                                    if (SystemConfigure.IsDrainage(pline.PipeMinType) && !string.IsNullOrEmpty(pline.D_S))
                                    {
                                        // For drainage segments, the pipe height, D_S divided by
                                        // 1000, must not exceed the start depth; a section with X
                                        // uses the part after X. For example, D_S 600 at depth
                                        // 0.45 gives 0.60 − 0.45 = 0.15, reported as 管高大于埋深:0.15.
                                        bool isDepthError = false;
                                        double dValue = 0;
                                        if (StringExpand.IsNumber(pline.D_S) && (pline.BenDepth != null))
                                        {
                                            if ((StringExpand.ToDouble(pline.D_S) / 1000) > (double)pline.BenDepth)
                                            {
                                                isDepthError = true;
                                                dValue = StringExpand.ToDouble(pline.D_S) / 1000 - (double)pline.BenDepth;
                                            }
                                        }
                                        // For a section such as 800X600, the part after X (600) is
                                        // the height used, so 0.60 is compared with the start
                                        // depth.
                                        int index = pline.D_S.IndexOf("X");
                                        if (index > 0)
                                        {
                                            string strDS = pline.D_S.Substring(index + 1);
                                            if (StringExpand.IsNumber(strDS) && (pline.BenDepth != null))
                                            {
                                                if ((StringExpand.ToDouble(strDS) / 1000) > (double)pline.BenDepth)
                                                {
                                                    isDepthError = true;
                                                    dValue = StringExpand.ToDouble(strDS) / 1000 - (double)pline.BenDepth;
                                                }
                                            }
                                        }
                                        if (isDepthError)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "埋深小于管高";
                                            dataCheck.Information = "起点埋深:" + strBenDepth + "管径断面:" + pline.D_S;
                                            dataCheck.ErrorContent = "管高大于埋深:" + dValue.ToString("0.00");
                                            itemChecks.Add(dataCheck);
                                        }
                                    }

                                    //终点埋深>=10
                                    if (pline.EndDepth >= 10)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "终点埋深检查";
                                        dataCheck.Information = "终点埋深:" + strEndDepth;
                                        dataCheck.ErrorContent = "埋深大于10米";
                                        itemChecks.Add(dataCheck);
                                    }

                                    //终点埋深比管线高
                                    if (SystemConfigure.IsDrainage(pline.PipeMinType) && !string.IsNullOrEmpty(pline.D_S))
                                    {
                                        bool isDepthError = false;
                                        double dValue = 0;
                                        string strD_S = pline.D_S;
                                        if (StringExpand.IsNumber(strD_S) && (pline.EndDepth != null))
                                        {
                                            if ((StringExpand.ToDouble(strD_S) / 1000) > (double)pline.EndDepth)
                                            {
                                                isDepthError = true;
                                                dValue = StringExpand.ToDouble(strD_S) / 1000 - (double)pline.EndDepth;
                                            }
                                        }
                                        int index = strD_S.IndexOf("X");
                                        if (index > 0)
                                        {
                                            string strDS = strD_S.Substring(index + 1);
                                            if (StringExpand.IsNumber(strDS) && (pline.EndDepth != null))
                                            {
                                                if ((Convert.ToDouble(strDS) / 1000) > (double)pline.EndDepth)
                                                {
                                                    isDepthError = true;
                                                    dValue = Convert.ToDouble(strDS) / 1000 - (double)pline.EndDepth;
                                                }
                                            }
                                        }
                                        if (isDepthError)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "埋深小于管高";
                                            dataCheck.Information = "终点埋深:" + strEndDepth + "管径断面:" + pline.D_S;
                                            dataCheck.ErrorContent = "管高大于埋深:" + dValue.ToString("0.00");
                                            itemChecks.Add(dataCheck);
                                        }
                                    }

                                    //已用孔根数
                                    if (!string.IsNullOrEmpty(pline.BenExpNum))
                                    {
                                        //管块孔数   已用孔   电缆根数必填检查
                                        if (SystemConfigure.IsCable(pline.PipeMinType))
                                        {
                                            //电力、电信、联通、移动、盈通、有线、军用、综合管沟、交通
                                            //铜、光 时必填，不能出现 0和空
                                            if ((pline.Material.Contains("铜") || pline.Material.Contains("光")) && pline.Material.Contains("管") && !pline.Material.Contains("空"))
                                            {
                                                // For copper or optical cable in a pipe (material
                                                // containing 铜 or 光 and 管, and not 空), both used
                                                // holes and cable count must be above 0; a missing
                                                // value is reported too.
                                                if (pline.UsedHole == null || (pline.UsedHole != null && pline.UsedHole <= 0))
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "已用孔数检查";
                                                    dataCheck.Information = "管线材料:" + pline.Material + "已用孔数:" + pline.UsedHole.ToString();
                                                    dataCheck.ErrorContent = "已用孔数应大于“0”";
                                                    itemChecks.Add(dataCheck);
                                                }
                                                if (pline.CabNum == null || (pline.CabNum != null && pline.CabNum <= 0))
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "电缆根数检查";
                                                    dataCheck.Information = "管线材料:" + pline.Material + "电缆根数:" + pline.CabNum.ToString();
                                                    dataCheck.ErrorContent = "电缆根数应大于“0”";
                                                    itemChecks.Add(dataCheck);
                                                }
                                            }
                                            //为空
                                            if (pline.Material.Contains("空"))
                                            {
                                                //非方沟
                                                if (pline.Buried != "方沟")
                                                {
                                                    // An empty (空) material needs used holes of exactly
                                                    // 0, except for 方沟, and a cable count of exactly 0.
                                                    // Missing values are reported as well.
                                                    if (pline.UsedHole == null || (pline.UsedHole != null && pline.UsedHole != 0))
                                                    {
                                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                        dataCheck.CheckType = "已用孔数检查";
                                                        dataCheck.Information = "管线材料:" + pline.Material + "已用孔数:" + pline.UsedHole.ToString();
                                                        dataCheck.ErrorContent = "已用孔数应为“0”";
                                                        itemChecks.Add(dataCheck);
                                                    }
                                                }
                                                if (pline.CabNum == null || (pline.CabNum != null && pline.CabNum != 0))
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "电缆根数检查";
                                                    dataCheck.Information = "管线材料:" + pline.Material + "电缆根数:" + pline.CabNum.ToString();
                                                    dataCheck.ErrorContent = "电缆根数应为“0”";
                                                    itemChecks.Add(dataCheck);
                                                }
                                            }
                                            //根数非空时，电压必填检查
                                            if (pline.CabNum != null)
                                            {
                                                // Voltage must be numeric and present for 路灯, 电力 or
                                                // 供电 types with a positive cable count; the type
                                                // named exactly 电力通信 is left out.
                                                if (pline.PipeMinType != "电力通信" && (pline.PipeMinType.Contains("路灯") || pline.PipeMinType.Contains("电力") || pline.PipeMinType.Contains("供电")) && (int)pline.CabNum > 0)
                                                {
                                                    if (!StringExpand.IsNumber(pline.PressureOrVoltage) || string.IsNullOrEmpty(pline.PressureOrVoltage))
                                                    {
                                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                        dataCheck.CheckType = "电缆电压检查";
                                                        dataCheck.Information = "电缆电压:" + pline.PressureOrVoltage;
                                                        dataCheck.ErrorContent = "电缆电压非数字或为空";
                                                        itemChecks.Add(dataCheck);
                                                    }
                                                }

                                            }
                                            //已用孔小于根数
                                            if (pline.UsedHole != null && pline.CabNum != null)
                                            {
                                                // Fewer cables than used holes is reported; for
                                                // example CabNum 2 with UsedHole 3. Both values must
                                                // be present.
                                                if (pline.CabNum < pline.UsedHole)
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "电缆根数检查";
                                                    dataCheck.Information = "电缆根数:" + pline.CabNum + "<已用孔数:" + pline.UsedHole;
                                                    dataCheck.ErrorContent = "电缆根数<已用孔数";
                                                    itemChecks.Add(dataCheck);
                                                }

                                            }
                                            //总孔数小于已用孔根数
                                            if (pline.TotalHole != null && pline.UsedHole != null)
                                            {
                                                // Used holes above total holes is reported; both
                                                // values must be present.
                                                if (pline.UsedHole > pline.TotalHole)
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "已用孔数检查";
                                                    dataCheck.Information = "已用孔数:" + pline.UsedHole + "<总孔数:" + pline.TotalHole;
                                                    dataCheck.ErrorContent = "已用孔数<总孔数";
                                                    itemChecks.Add(dataCheck);
                                                }
                                            }
                                            //方沟、直埋、架空不填总孔数和已用孔数
                                            if (pline.Buried == "方沟" || pline.Buried == "直埋" || pline.Buried == "架空")
                                            {
                                                // For 方沟, 直埋 and 架空 burial, any recorded total or
                                                // used holes is reported, including 0.
                                                if (pline.TotalHole != null)
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "管块孔数检查";
                                                    dataCheck.Information = "总孔数:" + pline.TotalHole;
                                                    dataCheck.ErrorContent = "非管块、埋不填总孔数";
                                                    itemChecks.Add(dataCheck);
                                                }
                                                if (pline.UsedHole != null)
                                                {
                                                    EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                    dataCheck.CheckType = "已用孔数检查";
                                                    dataCheck.Information = "已用孔数:" + pline.UsedHole;
                                                    dataCheck.ErrorContent = "非管块、埋不填已用孔数";
                                                    itemChecks.Add(dataCheck);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //非电信类，管块孔数   已用孔   电缆根数   电压字段要为空
                                            if (pline.TotalHole != null)
                                            {
                                                // Non-cable types must leave total holes, used holes
                                                // and cable count empty; a recorded 0 counts as
                                                // filled and is reported.
                                                EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                dataCheck.CheckType = "管块孔数检查";
                                                dataCheck.Information = "总孔数:" + pline.TotalHole;
                                                dataCheck.ErrorContent = "非电(光)缆不填总孔数";
                                                itemChecks.Add(dataCheck);
                                            }
                                            if (pline.UsedHole != null)
                                            {
                                                EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                dataCheck.CheckType = "已用孔数检查";
                                                dataCheck.Information = "已用孔数:" + pline.UsedHole;
                                                dataCheck.ErrorContent = "非电(光)缆不填已用孔数";
                                                itemChecks.Add(dataCheck);
                                            }
                                            if (pline.CabNum != null)
                                            {
                                                EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                dataCheck.CheckType = "电缆根数检查";
                                                dataCheck.Information = "电缆根数:" + pline.CabNum;
                                                dataCheck.ErrorContent = "非电(光)缆不填电缆根数";
                                                itemChecks.Add(dataCheck);
                                            }
                                            if (!string.IsNullOrEmpty(pline.PressureOrVoltage))
                                            {
                                                // Gas types (min type containing 燃, 然 or 煤) accept
                                                // only the five pressure grades 低压, 次中压, 中压, 次高压 and
                                                // 高压. Other non-cable types may not carry a voltage
                                                // unless the type is 路灯, 电力 or 供电.
                                                if (pline.PipeMinType.Contains("燃") || pline.PipeMinType.Contains("然") || pline.PipeMinType.Contains("煤"))
                                                {
                                                    if (pline.PressureOrVoltage != "低压" && pline.PressureOrVoltage != "次中压" && pline.PressureOrVoltage != "中压" && pline.PressureOrVoltage != "次高压" && pline.PressureOrVoltage != "高压")
                                                    {
                                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                        dataCheck.CheckType = "压力检查";
                                                        dataCheck.Information = "压力:" + pline.PressureOrVoltage;
                                                        dataCheck.ErrorContent = "压力填写不标准";
                                                        itemChecks.Add(dataCheck);
                                                    }
                                                }
                                                else
                                                {
                                                    if (!(pline.PipeMinType.Contains("路灯") || pline.PipeMinType == "电力" || pline.PipeMinType.Contains("供电")))
                                                    {
                                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                        dataCheck.CheckType = "电缆电压检查";
                                                        dataCheck.Information = "电缆电压:" + pline.PressureOrVoltage;
                                                        dataCheck.ErrorContent = "非电缆不填电缆电压";
                                                        itemChecks.Add(dataCheck);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //管线属性对照检查

                                    if (SystemConfigure.IsCable(pline.PipeMinType) && pline.Buried == "管埋")
                                    {
                                        // A cable buried as 管埋 must have exactly one total hole
                                        // and 0 or 1 used holes; each missing value is its own
                                        // finding.
                                        if (pline.TotalHole == null)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";管块孔数为空";
                                            dataCheck.ErrorContent = "管块孔数不能为空";
                                            itemChecks.Add(dataCheck);
                                        }
                                        else if (pline.TotalHole != 1)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";管块孔数:" + pline.TotalHole;
                                            dataCheck.ErrorContent = "埋设方式或管块孔数有误";
                                            itemChecks.Add(dataCheck);
                                        }
                                        if (pline.UsedHole == null)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";已用孔数为空";
                                            dataCheck.ErrorContent = "已用孔数不能为空";
                                            itemChecks.Add(dataCheck);
                                        }
                                        else if (pline.UsedHole != 1 && pline.UsedHole != 0)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";已用孔数:" + pline.UsedHole;
                                            dataCheck.ErrorContent = "埋设方式或已用孔数填写有误";
                                            itemChecks.Add(dataCheck);
                                        }
                                    }
                                    if (SystemConfigure.IsCable(pline.PipeMinType) && pline.Buried == "管块")
                                    {
                                        // A cable buried as 管块 needs more than one total hole, and
                                        // used holes from 0 up to that total.
                                        if (pline.TotalHole == null)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";管块孔数为空";
                                            dataCheck.ErrorContent = "管块孔数不能为空";
                                            itemChecks.Add(dataCheck);
                                        }
                                        else if (pline.TotalHole <= 1)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";管块孔数:" + pline.TotalHole;
                                            dataCheck.ErrorContent = "埋设方式或管块孔数有误";
                                            itemChecks.Add(dataCheck);
                                        }
                                        if (pline.UsedHole == null)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";已用孔数为空";
                                            dataCheck.ErrorContent = "已用孔数不能为空";
                                            itemChecks.Add(dataCheck);
                                        }
                                        else if (pline.UsedHole < 0 || pline.UsedHole > pline.TotalHole)
                                        {
                                            EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                            dataCheck.CheckType = "管线属性对照检查";
                                            dataCheck.Information = "埋设方式:" + pline.Buried + ";已用孔数:" + pline.UsedHole;
                                            dataCheck.ErrorContent = "已用孔数填写有误";
                                            itemChecks.Add(dataCheck);
                                        }
                                    }
                                }
                                //排水逆差检查
                                double dDifValue = pline.GetTopBottomDifference();
                                if (chkPSYC)
                                {
                                    if (SystemConfigure.IsDrainage(pline.PipeMinType))
                                    {
                                        // A remark containing 逆差 excuses the segment. Only
                                        // drainage types are tested, and a value equal to
                                        // PSYCValue is not reported.
                                        if (!pline.Remark.Contains("逆差"))
                                        {
                                            if (dDifValue > PSYCValue)
                                            {
                                                EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                                dataCheck.CheckType = "排水逆差检查";
                                                dataCheck.Information = "起点埋深:" + strBenDepth + ",终点埋深:" + strEndDepth;
                                                dataCheck.ErrorContent = "逆差:" + dDifValue.ToString("0.00");
                                                itemChecks.Add(dataCheck);
                                            }
                                        }
                                    }
                                }
                                //管顶底差检查
                                if (chkGDDC)
                                {
                                    // Applies to every type. The message shows the pipe height at
                                    // each end, surface height minus depth, left empty when either
                                    // value is missing.
                                    if (dDifValue > GDDCValue)
                                    {
                                        string strBenGan = string.Empty;
                                        if (pline.BenSurf_H != null && pline.BenDepth != null)
                                        {
                                            // For example, BenSurf_H 12.50 and BenDepth 1.20 give
                                            // 11.30.
                                            double dTemp = (double)(pline.BenSurf_H) - (double)(pline.BenDepth);
                                            strBenGan = dTemp.ToString("0.00");
                                        }
                                        string strEndGan = string.Empty;
                                        if (pline.EndSurf_H != null && pline.EndDepth != null)
                                        {
                                            double dTemp = (double)(pline.EndSurf_H) - (double)(pline.EndDepth);
                                            strEndGan = dTemp.ToString("0.00");
                                        }
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "管顶底差检查";
                                        dataCheck.Information = "起点管高:" + strBenGan + "终点管高:" + strEndGan;
                                        dataCheck.ErrorContent = "管高差:" + dDifValue.ToString("0.00") + ",管长:" + pline.Length.ToString("0.00");
                                        itemChecks.Add(dataCheck);
                                    }
                                }
                                //管线超长
                                if (chkGXCC)
                                {
                                    // Segments with a start or end coordinate of 0 are skipped. A
                                    // length equal to GXCCValue is reported, and the message gives
                                    // the excess: a length of 205.5 with a limit of 200 gives
                                    // 5.50.
                                    if (pline.BenX != 0 && pline.BenY != 0 && pline.EndX != 0 && pline.EndY != 0 && pline.Length >= GXCCValue)
                                    {
                                        EntPipeDataCheck dataCheck = new EntPipeDataCheck();
                                        dataCheck.CheckType = "管线超长检查";
                                        dataCheck.Information = "管线长度:" + pline.Length.ToString("0.00");
                                        dataCheck.ErrorContent = "管线超长:" + (pline.Length - GXCCValue).ToString("0.00");
                                        itemChecks.Add(dataCheck);
                                    }
                                }
                                // Missing coordinates count as 0; the midpoint locates every
                                // finding of this segment.
                                Point start = new Point(pline.BenX == null ? 0 : (double)(pline.BenX), pline.BenY == null ? 0 : (double)(pline.BenY), 0);
                                Point end = new Point(pline.EndX == null ? 0 : (double)(pline.EndX), pline.EndY == null ? 0 : (double)(pline.EndY), 0);
                                Point midPoint = Calculation.GetMidPoint(start, end);
                                foreach (EntPipeDataCheck check in itemChecks)
                                {
                                    // This is a temporary number taken from the inherited counter;
                                    // ExecutePipeDataCheck numbers everything again afterwards.
                                    check.IndexNum = intNum += 1;
                                    check.CheckObject = "管线段";
                                    // The map sheet name is computed from the midpoint, passing y
                                    // before x.
                                    check.MapName = Calculation.CalculationMapName(midPoint.y, midPoint.x, 0);
                                    check.ExpNum = pline.BenExpNum;
                                    check.EndExpNum = pline.EndExpNum;
                                    check.PipeMaxType = pline.PipeMaxType;
                                    check.PipeMinType = pline.PipeMinType;
                                    check.Remarks = pline.Remark;

                                    check.X = midPoint.x;
                                    check.Y = midPoint.y;
                                    // The finding carries the segment's angle from start to end.
                                    check.Angle = Calculation.GetLineAngleJust_DataCoor(start, end);
                                    check.PipeId = pline.Id;
                                    checks.Add(check);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("管线段" + pline.BenExpNum + "-" + pline.EndExpNum + "：" + ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The check name is added as an outer prefix to the message already built by the
                // inner handler.
                throw new Exception("线表相关逻辑检查发生错误：" + ex.Message);
            }
            return checks;
        }
        #endregion
       

        #region 排水井内逆差检查
        /// <summary>
        /// 排水井内逆差检查
        /// </summary>
        /// <returns></returns>
        private List<EntPipeDataCheck> DrainageWellDeficitCheck()
        {
            // Reports drainage wells where the deepest incoming pipe lies lower than the deepest
            // outgoing pipe by more than JNYCValue.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            try
            {
                // This filter keeps every record whose State is anything other than 删除; the
                // segments here and the points below both use that rule.
                var plines = from l in base.plines where ((string.IsNullOrEmpty(l.State) || l.State != "删除") && (l.PipeMinType.Contains("雨水") || l.PipeMinType.Contains("污水") || l.PipeMinType.Contains("排水") || l.PipeMinType.Contains("合流"))) select l;
                //仅针对排水井
                var points = from p in base.points where (p.Pipes > 1 && ((string.IsNullOrEmpty(p.State) || p.State != "删除")) && (p.PipeMinType.Contains("雨水") || p.PipeMinType.Contains("污水") || p.PipeMinType.Contains("排水")||p.PipeMinType.Contains("合流"))) select p;
                // Only drainage points with more than one edge are tested.
                foreach (EntPipePoint point in points)
                {
                    string strExpNum = point.ExpNum;
                    double dFD = 0;
                    double dMD = 0;
                    // dFD ends as the largest end depth among segments ending here (incoming),
                    // ignoring case. It starts from 0, so it stays 0 when none of them has a
                    // positive depth.
                    var pLines = plines.Where(b => b.EndExpNum.ToUpper() == strExpNum.ToUpper());
                    foreach (EntPipePline pline in pLines)
                    {
                        if (pline.EndDepth != null)
                        {
                            if (dFD < (double)pline.EndDepth)
                            {
                                dFD = (double)pline.EndDepth;
                            }
                        }
                    }
                    // dMD ends as the largest start depth among segments leaving here (outgoing),
                    // found the same way.
                    var lLines = plines.Where(b => b.BenExpNum.ToUpper() == strExpNum.ToUpper());
                    foreach (EntPipePline pline in lLines)
                    {
                        if (pline.BenDepth != null)
                        {
                            if (dMD < (double)pline.BenDepth)
                            {
                                dMD = (double)pline.BenDepth;
                            }
                        }
                    }
                    // A remark containing 井内逆差 excuses the well.
                    if (!point.Remark.Contains("井内逆差"))
                    {
                        // Example: incoming end depths 1.80 and 2.10 and one outgoing start depth
                        // 1.50 give 2.10 − 1.50 = 0.60, reported when JNYCValue is below 0.60. A
                        // well with no outgoing depth keeps dMD at 0, so its whole incoming depth
                        // is compared.
                        if (dFD - dMD > JNYCValue)
                        {
                            EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                            {
                                IndexNum = intNum += 1,
                                CheckObject = "管线点",
                                MapName = point.MapName,
                                ExpNum = strExpNum,
                                PipeMaxType = point.PipeMaxType,
                                PipeMinType = point.PipeMinType,
                                CheckType = "井内逆差检查",
                                ErrorContent = "井内逆差:" + (dFD - dMD).ToString("0.00"),
                                Information = "出水深度:" + dMD.ToString("0.00") + ";进水深度:" + dFD.ToString("0.00"),
                                Remarks = point.Remark,
                                X = point.X,
                                Y = point.Y,
                                Angle = 0,
                                PipeId = point.Id
                            };
                            checks.Add(dataCheck);
                        }
                    }
                }
                return checks;
            }
            catch (Exception ex)
            {
                throw new Exception("排水井内逆差检查发生错误：" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 物探必填项为空检查
        /// </summary>
        /// <returns></returns>
        protected List<EntPipeDataCheck> RequiredIsNullCheck()
        {
            // Asks systemParameterStandard which required fields are empty for each point and each
            // segment, then rebuilds each answer as a full finding. Unlike the other in-memory
            // checks, it looks at every record regardless of State.
            List<EntPipeDataCheck> checks = new List<EntPipeDataCheck>();

            try
            {
                foreach (EntPipePoint itemExpPoint in base.points)
                {
                    // Only ErrorContent and Information of the returned items are used; location,
                    // type and numbering come from the point itself.
                    List<EntPipeDataCheck> lstExpDataChecks = systemParameterStandard.PointRequiredIsNullCheck(itemExpPoint);
                    foreach (EntPipeDataCheck itemCheck in lstExpDataChecks)
                    {
                        EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                        {
                            IndexNum = intNum += 1,
                            CheckObject = "管线点",
                            MapName = itemExpPoint.MapName,
                            ExpNum = itemExpPoint.ExpNum,
                            PipeMaxType = itemExpPoint.PipeMaxType,
                            PipeMinType = itemExpPoint.PipeMinType,
                            CheckType = "物探必填项为空",
                            ErrorContent = itemCheck.ErrorContent,
                            Information = itemCheck.Information,
                            Remarks = itemExpPoint.Remark,
                            X = itemExpPoint.X,
                            Y = itemExpPoint.Y,
                            Angle = 0,
                            PipeId = itemExpPoint.Id
                        };
                        checks.Add(dataCheck);
                    }
                }

                foreach (EntPipePline itemPipeLine in base.plines)
                {
                    // Segment findings sit at the midpoint, with missing coordinates read as 0,
                    // and carry the segment angle and both point numbers.
                    Point start = new Point(itemPipeLine.BenX == null ? 0 : (double)(itemPipeLine.BenX), itemPipeLine.BenY == null ? 0 : (double)(itemPipeLine.BenY), 0);
                    Point end = new Point(itemPipeLine.EndX == null ? 0 : (double)(itemPipeLine.EndX), itemPipeLine.EndY == null ? 0 : (double)(itemPipeLine.EndY), 0);
                    Point midPoint = Calculation.GetMidPoint(start, end);
                    List<EntPipeDataCheck> lstLineDataChecks = systemParameterStandard.PlineRequiredIsNullCheck(itemPipeLine);
                    foreach (EntPipeDataCheck itemCheck in lstLineDataChecks)
                    {
                        EntPipeDataCheck dataCheck = new EntPipeDataCheck()
                        {
                            IndexNum = intNum += 1,
                            CheckObject = "管线段",
                            MapName = Calculation.CalculationMapName(midPoint.y, midPoint.x, 0),
                            ExpNum = itemPipeLine.BenExpNum,
                            EndExpNum = itemPipeLine.EndExpNum,
                            PipeMaxType = itemPipeLine.PipeMaxType,
                            PipeMinType = itemPipeLine.PipeMinType,
                            CheckType = "物探必填项为空",
                            ErrorContent = itemCheck.ErrorContent,
                            Information = itemCheck.Information,
                            Remarks = itemPipeLine.Remark,
                            X = midPoint.x,
                            Y = midPoint.y,
                            Angle = Calculation.GetLineAngleJust_DataCoor(start, end),
                            PipeId = itemPipeLine.Id
                        };
                        checks.Add(dataCheck);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is rethrown with a prefix naming the required-field check; no
                // partial result is returned.
                throw new Exception("物探必填项为空检查发生错误：" + ex.Message);
            }

            return checks;
        }
    }
}
