/*
 * Contract for the data checks. The public lists hold the points, lines and type configuration
 * under check, and intNum holds the running number of the records. Each chk flag stands for one
 * check, and the four values are thresholds for the named checks. Results are stored with
 * ImportDataCheck and read back with GetDataCheck.
 */
using System.Collections.Generic;
using Com.Configure;
using Com.Entity.Pipe;

namespace DaoBase.DaoPipe
{
    /// <summary>
    /// 管线数据检查抽象类
    /// </summary>
    public abstract class DaoPipeDataCheckBase
    {
        #region 检查数据
        /// <summary>
        /// The lists start empty rather than null, so they can be iterated before they are filled.
        /// </summary>
        public List<EntPipePoint> points = new List<EntPipePoint>();
        public List<EntPipePline> plines = new List<EntPipePline>();
        public List<ScPipeTypeColour> ScPipeTypeColours = new List<ScPipeTypeColour>();
        /// <summary>
        /// 检查记录序号
        /// </summary>
        protected int intNum;
        #endregion

        #region 检查选项
        /// <summary>
        /// The flags are plain public fields and default to false. The example sets all sixteen and
        /// all four thresholds explicitly.
        /// </summary>
        public bool chkGdSS;
        public bool chkGdZB;
        public bool chkGdDouble;
        public bool chkQsBM;
        public bool chkMyXY;
        public bool chkDYZS;
        public bool chkGxSS;
        public bool chkPSYC;
        public bool chkGDDC;
        public bool chkGXCC;
        public bool chkGxDouble;
        public bool chkSdHL;
        public bool chkDXWZ;
        public bool chkJNYC;
        public bool chkSmallTolargePipeCheck;
        public bool chkRequiredIsNullCheck;
        #endregion

        #region 检查阈值
        /// <summary>
        /// 排水逆差阈值
        /// </summary>
        public double PSYCValue;
        /// <summary>
        /// 管顶底差阈值
        /// </summary>
        public double GDDCValue;
        /// <summary>
        /// 管线超长阈值
        /// </summary>
        public double GXCCValue;
        /// <summary>
        /// 井内逆差阈值
        /// </summary>
        public double JNYCValue;
        #endregion

        /// <summary>
        /// 保存管线数据检查
        /// </summary>
        public abstract void ImportDataCheck(List<EntPipeDataCheck> checks);
        /// <summary>
        /// 获取数据检查记录
        /// </summary>
        public abstract List<EntPipeDataCheck> GetDataCheck();
        /// <summary>
        /// 埋深合理性检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PlineDepthReasonableCheck();
        /// <summary>
        /// 管线重复检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PlineDoubleCheck();
        /// <summary>
        /// 点线完整性检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PointAndPlineIntegrityCheck();
        /// <summary>
        /// 管点坐标重复检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PointCoorDoubleCheck();
        /// <summary>
        /// 管点重复检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PointDoubleCheck();
    }
}
