using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 数据库访问帮助类：连接、执行存储过程与命令文本
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// 数据库连接字符串，读取配置文件中的 ConnectionString 连接字符串
        /// </summary>
        public static string connStr = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;

        /// <summary>
        /// 获取一个已打开的数据库连接
        /// </summary>
        /// <returns></returns>
        public static SqlConnection getConn()
        {
            // The caller owns the returned open connection and must close or dispose it.
            SqlConnection conn = new SqlConnection(connStr);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 创建命令并加入参数
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_tran"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        private static SqlCommand createCommand(SqlConnection _conn, SqlTransaction _tran, CommandType _cmdType, string _cmdText, SqlParameter[] _params)
        {
            // Callers may pass a closed connection. It is opened here and stays open after the
            // Execute methods return, except in ExecuteScalar.
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
            // A null transaction runs the command outside any transaction. A non-null one must
            // belong to _conn, or execution throws.
            SqlCommand command = new SqlCommand(_cmdText, _conn, _tran);
            command.CommandType = _cmdType;
            if (_params != null)
            {
                // The same SqlParameter objects are added, not copies. A parameter can sit in only
                // one collection at a time, so callers clear the collection after executing.
                command.Parameters.AddRange(_params);
            }
            return command;
        }

        /// <summary>
        /// 执行并返回DataSet
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(SqlConnection _conn, CommandType _cmdType, string _cmdText, params SqlParameter[] _params)
        {
            SqlCommand command = createCommand(_conn, null, _cmdType, _cmdText, _params);
            DataSet dataSet = new DataSet();
            new SqlDataAdapter(command).Fill(dataSet);
            // Detaching the parameters lets the caller reuse the same array in another command.
            command.Parameters.Clear();
            return dataSet;
        }

        /// <summary>
        /// 执行并返回影响的行数
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SqlConnection _conn, CommandType _cmdType, string _cmdText, params SqlParameter[] _params)
        {
            return ExecuteNonQuery(_conn, null, _cmdType, _cmdText, _params);
        }

        /// <summary>
        /// 在事务中执行并返回影响的行数
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_tran"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SqlConnection _conn, SqlTransaction _tran, CommandType _cmdType, string _cmdText, params SqlParameter[] _params)
        {
            SqlCommand command = createCommand(_conn, _tran, _cmdType, _cmdText, _params);
            int result = command.ExecuteNonQuery();
            command.Parameters.Clear();
            return result;
        }

        /// <summary>
        /// 执行并返回SqlDataReader（不关闭连接，由调用者读取后关闭）
        /// </summary>
        /// <param name="_conn"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        public static SqlDataReader ExecuteReader(SqlConnection _conn, CommandType _cmdType, string _cmdText, params SqlParameter[] _params)
        {
            SqlCommand command = createCommand(_conn, null, _cmdType, _cmdText, _params);
            // Parameters stay attached while the reader is open. The caller closes both the reader
            // and the connection.
            return command.ExecuteReader();
        }

        /// <summary>
        /// 执行并返回第一行第一列的值
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="_cmdType"></param>
        /// <param name="_cmdText"></param>
        /// <param name="_params"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string connectionString, CommandType _cmdType, string _cmdText, params SqlParameter[] _params)
        {
            // Unlike the other methods, this one builds its own connection from the given string
            // and disposes it on return. The result is null when no row comes back, and DBNull
            // when the first column is NULL.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand command = createCommand(conn, null, _cmdType, _cmdText, _params);
                object result = command.ExecuteScalar();
                command.Parameters.Clear();
                return result;
            }
        }
    }
}
