namespace DaoBase
{
    /// <summary>
    /// 数据库连接抽象类
    /// </summary>
    public abstract class DaoConnectionBase
    {
        /// <summary>
        /// 打开数据库文件
        /// </summary>
        public abstract void OpenDataConn();

        /// <summary>
        /// 关闭数据库文件
        /// </summary>
        public abstract void CloseDataConn();

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <param name="strDataPathName">数据库文件</param>
        public abstract string GetConnString(string strDataPathName);
    }
}
