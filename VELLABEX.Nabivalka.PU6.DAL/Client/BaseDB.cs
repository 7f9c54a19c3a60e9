using System;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using log4net;
using VELLABEX.Domain.Base;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    ///     This class incapsulates the main code used in all DB-classes.
    /// </summary>
    public abstract class BaseDB
    {

        #region Data fields

        /// <summary>
        ///     Connection string.
        /// </summary>
        public static readonly string ConnectionString = null;

        /// <summary>Connection to a data base</summary>
        private static SQLiteConnection connection = null;
        #endregion

        #region .Ctor and logger
        /// <summary>
        /// Throws at type load, making every DB class unusable, if the "DatabaseConnectionString"
        /// entry is absent from the config file.
        /// </summary>
        static BaseDB()
        {
            ConnectionString = (ConfigurationManager.ConnectionStrings["DatabaseConnectionString"].ConnectionString);
        }

        protected static ILog Log = LogManager.GetLogger(typeof(BaseDB));
        #endregion

        #region ( Rerefence methods for executing commands )
        /// <summary>
        /// Reference method to execute scalar commands.
        /// </summary>
        /// <param name="commandText"> Commant to be executed </param>
        /// <returns> Returns value of the command to be executed </returns>
        public static object ExecuteScalar(string commandText)
        {
            object result;
            using (var command = new SQLiteCommand(commandText, GetConnection()))
            {
                result = command.ExecuteScalar();
            }
            return result;
        }

        /// <summary>
        /// Reference method to execute non-query commands.
        /// </summary>
        /// <param name="commandText"> Commant to be executed </param>
        /// <returns> Returns number of rows affected by the command </returns>
        public static object ExecuteNonQuery(string commandText)
        {
            object result;
            using (var command = new SQLiteCommand(commandText, GetConnection()))
            {
                result = command.ExecuteNonQuery();
            }
            return result;
        }
        #endregion

        #region ( Connection handling methods, unbuffered connection - PIDB-116 )

        /// <summary> Method returns connection to the <see cref="BaseDB" /> </summary>
        /// <returns> Returns connection to use in commands </returns>
        protected static SQLiteConnection GetConnection()
        {
            try
            {
                // The State check alone does not see a disposed connection, so the
                // ObjectDisposedException handler below opens a fresh one.
                if (connection == null || connection.State == ConnectionState.Closed)
                {
                    connection = new SQLiteConnection(ConnectionString);
                    connection.Open();
                }
            }
            catch (ObjectDisposedException)
            {
                connection = new SQLiteConnection(ConnectionString);
                connection.Open();
            }
            return connection;
        }

        /// <summary>
        /// Closes connection unconditionally
        /// </summary>
        public static void CloseConnection()
        {
            // Disposing closes the connection; setting the field to null makes the next
            // GetConnection open a new one.
            if (connection != null && connection.State != ConnectionState.Closed)
                connection.Dispose();
            connection = null;
        }

        #endregion
        #region ( Methods for creating parameters )

        /// <summary>
        /// Method creates <see cref="SQLiteParameter"/> object with specified parameters.
        /// </summary>
        /// <param name="paramName"> Parameter name </param>
        /// <param name="dbType"> Db parameter type </param>
        /// <param name="value"> Parameter value </param>
        /// <returns> Returns SQLiteParameter with specified parameters </returns>
        private static SQLiteParameter CreateParameter(string paramName, DbType dbType, object value)
        {
            // DbType is set after construction so it overrides the type the constructor infers
            // from the value.
            return new SQLiteParameter(paramName, value) { DbType = dbType };
        }

        /// <summary>
        /// Method creates a <see cref="ParameterDirection.Input"/> parameter with specified properties.
        /// </summary>
        /// <param name="paramName"> Parameter name </param>
        /// <param name="dbType"> Parameter type </param>
        /// <param name="value"> Parameter value </param>
        /// <returns> Returns input parameter </returns>
        protected static SQLiteParameter CreateInputParameter(string paramName, DbType dbType, object value)
        {
            SQLiteParameter param = CreateParameter(paramName, dbType, value);
            param.Direction = ParameterDirection.Input;
            return param;
        }

        /// <summary>
        /// Method creates input parameter with specified properies.
        /// </summary>
        /// <param name="paramName"> Parameter name </param>
        /// <param name="dbType"> Parameter type </param>
        /// <param name="value"> Parameter value </param>
        /// <param name="size"> Maximum size for string parameters </param>
        /// <returns> Returns input parameter </returns>
        protected static SQLiteParameter CreateInputParameter(string paramName, DbType dbType, object value, int size)
        {
            SQLiteParameter param = CreateParameter(paramName, dbType, value);
            param.Direction = ParameterDirection.Input;
            param.Size = size;
            return param;
        }

        #endregion
        #region ( Helper methods )

        /// <summary>
        /// Helper method returns server date.
        /// </summary>
        /// <param name="command"> <see cref="SQLiteCommand"/> object to be executed </param>
        /// <returns> Returns server date and time </returns>
        protected static DateTime GetDate(SQLiteCommand command)
        {
            DateTime returnValue;
            object value = command.ExecuteScalar();
            if (value == DBNull.Value)
            {
                // A NULL result becomes the DateTime null sentinel, not an exception.
                returnValue = BaseDTO.DateTime_NullValue;
            }
            else
            {
                returnValue = (DateTime)value;
            }
            return returnValue;
        }

        /// <summary>
        /// Helper method gets current server date.
        /// </summary>
        /// <param name="selectCmd"> Select command </param>
        /// <param name="paramName"> Parameter name </param>
        /// <param name="paramType"> Parameter type </param>
        /// <param name="paramValue"> Parameter value </param>
        /// <returns> Returns current server date </returns>
        protected static DateTime GetDate(string selectCmd, string paramName, DbType paramType, object paramValue)
        {
            DateTime returnValue;
            using (var cmd = new SQLiteCommand(selectCmd, GetConnection()))
            {
                cmd.Parameters.Add(CreateInputParameter(paramName, paramType, paramValue));
                returnValue = GetDate(cmd);
            }
            return returnValue;
        }

        #endregion
    }

}
