/*
 * Static gateway that runs stored procedures through SqlHelper against one lazily loaded
 * connection string. It returns the results as a DataSet, the first DataTable, the first row's
 * values, or an affected-row count. Errors raised during execution are caught, passed to EProcess
 * with the procedure name, and turned into null or -1, so callers must check for those values
 * instead of catching exceptions.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Common
{
    public class TDataAccess
    {
        public TDataAccess()
        {
        }

        /// <summary>
        /// The empty string means "not loaded yet". If Config.GetConStr returns an empty string, it
        /// is called again on every access.
        /// </summary>
        private static string m_conStr = "";
        private static string ConString
        {
            get
            {
                if (m_conStr == "")
                {
                    m_conStr = Config.GetConStr();
                }
                return m_conStr;
            }
        }

        public static DataSet GetDataSet_Proc(string procName, params SqlParameter[] procParameters)
        {
            try
            {
                return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, procName, procParameters);
            }
            catch (Exception ex)
            {
                EProcess ep = new EProcess(ex, "GetDataSet_Proc对储存过程〔" + procName + "〕局域网执行出错");
                ep.SaveExceptionInfo();
                return null;
            }
        }
        public static DataSet GetDataSet_Proc(string procName)
        {
            // Passes a null parameter array through params.
            return GetDataSet_Proc(procName, null);
        }

        public static DataTable GetTable_Proc(string procName, params SqlParameter[] procParameters)
        {
            DataSet _ds = GetDataSet_Proc(procName, procParameters);
            // Only the first result set is returned. A failed call or a procedure with no result
            // set gives null.
            if (_ds != null && _ds.Tables.Count > 0)
                return _ds.Tables[0];
            else
                return null;
        }
        public static DataTable GetTable_Proc(string procName)
        {
            return GetTable_Proc(procName, null);
        }

        public static ArrayList GetDataRow_Proc(string procName, params SqlParameter[] procParameters)
        {
            DataTable dataTable = GetTable_Proc(procName, procParameters);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                ArrayList al = new ArrayList();
                // Collects one entry per column, taken from the first row only.
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    al.Add(dataTable.Rows[0][i]);
                }
                return al;
            }
            else
                return null;
        }

        public static int ExecuteNonQuery_Proc(string procName, params SqlParameter[] procParameters)
        {
            try
            {
                return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, procName, procParameters);
            }
            catch (Exception ex)
            {
                EProcess ep = new EProcess(ex, "DMTable_Proc对储存过程〔" + procName + "〕局域网执行出错");
                ep.SaveExceptionInfo();
                // -1 is the error marker returned to callers after the exception has been
                // recorded.
                return -1;
            }
        }
    }
}
