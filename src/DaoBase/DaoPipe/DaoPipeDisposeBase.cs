namespace DaoBase.DaoPipe
{
    /// <summary>
    /// 管线数据处理抽象类
    /// </summary>
    public abstract class DaoPipeDisposeBase
    {
        #region 处理选项
        /// <summary>
        /// 统计管点边数
        /// </summary>
        public bool IsDisposePipePoint;
        /// <summary>
        /// 删除端点缺失的管线
        /// </summary>
        public bool IsDestroyPipePline;
        /// <summary>
        /// 填写空的权属
        /// </summary>
        public bool IsFillInBelong;
        /// <summary>
        /// 填写图幅名称
        /// </summary>
        public bool IsFillInMapName;
        /// <summary>
        /// 填写图上点号
        /// </summary>
        public bool IsFillInMapNum;
        /// <summary>
        /// 重写点号（去空格、大写）
        /// </summary>
        public bool IsAgainWriteExpNum;
        /// <summary>
        /// 按夹角填写直线点、转折点
        /// </summary>
        public bool IsIncludedAngleFeature;
        /// <summary>
        /// 按管线数填写点特征
        /// </summary>
        public bool IsFillIFeatureOnPipeNum;
        #endregion

        public abstract void DataDisposalToDrawMap();
        public abstract void DataDisposal();
        public abstract void DataPointExpMethodToPline();
        public abstract void UpdatePipePointCoor();
        public abstract void UpdateMapName(int intNumber = 0);
        public abstract void UpdateMapNum();
    }
}
