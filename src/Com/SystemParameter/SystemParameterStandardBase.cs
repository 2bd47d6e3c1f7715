using System.Collections.Generic;
using Com.Entity.Pipe;

namespace Com.SystemParameter
{
    /// <summary>
    /// 系统参数规范抽象类
    /// </summary>
    public abstract class SystemParameterStandardBase
    {
        /// <summary>
        /// 点特征与管点边数的逻辑检查
        /// </summary>
        /// <param name="intPipes">管点边数</param>
        /// <param name="strFeature">点特征</param>
        /// <param name="strRemark">备注</param>
        /// <returns>特征所需的边数（与边数矛盾时），否则为0</returns>
        public abstract int FeaturelogicCheck(int intPipes, string strFeature, string strRemark);

        /// <summary>
        /// 管点必填项为空检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PointRequiredIsNullCheck(EntPipePoint entPipePoint);

        /// <summary>
        /// 管线必填项为空检查
        /// </summary>
        public abstract List<EntPipeDataCheck> PlineRequiredIsNullCheck(EntPipePline entPipePline);
    }
}
