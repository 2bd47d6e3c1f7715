/*
 * Chooses a connection adapter from ComApplication.SystemDataType in the constructor and forwards
 * open, close and connection-string requests to it. The setting is read only there, so a later
 * change to SystemDataType affects only instances created afterwards. The daoConnection field is
 * public, so callers can also reach or replace the adapter directly.
 */
using Com;
namespace DaoFactory
{
    /// <summary>
    /// 简单工厂方法
    /// </summary>
    public class DaoConnection : DaoBase.DaoConnectionBase
    {
        /// <summary>
        /// 数据库适配器抽象类
        /// </summary>
        public DaoBase.DaoConnectionBase daoConnection;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoConnection()
        {
            //获取工作数据库类型
            //修改为枚举判断，确保只使用应用程序现支持的数据库类型
            switch (ComApplication.SystemDataType)
            {
                // SQLite and any type not listed both get the SQLite connection adapter.
                case Com.Enums.EDataType.SQLite://SQLite数据库
                    daoConnection = new DaoSQLite.DaoSQLiteConn();
                    break;
                case Com.Enums.EDataType.MSAccess://ACCESS数据库
                    break;
                default:
                    daoConnection = new DaoSQLite.DaoSQLiteConn();
                    break;
            }
        }

        #region DaoConnectionBase 实现
        /// <summary>
        /// 打开数据库文件
        /// </summary>
        public override void OpenDataConn()
        {
            // Open and close both act on whatever adapter daoConnection holds at the time of the
            // call.
            this.daoConnection.OpenDataConn();
        }
        /// <summary>
        /// 关闭数据库文件
        /// </summary>
        public override void CloseDataConn()
        {
            this.daoConnection.CloseDataConn();
        }
        /// <summary>
        /// 获取数据库连接对象
        /// </summary>
        /// <param name="strDataPathName">文件连接</param>
        /// <returns></returns>
        public override string GetConnString(string strDataPathName)
        {
            // The path is passed through unchanged, and the adapter decides the format of the
            // returned string.
            return this.daoConnection.GetConnString(strDataPathName);//连接对象
        }
        #endregion
    }
}
