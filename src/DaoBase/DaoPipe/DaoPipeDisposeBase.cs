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

        /// <summary>
        /// 管点数据处理并同步到图层
        /// </summary>
        public abstract void DataDisposalToDrawMap();
        /// <summary>
        /// 管点数据处理（不同步到图层）
        /// </summary>
        public abstract void DataDisposal();
        /// <summary>
        /// 根据管点生成管线
        /// </summary>
        public abstract void DataPointExpMethodToPline();
        /// <summary>
        /// 更新管线端点坐标
        /// </summary>
        public abstract void UpdatePipePointCoor();
        /// <summary>
        /// 更新管点图幅名称
        /// </summary>
        public abstract void UpdateMapName(int intNumber = 0);
        /// <summary>
        /// 更新管点图上编号
        /// </summary>
        public abstract void UpdateMapNum();
    }
}
