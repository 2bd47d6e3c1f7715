namespace DaoBase
{
    /// <summary>
    /// 数据库适配器抽象类：SQL方言函数名
    /// </summary>
    public abstract class DaoAppBase
    {
        /// <summary>
        /// 获取截取字符串的函数名
        /// </summary>
        public abstract string SubString();

        /// <summary>
        /// 获取大写函数名
        /// </summary>
        public abstract string Upper();
    }
}
