/*
 * Wraps one SqlConnection for SQL Server, with a shared command, a stack of transactions and a
 * command timeout as instance state. Connect must run first. After that, a query either goes
 * through BuildCommand, any AddParameter calls and then a parameterless Execute method on that
 * same command, or through an overload that takes SQL text and builds its own command. Each
 * execute method reopens the connection if it is not open and attaches the most recently begun
 * transaction when one is on the stack. SqlExceptions are rethrown as plain Exceptions carrying
 * only the message.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Dapper;
using System.Collections.Generic;
using System.Diagnostics;

namespace Connection.Controller
{
    public class clsDataBase
    {
        public string ConnectionString { get; set; }
        public string DbName { get; set; }
        /// <summary>
        /// Stays null until Connect; the other members dereference it without a check.
        /// </summary>
        public SqlConnection cnnMain;
        private SqlCommand cmdMain;
        /// <summary>
        /// TransactionBegin pushes onto this stack and commit or rollback pops from it, so the
        /// execute methods always use the last transaction begun.
        /// </summary>
        private Stack<SqlTransaction> stckTransactions;

        /// <summary>
        /// Stays 0 until SetTimeout is called, and SqlCommand treats 0 as no time limit; only
        /// BuildCommand applies this value.
        /// </summary>
        private int dCommandTimeout;

        public enum ConnectionType
        {
            TCPIP,
            NamedPipe,
            SharedMemory_NOT_IMPLEMENTED
        }

        public clsDataBase()
        {
            stckTransactions = new Stack<SqlTransaction>();
        }

        public string Connect(string strServerName, string strDBName, string strUserName, string strPassword, ConnectionType ConnectionType = ConnectionType.TCPIP, string strApplicationName = "TERAPI")
        {
            string strErr = "";
            try
            {
                // ConnectionString is set before the open is attempted, so it holds the new value
                // even when Connect fails.
                ConnectionString = string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3};Application Name={4};", strServerName, strDBName, strUserName, strPassword, strApplicationName);

                switch (ConnectionType)
                {
                    case ConnectionType.NamedPipe:
                        // Selects the named-pipes network library; TCPIP and the shared-memory
                        // value add nothing, so the driver default is used.
                        ConnectionString += "Network Library=DBNMPNTW;";
                        break;

                    case ConnectionType.SharedMemory_NOT_IMPLEMENTED:
                        break;

                    case ConnectionType.TCPIP:
                        break;
                }

                cnnMain = new SqlConnection(ConnectionString);
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                DbName = strDBName;
                strErr = "";
            }
            catch (Exception e)
            {
                // Failure is reported through the returned text rather than an exception; an empty
                // string means connected, and DbName then holds strDBName.
                strErr = e.Message;
            }

            return strErr;
        }

        public void Disconnect()
        {
            // Resources are released only when the connection is open; a closed connection is left
            // as it is, and calling this before Connect throws because cnnMain is null.
            if (cnnMain.State == ConnectionState.Open)
            {
                cnnMain.Close();
                cnnMain.Dispose();
                cnnMain = null;
                cmdMain = null;
            }
        }

        public void SetTimeout(int dTimeOut)
        {
            dCommandTimeout = dTimeOut;
        }

        public void TransactionBegin()
        {
            // The new transaction is attached by every execute method until it is committed or
            // rolled back.
            SqlTransaction trn = cnnMain.BeginTransaction();
            stckTransactions.Push(trn);
        }

        public void TransactionRollback()
        {
            // Pops the most recently begun transaction; with an empty stack, Pop throws
            // InvalidOperationException.
            SqlTransaction trn = stckTransactions.Pop();
            trn.Rollback();
        }

        public void TransactionCommit()
        {
            SqlTransaction trn = stckTransactions.Pop();
            trn.Commit();
        }

        public SqlTransaction GetTransaction()
        {
            // Peek throws InvalidOperationException when no transaction is open.
            return stckTransactions.Peek();
        }

        public void BuildCommand(string strSql)
        {
            if (cnnMain.State != ConnectionState.Open)
                cnnMain.Open();

            Serilog.Log.Debug("DB: BuildCommand with query {Query}", strSql);

            // A fresh command replaces the previous one, so earlier parameters are discarded;
            // AddParameter and the parameterless execute methods then work on this command.
            cmdMain = new SqlCommand();
            cmdMain.Connection = cnnMain;
            cmdMain.Parameters.Clear();
            cmdMain.CommandText = strSql;
            cmdMain.CommandTimeout = dCommandTimeout;
        }

        public void AddParameter(string strParamName, object objParamValue, SqlDbType sdtType)
        {
            if (cnnMain.State != ConnectionState.Open)
                cnnMain.Open();

            // The parameter is added by type first, and the value is then assigned to the last
            // parameter in the collection, which is the one just added.
            this.cmdMain.Parameters.Add(strParamName, sdtType);
            this.cmdMain.Parameters[cmdMain.Parameters.Count - 1].Value = objParamValue;
            Serilog.Log.Debug("DB: AddParameter Name:{Name} Value:{@Value} Type:{@Type}", cmdMain.Parameters[cmdMain.Parameters.Count - 1].ParameterName, cmdMain.Parameters[cmdMain.Parameters.Count - 1].Value, cmdMain.Parameters[cmdMain.Parameters.Count - 1].SqlDbType);
        }

        public void AddParameter(string strParamName, object objParamValue)
        {
            if (cnnMain.State != ConnectionState.Open)
                cnnMain.Open();

            // AddWithValue infers the SQL type from the .NET type of the value.
            this.cmdMain.Parameters.AddWithValue(strParamName, objParamValue);
            Serilog.Log.Debug("DB: AddWithValue Name:{Name} Value:{@Value} Type:{@Type}", cmdMain.Parameters[cmdMain.Parameters.Count - 1].ParameterName, cmdMain.Parameters[cmdMain.Parameters.Count - 1].Value, cmdMain.Parameters[cmdMain.Parameters.Count - 1].SqlDbType);
        }

        public DataTable ExecuteDataTable()
        {
            if (cnnMain.State != ConnectionState.Open)
                cnnMain.Open();

            // The transaction is linked here rather than in BuildCommand, so a transaction begun
            // after the command was built is still used.
            if (stckTransactions.Count > 0)
                this.cmdMain.Transaction = stckTransactions.Peek();

            Serilog.Log.Debug("DB: ExecuteDataTable with command {CommandText}", cmdMain.CommandText);

            SqlDataAdapter sda = new SqlDataAdapter(cmdMain);
            DataTable dt = new DataTable();
            sda.Fill(dt);

            return dt;
        }

        public int ExecuteResult()
        {
            int iResult = 0;

            Serilog.Log.Debug("DB: ExecuteResult with command {CommandText}", cmdMain.CommandText);
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                if (stckTransactions.Count > 0)
                    this.cmdMain.Transaction = stckTransactions.Peek();
                iResult = cmdMain.ExecuteNonQuery();
                // cmdMain still refers to this disposed command until BuildCommand or a SQL-text
                // overload replaces it.
                cmdMain.Dispose();
            }
            catch (SqlException sqlErr)
            {
                // Only SqlException is converted; the new Exception keeps the message but not the
                // inner exception, error number or stack trace.
                throw (new Exception(sqlErr.Message));
            }

            return iResult;
        }

        public object ExecuteScaler()
        {
            Serilog.Log.Debug("DB: ExecuteScaler with query {CommandText}", cmdMain.CommandText);
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                if (stckTransactions.Count > 0)
                    this.cmdMain.Transaction = stckTransactions.Peek();
                object objResult = cmdMain.ExecuteScalar();
                cmdMain.Dispose();

                return objResult;
            }
            catch (SqlException sqlErr)
            {
                throw (new Exception(sqlErr.Message));
            }
        }

        public int ExecuteResult(string strSql)
        {
            int iResult = 0;

            Serilog.Log.Debug("DB: ExecuteResult with query {Query}", strSql);
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                // Built without setting CommandTimeout, so the SqlCommand default of 30 seconds
                // applies instead of dCommandTimeout.
                cmdMain = new SqlCommand(strSql, cnnMain);
                if (stckTransactions.Count > 0)
                    this.cmdMain.Transaction = stckTransactions.Peek();
                iResult = cmdMain.ExecuteNonQuery();
                cmdMain.Dispose();
            }
            catch (SqlException sqlErr)
            {
                throw (new Exception(sqlErr.Message));
            }

            return iResult;
        }

        public object ExecuteScaler(string strSql)
        {
            Serilog.Log.Debug("DB: ExecuteScaler with query {Query}", strSql);
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                cmdMain = new SqlCommand(strSql, cnnMain);

                if (stckTransactions.Count > 0)
                    this.cmdMain.Transaction = stckTransactions.Peek();

                object objResult = cmdMain.ExecuteScalar();
                cmdMain.Dispose();

                return objResult;
            }
            catch (SqlException sqlErr)
            {
                throw (new Exception(sqlErr.Message));
            }
        }

        public DataTable ExecuteDataTable(string strSql)
        {
            DataTable dt = new DataTable();

            Serilog.Log.Debug("DB: ExecuteDataTable with query {Query}", strSql);
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();

                // The adapter creates its own SelectCommand, so this overload leaves cmdMain
                // unchanged.
                SqlDataAdapter adapter = new SqlDataAdapter(strSql, cnnMain);
                if (stckTransactions.Count > 0)
                    adapter.SelectCommand.Transaction = stckTransactions.Peek();
                adapter.Fill(dt);
                adapter.Dispose();
            }
            catch (SqlException sqlErr)
            {
                throw (new Exception(sqlErr.Message));
            }

            return dt;
        }

        public string ExecuteDataCell(string strSql)
        {
            string strResult = "";
            DataTable dt = ExecuteDataTable(strSql);

            // Returns null for no rows; otherwise it returns the first column of the first row as
            // text, and a DBNull cell becomes an empty string.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            else
                strResult = dt.Rows[0][0].ToString();

            return strResult;
        }

        public int ExecuteParameter(string strSql, string strParamName, Object ParamValue)
        {
            int iResult = 0;
            try
            {
                if (cnnMain.State != ConnectionState.Open)
                    cnnMain.Open();
                cmdMain = new SqlCommand(strSql, cnnMain);
                SqlParameter prm = new SqlParameter(strParamName, ParamValue);
                // The single parameter is typed as VarBinary whatever ParamValue holds.
                prm.SqlDbType = SqlDbType.VarBinary;
                cmdMain.Parameters.Add(prm);

                if (stckTransactions.Count > 0)
                    this.cmdMain.Transaction = stckTransactions.Peek();
                iResult = cmdMain.ExecuteNonQuery();
                cmdMain.Dispose();
            }
            catch (SqlException sqlErr)
            {
                throw (new Exception(sqlErr.Message));
            }

            return iResult;
        }

        public String ConvertToDateTime(DateTime dtZaman, string strChar = "-")
        {
            string strConv;
            // Arguments are passed as Year, Day, Month, but the format places {0}, {2}, {1}, so
            // the output reads year, month, day, padded to four, two and two digits and joined by
            // strChar, then the time in the current culture's long time pattern.
            strConv = string.Format("{0:0000}{3}{2:00}{3}{1:00} {4:T}", dtZaman.Year, dtZaman.Day, dtZaman.Month, strChar, dtZaman);
            return strConv;
        }

        public String ConvertToDate(DateTime dtZaman, string strChar = "-")
        {
            string strConv;
            strConv = string.Format("{0:0000}{3}{2:00}{3}{1:00}", dtZaman.Year, dtZaman.Day, dtZaman.Month, strChar);
            return strConv;
        }

        public string ReplaceTurkish(string strText)
        {
            // The arrays are matched by index: each Turkish letter is replaced by the ASCII letter
            // at the same position, and a null strText throws.
            string[] TurkceKarakterler = { "ü", "Ü", "ı", "İ", "ö", "Ö", "ş", "Ş", "ç", "Ç", "ğ", "Ğ" };
            string[] IslenmisKarakterler = { "u", "U", "i", "I", "o", "O", "s", "S", "c", "C", "g", "G" };

            for (int i = 0; i < TurkceKarakterler.Length; i++)
            {
                strText = strText.Replace(TurkceKarakterler[i], IslenmisKarakterler[i]);
            }

            return strText;
        }

        #region Dapper Method

        /// <summary>
        /// Verilen tablodan parametre alanına göre sorgulama yapar ve resultColumn field verisini dÖNDÜRÜR.
        /// </summary>
        [DebuggerStepThrough]
        public T GetTableValue<T>(string strTableName, object objParameter, string strResultColumn, string strParameterField = "ReferansID", IDbTransaction trnMain = null)
        {
            // Table and column names are placed into the SQL text as given, and only the lookup
            // value is sent as @_PARAMETER. The transaction used is the one passed in, not the top
            // of the stack. TOP 1 yields one value even if several rows match.
            T ReturnResult = cnnMain.ExecuteScalar<T>(string.Format("SELECT TOP 1 {0} FROM {1} WITH(NOLOCK) WHERE {2} = @_PARAMETER", strResultColumn, strTableName, strParameterField), new { _PARAMETER = objParameter }, trnMain);

            return ReturnResult;
        }
        #endregion
    }
}
