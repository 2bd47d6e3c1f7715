using Com.Entity;
using DaoBase.DaoPipe;

namespace DaoFactory.DaoPipe
{
    /// <summary>
    /// Picks the storage implementation from the configured data type and forwards every processing
    /// step to it; the checkbox flags on this instance are copied onto the inner object before it
    /// runs.
    /// </summary>
    public class DaoPipeDispose : DaoPipeDisposeBase
    {
        public DaoPipeDisposeBase daoPipeDispose;
        public DaoPipeDispose()
        {
            switch (Com.ComApplication.SystemDataType)
            {
                case Com.Enums.EDataType.SQLite:
                    daoPipeDispose = new DaoSQLite.DaoPipe.DaoPipeDispose();
                    break;
                // No implementation is assigned for this type, so the field stays null and the
                // GetCheckBoxValue call below throws a NullReferenceException while the object is
                // being constructed.
                case Com.Enums.EDataType.MSAccess:
                    break;
                default:
                    daoPipeDispose = new DaoSQLite.DaoPipe.DaoPipeDispose();
                    break;
            }
            // Copies the flags once at construction so the inner object starts with this
            // instance's values even if DataDisposal is never called.
            GetCheckBoxValue();
        }

        /// <summary>
        /// 获取复选框的值
        /// </summary>
        private void GetCheckBoxValue()
        {
            // Copies one way only: flags set on this instance after construction reach the inner
            // object when the copy runs again, as in DataDisposal and DataDisposalToDrawMap; any
            // value the inner object changes is never copied back.
            daoPipeDispose.IsDisposePipePoint = this.IsDisposePipePoint;
            daoPipeDispose.IsDestroyPipePline = this.IsDestroyPipePline;
            daoPipeDispose.IsFillInBelong = this.IsFillInBelong;
            daoPipeDispose.IsFillInMapName = this.IsFillInMapName;
            daoPipeDispose.IsFillInMapNum = this.IsFillInMapNum;
            daoPipeDispose.IsAgainWriteExpNum = this.IsAgainWriteExpNum;
            daoPipeDispose.IsIncludedAngleFeature = this.IsIncludedAngleFeature;
            daoPipeDispose.IsFillIFeatureOnPipeNum = this.IsFillIFeatureOnPipeNum;
        }

        /// <summary>
        /// 管点数据处理并同步到图层
        /// </summary>
        public override void DataDisposalToDrawMap()
        {
            // Like DataDisposal, copies the flags again first, so that checkbox changes made
            // after construction apply to this run.
            GetCheckBoxValue();
            daoPipeDispose.DataDisposalToDrawMap();
        }

        /// <summary>
        /// 管点数据处理（不同步到图层）
        /// </summary>
        public override void DataDisposal()
        {
            // Copies the flags again so that checkbox changes made after construction apply to
            // this run.
            GetCheckBoxValue();
            daoPipeDispose.DataDisposal();
        }

        /// <summary>
        /// 根据管点生成管线
        /// </summary>
        public override void DataPointExpMethodToPline()
        {
            daoPipeDispose.DataPointExpMethodToPline();
        }

        /// <summary>
        /// 更新管点的坐标
        /// </summary>
        public override void UpdatePipePointCoor()
        {
            daoPipeDispose.UpdatePipePointCoor();
        }

        /// <summary>
        /// 更新管点图上名称
        /// </summary>
        /// <param name="intNumber">编号起始值</param>
        public override void UpdateMapName(int intNumber = 0)
        {
            // The default of 0 is passed on unchanged; how a start value of 0 is handled is up to
            // the storage implementation.
            daoPipeDispose.UpdateMapName(intNumber);
        }

        /// <summary>
        /// 更新管点图上编号
        /// </summary>
        public override void UpdateMapNum()
        {
            daoPipeDispose.UpdateMapNum();
        }
    }
}
