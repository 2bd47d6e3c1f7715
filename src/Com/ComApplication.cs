using System.Data.Common;
using Com.Enums;

namespace Com
{
    /// <summary>
    /// 应用程序全局设置
    /// </summary>
    public static class ComApplication
    {
        /// <summary>
        /// 工作数据库类型
        /// </summary>
        public static EDataType SystemDataType { get; set; } = EDataType.SQLite;

        /// <summary>
        /// 工程数据库文件
        /// </summary>
        public static string DataPathName { get; set; } = "";

        /// <summary>
        /// 当前管线规范Id
        /// </summary>
        public static int CurrentPipeStandardId { get; set; } = 1;

        /// <summary>
        /// 当前打开的数据库连接
        /// </summary>
        public static DbConnection DataConn { get; set; }
    }
}
