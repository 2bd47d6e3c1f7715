/*
 * The concrete standard. It checks whether a point's feature agrees with how many lines meet the
 * point, and it turns empty required fields of points and lines into check records. The static
 * table maps each feature word to the number of lines that feature needs.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Entity.Pipe;

namespace Com.SystemParameter
{
    /// <summary>
    /// 系统参数规范（现行的唯一规范）
    /// </summary>
    public class SystemParameterStandardFactory : SystemParameterStandardBase
    {
        /// <summary>
        /// 点特征所需的管线边数
        /// </summary>
        private static readonly Dictionary<string, int> dicFeaturePipes = new Dictionary<string, int>()
        {
            { "预留口", 1 }, { "出地", 1 }, { "上杆", 1 }, { "出测区", 1 }, { "入户", 1 },
            { "直线点", 2 }, { "转折点", 2 }, { "变径", 2 }, { "变材", 2 }, { "变深", 2 }, { "变坡", 2 },
            { "三通", 3 }, { "四通", 4 }, { "五通", 5 }, { "六通", 6 }
        };

        /// <summary>
        /// 点特征与管点边数的逻辑检查
        /// </summary>
        public override int FeaturelogicCheck(int intPipes, string strFeature, string strRemark)
        {
            // When Feature is empty, the remark is searched for any feature word it contains. For
            // example, a remark containing "三通" on a point with 2 lines returns 3.
            string strWord = strFeature ?? "";
            if (strWord == "")
            {
                strWord = dicFeaturePipes.Keys.FirstOrDefault(k => (strRemark ?? "").Contains(k)) ?? "";
            }
            int intNeedPipes;
            // On a mismatch the method returns the required count, otherwise 0. Feature "直线点" with
            // 3 lines returns 2, with 2 lines it returns 0, and an unlisted feature always returns
            // 0.
            if (dicFeaturePipes.TryGetValue(strWord, out intNeedPipes) && intNeedPipes != intPipes)
            {
                return intNeedPipes;
            }
            return 0;
        }

        /// <summary>
        /// 管点必填项为空检查
        /// </summary>
        public override List<EntPipeDataCheck> PointRequiredIsNullCheck(EntPipePoint entPipePoint)
        {
            // A zero in either coordinate counts as missing. Feature or appendage is flagged only
            // when both are empty.
            return RequiredChecks(
                ("物探点号", string.IsNullOrEmpty(entPipePoint.ExpNum)),
                ("坐标", entPipePoint.X == 0 || entPipePoint.Y == 0),
                ("地面高程", entPipePoint.Surf_H == null),
                ("特征或附属物", string.IsNullOrEmpty(entPipePoint.Feature) && string.IsNullOrEmpty(entPipePoint.Subsid)));
        }

        /// <summary>
        /// 管线必填项为空检查
        /// </summary>
        public override List<EntPipeDataCheck> PlineRequiredIsNullCheck(EntPipePline entPipePline)
        {
            return RequiredChecks(
                ("起点号", string.IsNullOrEmpty(entPipePline.BenExpNum)),
                ("终点号", string.IsNullOrEmpty(entPipePline.EndExpNum)),
                ("管径", string.IsNullOrEmpty(entPipePline.D_S)),
                ("材质", string.IsNullOrEmpty(entPipePline.Material)),
                ("埋设方式", string.IsNullOrEmpty(entPipePline.Buried)),
                ("起点埋深", entPipePline.BenDepth == null),
                ("终点埋深", entPipePline.EndDepth == null));
        }

        /// <summary>
        /// 为每个为空的必填项生成一条检查记录
        /// </summary>
        private static List<EntPipeDataCheck> RequiredChecks(params (string strName, bool isEmpty)[] items)
        {
            // Each empty item gives one record. A line lacking D_S and Buried yields two records,
            // "管径为空" and "埋设方式为空". Other fields such as IndexNum and ExpNum stay at their
            // defaults.
            return items.Where(i => i.isEmpty)
                        .Select(i => new EntPipeDataCheck() { ErrorContent = i.strName + "为空", Information = i.strName + ":空" })
                        .ToList();
        }
    }
}
