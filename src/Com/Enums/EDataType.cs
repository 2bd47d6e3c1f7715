namespace Com.Enums
{
    /// <summary>
    /// 工作数据库类型
    /// </summary>
    public enum EDataType
    {
        /// <summary>
        /// SQLite数据库
        /// </summary>
        SQLite,
        /// <summary>
        /// ACCESS数据库
        /// </summary>
        MSAccess
    }
}
