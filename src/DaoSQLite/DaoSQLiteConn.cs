/*
 * Opens and closes the single SQLite connection kept in ComApplication.DataConn. On each open, it
 * runs the embedded schema script before publishing the connection. Microsoft.Data.Sqlite creates
 * a missing file by default, and the script runs on every open, so it must leave an existing
 * database as it was.
 */
using System.IO;
using Com;
using Dapper;
using Microsoft.Data.Sqlite;

namespace DaoSQLite
{
    /// <summary>
    /// SQLite数据库连接：打开时不存在的文件自动创建，并建立表结构
    /// </summary>
    public class DaoSQLiteConn : DaoBase.DaoConnectionBase
    {
        /// <summary>
        /// 打开数据库文件并执行建表脚本
        /// </summary>
        public override void OpenDataConn()
        {
            // The path is taken from ComApplication.DataPathName, which has to be set before
            // opening.
            SqliteConnection conn = new SqliteConnection(GetConnString(ComApplication.DataPathName));
            conn.Open();
            using (Stream stream = typeof(DaoSQLiteConn).Assembly.GetManifestResourceStream("DaoSQLite.Schema.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                // The whole script runs as one Execute call; if it throws, DataConn is never
                // assigned.
                conn.Execute(reader.ReadToEnd());
            }
            ComApplication.DataConn = conn;
        }

        /// <summary>
        /// 关闭数据库文件
        /// </summary>
        public override void CloseDataConn()
        {
            // Closing twice is harmless, because the second call finds null.
            if (ComApplication.DataConn != null)
            {
                ComApplication.DataConn.Close();
                ComApplication.DataConn = null;
            }
        }

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <param name="strDataPathName">数据库文件</param>
        public override string GetConnString(string strDataPathName)
        {
            // The path is placed after "Data Source=" without quoting.
            return "Data Source=" + strDataPathName;
        }
    }
}
