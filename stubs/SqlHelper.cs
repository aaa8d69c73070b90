// Stand-in for the Data Access Application Block's SqlHelper, which talks to SQL Server. This one
// runs the same stored procedures on MariaDB through MySqlConnector: it takes the SQL Server
// connection string that Config.GetConStr builds, hands each SqlParameter to the procedure's
// parameter of the same name, and writes output values back into the caller's SqlParameters.
using System;
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace Common
{
	public static class SqlHelper
	{
		/// <summary>
		/// MariaDB's local socket, used where the connection string asks for integrated security.
		/// </summary>
		const string LocalSocket = "/run/mysqld/mysqld.sock";

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (MySqlConnection connection = Connect(connectionString))
			{
				MySqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
				DataSet dataSet = new DataSet();
				new MySqlDataAdapter(command).Fill(dataSet);
				ReturnOutputValues(command, commandParameters);
				return dataSet;
			}
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (MySqlConnection connection = Connect(connectionString))
			{
				MySqlCommand command = PrepareCommand(connection, commandType, commandText, commandParameters);
				int rows = command.ExecuteNonQuery();
				ReturnOutputValues(command, commandParameters);
				return rows;
			}
		}

		private static MySqlConnection Connect(string connectionString)
		{
			SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder(connectionString);
			MySqlConnectionStringBuilder my = new MySqlConnectionStringBuilder();
			my.Database = sql.InitialCatalog;
			if (sql.IntegratedSecurity)
			{
				my.Server = LocalSocket;
				my.UserID = Environment.UserName;
			}
			else
			{
				my.Server = sql.DataSource;
				my.UserID = sql.UserID;
				my.Password = sql.Password;
			}
			MySqlConnection connection = new MySqlConnection(my.ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Gives every parameter of the procedure the value of the caller's parameter of the same
		/// name, or NULL where the caller left it out.
		/// </summary>
		private static MySqlCommand PrepareCommand(MySqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			MySqlCommand command = new MySqlCommand(commandText, connection);
			command.CommandType = commandType;
			MySqlCommandBuilder.DeriveParameters(command);
			foreach (MySqlParameter parameter in command.Parameters)
			{
				SqlParameter given = Find(commandParameters, parameter.ParameterName);
				parameter.Value = given == null || given.Value == null ? DBNull.Value : given.Value;
			}
			return command;
		}

		private static void ReturnOutputValues(MySqlCommand command, SqlParameter[] commandParameters)
		{
			foreach (MySqlParameter parameter in command.Parameters)
			{
				SqlParameter given = Find(commandParameters, parameter.ParameterName);
				if (given != null && given.Direction != ParameterDirection.Input)
					given.Value = parameter.Value;
			}
		}

		private static SqlParameter Find(SqlParameter[] commandParameters, string name)
		{
			if (commandParameters == null)
				return null;
			foreach (SqlParameter parameter in commandParameters)
			{
				if (parameter != null && string.Equals(parameter.ParameterName.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))
					return parameter;
			}
			return null;
		}
	}
}
