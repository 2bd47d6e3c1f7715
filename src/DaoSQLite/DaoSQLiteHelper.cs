/*
 * Holds the shared pieces for the SQLite data classes: the current connection, INSERT and UPDATE
 * text built by reflection from entity properties, and a wrapper that commits one transaction.
 * Parameter names equal property names, so Dapper binds an entity, or a list of them, straight to
 * the generated SQL.
 */
using System;
using System.Data.Common;
using System.Linq;
using Com;

namespace DaoSQLite
{
    /// <summary>
    /// SQLite数据访问公共方法：由实体属性生成SQL，事务执行
    /// </summary>
    internal static class DaoSQLiteHelper
    {
        /// <summary>
        /// 当前数据库连接
        /// </summary>
        public static DbConnection Conn
        {
            // Read on each access, so it follows whatever DaoSQLiteConn last opened or cleared.
            get { return ComApplication.DataConn; }
        }

        /// <summary>
        /// 实体对应的字段名（可写属性，除Id）
        /// </summary>
        private static string[] GetColumns(Type type)
        {
            // Columns are the writable public properties, in reflection order, minus Id, which the
            // database assigns.
            return type.GetProperties().Where(p => p.CanWrite && p.Name != "Id").Select(p => p.Name).ToArray();
        }

        /// <summary>
        /// 生成插入语句，参数名同字段名
        /// </summary>
        public static string GetInsertSql(string strTable, Type type)
        {
            string[] columns = GetColumns(type);
            // For a type with Id, ExpNum and X this gives "insert into T (ExpNum, X) values
            // (@ExpNum, @X)".
            return "insert into " + strTable + " (" + string.Join(", ", columns) + ") values (" + string.Join(", ", columns.Select(c => "@" + c)) + ")";
        }

        /// <summary>
        /// 生成修改全部字段的语句
        /// </summary>
        public static string GetUpdateSql(string strTable, Type type, string strWhere)
        {
            // strWhere is appended raw and must name its own parameters.
            return "update " + strTable + " set " + string.Join(", ", GetColumns(type).Select(c => c + " = @" + c)) + " where " + strWhere;
        }

        /// <summary>
        /// 在一个事务中执行，返回影响的行数
        /// </summary>
        public static int Transaction(Func<DbTransaction, int> funcExecute)
        {
            using (DbTransaction tran = Conn.BeginTransaction())
            {
                // Commit runs only when funcExecute returns normally; if it throws, the
                // transaction is disposed without being committed.
                int intCount = funcExecute(tran);
                tran.Commit();
                return intCount;
            }
        }
    }
}
