namespace DaoAccess
{
    /// <summary>
    /// ACCESS数据库SQL方言
    /// </summary>
    public class DaoAppAccess : DaoBase.DaoAppBase
    {
        /// <summary>
        /// 获取截取字符串的函数名
        /// </summary>
        public override string SubString()
        {
            return "Mid";
        }

        /// <summary>
        /// 获取大写函数名
        /// </summary>
        public override string Upper()
        {
            return "UCase";
        }
    }
}
