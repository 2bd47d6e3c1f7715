/*
 * Chooses a database-specific DaoAppBase adapter once, in the constructor, from
 * ComApplication.SystemDataType, and forwards each DaoAppBase call to it. Callers get the SQL
 * function names for the configured engine without naming the engine themselves.
 */
using Com;

namespace DaoFactory
{
    /// <summary>
    /// 简单工厂方法
    /// </summary>
    public class DaoAppFactory : DaoBase.DaoAppBase
    {
        /// <summary>
        /// 数据库适配器抽象类
        /// </summary>
        private DaoBase.DaoAppBase daoApp;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoAppFactory()
        {
            //获取工作数据库类型
            //修改为枚举判断，确保只使用应用程序现支持的数据库类型
            switch (ComApplication.SystemDataType)
            {
                // SQLite and any type not listed both get the SQLite adapter. Only MSAccess
                // selects the Access one.
                case Com.Enums.EDataType.SQLite://SQLite数据库
                    daoApp = new DaoSQLite.DaoAppSQLite();
                    break;
                case Com.Enums.EDataType.MSAccess://ACCESS数据库
                    daoApp = new DaoAccess.DaoAppAccess();
                    break;
                default:
                    daoApp = new DaoSQLite.DaoAppSQLite();
                    break;
            }
        }     

        #region DaoAppBase 实现
        /// <summary>
        /// 获取截取字符串的函数名
        /// </summary>
        /// <returns></returns>
        public override string SubString()
        {
            // Returns the name exactly as the chosen adapter gives it.
            return this.daoApp.SubString();
        }
        /// <summary>
        /// 获取获取大写函数名
        /// </summary>
        /// <returns></returns>
        public override string Upper()
        {
            return this.daoApp.Upper();
        }
        #endregion
    }
}
