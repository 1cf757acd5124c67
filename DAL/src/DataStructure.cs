/*
 * Runs SQL Server stored procedures by name through SqlHelper and returns their results as a
 * DataTable, a DataSet, an affected-row count or a single output integer. The methods that take a
 * value array first call getParameter to ask the server for the procedure's declared parameters.
 * They then pair those parameters by position with the caller's values, turning null into
 * DBNull.Value. Every public method opens its own connection from SqlHelper.getConn inside a using
 * block, so no connection or state is shared between calls. The methods taking a value array, plus
 * getValue, log failures through Error.Log and return an empty result or 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Utility;

namespace DAL
{
    /// <summary>
    /// Holds no fields, so each call stands alone and depends only on its arguments and the
    /// database.
    /// </summary>
    public class DataStructure
    {
        #region * Private Methods

        /// <summary>
        /// 根据Sql Server查询去获取查询的存储过程的参数
        /// </summary>
        /// <param name="_spName"></param>
        /// <returns></returns>
        public List<SqlParameter> getParameter(string _spName)
        {
            // Builds a fresh list whose order matches the procedure's declaration, which is what
            // lets callers supply values by position alone.
            List<SqlParameter> l_parameterList = new List<SqlParameter>();
            try
            {
                // The lookup uses its own connection, separate from any connection a caller
                // already holds, so it is never part of a caller's transaction.
                using (SqlConnection conn = SqlHelper.getConn())
                {
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = _spName;
                    command.CommandType = CommandType.StoredProcedure;
                    // DeriveParameters asks the server for the procedure's parameter metadata and
                    // fills command.Parameters; an unknown procedure name surfaces here as an
                    // exception that is rethrown to the caller.
                    SqlCommandBuilder.DeriveParameters(command);

                    for (int i = 0; i < command.Parameters.Count; i++)
                    {
                        // The derived list includes the procedure's return value as @RETURN_VALUE;
                        // skipping it keeps index 0 on the first real parameter, so _value[0] maps
                        // to it.
                        if (command.Parameters[i].ParameterName != "@RETURN_VALUE")
                        {
                            // New objects carry only type, name, direction and size, with Value
                            // left unset for the caller to fill; precision and scale are not
                            // copied.
                            SqlParameter l_param = new SqlParameter();
                            l_param.SqlDbType = command.Parameters[i].SqlDbType;
                            l_param.ParameterName = command.Parameters[i].ParameterName;
                            l_param.Direction = command.Parameters[i].Direction;
                            l_param.Size = command.Parameters[i].Size;

                            l_parameterList.Add(l_param);
                        }
                    }

                    conn.Close();

                    return l_parameterList;
                }
            }
            catch (SqlException sqlEx) { throw sqlEx; }
            catch (Exception ex) { throw ex; }
            finally { }
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="_sdr"></param>
        /// <returns></returns>
        public DataTable ConvertDataReaderToDataTable(SqlDataReader _sdr)
        {
            // Copies the reader's current result set into a new DataTable. Columns take the
            // reader's field names and types in ordinal order, then each row's values are copied
            // by ordinal, DBNull included. Only the first result set is read, because NextResult
            // is never called.
            DataTable dataTable = new DataTable();
            try
            {
                //datatable column
                for (int i = 0; i < _sdr.FieldCount; i++)
                {
                    DataColumn dataColumn = new DataColumn();
                    dataColumn.DataType = _sdr.GetFieldType(i);
                    dataColumn.ColumnName = _sdr.GetName(i);
                    dataTable.Columns.Add(dataColumn);
                }
                //datatable row
                while (_sdr.Read())
                {
                    DataRow dataRow = dataTable.NewRow();
                    for (int i = 0; i < _sdr.FieldCount; i++)
                    {
                        dataRow[i] = _sdr[i];
                    }
                    dataTable.Rows.Add(dataRow);
                    dataRow = null;
                }
                // The reader is closed here and again in finally, so it ends up closed whether the
                // copy succeeds or fails; the caller must not use it afterwards.
                _sdr.Close();
                _sdr.Dispose();
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown wrapped, with the original as the inner
                // exception, so callers still see the cause.
                Error.Log(ex.ToString());
                throw new Exception("转换出错!", ex);
            }
            finally
            {
                _sdr.Close();
                _sdr.Dispose();
            }
            return dataTable;
        }
        #endregion

        /// <summary>
        /// Runs a procedure with no parameters and keeps only the first table of its results. If
        /// the procedure returns no result set, Tables[0] throws, and with no catch here the
        /// exception reaches the caller.
        /// </summary>
        public DataTable getDataTable(string _spName)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, _spName).Tables[0];
            }
        }

        /// <summary>
        /// 获取无参数的dataSet
        /// </summary>
        /// <param name="_spName"></param>
        /// <returns></returns>
        public DataSet getDataSet(string _spName)
        {
            // Unlike the overload taking values, errors here are not caught and propagate to the
            // caller.
            using (SqlConnection conn = SqlHelper.getConn())
            {
                return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, _spName);
            }
        }

        //获取影响的行数
        public int getAffectRows(string _spName)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                int result = SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, _spName);
                // ExecuteNonQuery reports -1 when no row count is available, for example when the
                // procedure sets NOCOUNT on; such values are reported as 0.
                if (result < 0)
                {
                    result = 0;
                }
                return result;
            }
        }

        /// <summary>
        /// 获取一个存储过程返回的DaTable
        /// </summary>
        /// <param name="_spName"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getDataTable(string _spName, object[] _value)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                try
                {
                    // _value must be ordered like the procedure's declared parameters, return
                    // value excluded. With fewer values than parameters, _value[i] throws
                    // IndexOutOfRangeException, which is logged and yields an empty table; extra
                    // values are ignored.
                    List<SqlParameter> l_param = getParameter(_spName);
                    SqlParameter[] paramCommandArray = new SqlParameter[l_param.Count];
                    for (int i = 0; i < l_param.Count; i++)
                    {
                        paramCommandArray[i] = l_param[i];
                        // Every branch of this chain assigns _value[i] unchanged, and the type
                        // checks only decide which branch runs. The one difference is the final
                        // else, which also turns null into DBNull.Value. For example, an Int
                        // parameter given the string "5" fails the int test, reaches the else, and
                        // is still assigned "5" as is, leaving any conversion to SqlClient.
                        if (paramCommandArray[i].SqlDbType == SqlDbType.VarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Int && _value[i] is int)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.DateTime && _value[i] is DateTime)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Money && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Decimal && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Float && _value[i] is Double)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.NVarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.UniqueIdentifier && _value[i] is Guid)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.BigInt && _value[i] is Int64)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Bit && _value[i] is bool)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Char && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Text && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Variant && _value[i] != null)
                        {
                            // A null for a Variant parameter fails this test and falls to the
                            // else, so it too becomes DBNull.Value.
                            paramCommandArray[i].Value = _value[i];
                        }
                        else
                        {
                            // A null value always lands here, since every is test is false for
                            // null, and is sent as DBNull.Value, which SQL Server reads as NULL.
                            paramCommandArray[i].Value = _value[i] ?? DBNull.Value;
                        }
                    }
                    // The reader is handed to ConvertDataReaderToDataTable, which closes it. The
                    // connection is disposed only after that copy, because the using block ends
                    // after the return.
                    SqlDataReader dataReader = SqlHelper.ExecuteReader(conn, CommandType.StoredProcedure, _spName, paramCommandArray);
                    DataTable dataTable = ConvertDataReaderToDataTable(dataReader);
                    return dataTable;
                }
                catch (SqlException ex)
                {
                    // Errors become an empty DataTable, so callers cannot tell a failure from a
                    // procedure that returned no rows; the details exist only in the log.
                    Error.Log(ex.ToString());
                    return new DataTable();
                }
                catch (Exception ex)
                {
                    Error.Log(ex.ToString());
                    return new DataTable();
                }
                finally { }
            }
        }

        /// <summary>
        /// 获取有参数的dataSet
        /// </summary>
        /// <param name="_spName"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getDataSet(string _spName, object[] _value)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                try
                {
                    // Uses the same positional mapping as getDataTable(string, object[]), with the
                    // same outcomes for short, long and null-containing value arrays.
                    List<SqlParameter> l_param = getParameter(_spName);
                    SqlParameter[] paramCommandArray = new SqlParameter[l_param.Count];
                    for (int i = 0; i < l_param.Count; i++)
                    {
                        paramCommandArray[i] = l_param[i];
                        if (paramCommandArray[i].SqlDbType == SqlDbType.VarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Int && _value[i] is int)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.DateTime && _value[i] is DateTime)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Money && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Decimal && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Float && _value[i] is Double)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.NVarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.UniqueIdentifier && _value[i] is Guid)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.BigInt && _value[i] is Int64)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Bit && _value[i] is bool)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Char && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Text && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Variant && _value[i] != null)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else
                        {
                            paramCommandArray[i].Value = _value[i] ?? DBNull.Value;
                        }
                    }
                    // ExecuteDataset keeps every result set the procedure returns, unlike
                    // getDataTable, which keeps one.
                    return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, _spName, paramCommandArray);
                }
                catch (SqlException ex)
                {
                    // On failure a DataSet with no tables comes back, so Tables[0] on it would
                    // throw.
                    Error.Log(ex.ToString());
                    return new DataSet();
                }
                catch (Exception ex)
                {
                    Error.Log(ex.ToString());
                    return new DataSet();
                }
                finally { }
            }
        }

        //获取影响的行数
        public int getAffectRows(string _spName, object[] _value)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                try
                {
                    // Values are paired with the derived parameters exactly as in the other
                    // methods taking a value array.
                    List<SqlParameter> l_param = getParameter(_spName);
                    SqlParameter[] paramCommandArray = new SqlParameter[l_param.Count];
                    for (int i = 0; i < l_param.Count; i++)
                    {
                        paramCommandArray[i] = l_param[i];
                        if (paramCommandArray[i].SqlDbType == SqlDbType.VarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Int && _value[i] is int)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.DateTime && _value[i] is DateTime)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Money && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Decimal && _value[i] is Decimal)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Float && _value[i] is Double)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.NVarChar && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.UniqueIdentifier && _value[i] is Guid)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.BigInt && _value[i] is Int64)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Bit && _value[i] is bool)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Char && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Text && _value[i] is string)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else if (paramCommandArray[i].SqlDbType == SqlDbType.Variant && _value[i] != null)
                        {
                            paramCommandArray[i].Value = _value[i];
                        }
                        else
                        {
                            paramCommandArray[i].Value = _value[i] ?? DBNull.Value;
                        }
                    }
                    int result = SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, _spName, paramCommandArray);
                    // A -1 from ExecuteNonQuery, meaning no count is available, is reported as 0,
                    // so the result is never negative. A 0 from this method can mean no rows, no
                    // count or a logged error.
                    if (result < 0)
                    {
                        result = 0;
                    }
                    return result;
                }
                catch (SqlException ex)
                {
                    Error.Log(ex.ToString());
                    return 0;
                }
                catch (Exception ex)
                {
                    Error.Log(ex.ToString());
                    return 0;
                }
                finally { }
            }
        }

        public int getValue(string _spName)
        {
            using (SqlConnection conn = SqlHelper.getConn())
            {
                try
                {
                    SqlParameter[] paramCommandArray = new SqlParameter[1];
                    paramCommandArray[0] = new SqlParameter("@VerifyCircuitId", SqlDbType.Int);
                    paramCommandArray[0].Direction = ParameterDirection.Output;
                    SqlHelper.ExecuteNonQuery(conn, CommandType.StoredProcedure, _spName, paramCommandArray);
                    // If the procedure leaves the output NULL, Convert.ToInt32 on DBNull.Value
                    // throws InvalidCastException. That is caught below and yields 0, the same
                    // result as a real 0 or a SQL error.
                    return Convert.ToInt32(paramCommandArray[0].Value);
                }
                catch (SqlException ex)
                {
                    Error.Log(ex.ToString());
                    return 0;
                }
                catch (Exception ex)
                {
                    Error.Log(ex.ToString());
                    return 0;
                }
            }
        }
         
        //获取影响的行数
        public int getAffectRowsWithTransaction(string _spName, List<object[]> _objList)
        {
            // Runs the same procedure once per value array inside one transaction and returns the
            // summed affected-row counts. Either all calls commit together or, on any exception,
            // all are rolled back and 0 is returned.
            using (SqlConnection conn = SqlHelper.getConn())
            {
                SqlTransaction tran = null;
                try
                {
                    // BeginTransaction is called on the connection from getConn, so that
                    // connection must already be open at this point.
                    tran = conn.BeginTransaction();

                    int orderID = 0;

                    foreach (object[] _value in _objList)
                    {
                        // The parameter list is derived again for each item through getParameter's
                        // own connection, outside this transaction. Each iteration therefore costs
                        // an extra metadata round trip, and each command gets its own SqlParameter
                        // objects.
                        List<SqlParameter> l_param = getParameter(_spName);
                        SqlParameter[] paramCommandArray = new SqlParameter[l_param.Count];
                        for (int i = 0; i < l_param.Count; i++)
                        {
                            paramCommandArray[i] = l_param[i];
                            if (paramCommandArray[i].SqlDbType == SqlDbType.VarChar && _value[i] is string)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Int && _value[i] is int)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.DateTime && _value[i] is DateTime)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Money && _value[i] is Decimal)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Decimal && _value[i] is Decimal)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Float && _value[i] is Double)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.NVarChar && _value[i] is string)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.UniqueIdentifier && _value[i] is Guid)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.BigInt && _value[i] is Int64)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Bit && _value[i] is bool)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Char && _value[i] is string)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Text && _value[i] is string)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else if (paramCommandArray[i].SqlDbType == SqlDbType.Variant && _value[i] != null)
                            {
                                paramCommandArray[i].Value = _value[i];
                            }
                            else
                            {
                                paramCommandArray[i].Value = _value[i] ?? DBNull.Value;
                            }
                        }
                        // Passing tran makes every call part of the one transaction, and each
                        // call's count is added to orderID.
                        orderID += SqlHelper.ExecuteNonQuery(conn, tran, CommandType.StoredProcedure, _spName, paramCommandArray);
                    }
                    // Only a total of exactly -1 is reset. One item with no row count gives -1 and
                    // becomes 0. Two such items sum to -2 and are returned as is, and mixed counts
                    // of 3 and -1 give 2.
                    if (orderID == -1)
                    {
                        orderID = 0;
                    }
                    // Commit runs only after every item has succeeded; an empty list commits an
                    // empty transaction and returns 0.
                    tran.Commit();
                    return orderID;
                }
                catch (SqlException ex)
                {
                    Error.Log(ex.ToString());
                    // Rollback undoes every item already run in this call, so no partial batch is
                    // kept.
                    tran.Rollback();
                    return 0;
                }
                catch (IndexOutOfRangeException ex) 
                { 
                    // Raised when an item's array is shorter than the procedure's parameter list;
                    // it gets its own catch but is handled the same way as the other errors.
                    Error.Log(ex.ToString()); 
                    tran.Rollback(); 
                    return 0; 
                }
                catch (Exception ex)
                {
                    Error.Log(ex.ToString());
                    tran.Rollback();
                    return 0;
                }
                finally { }
            }
        }
    }
}
