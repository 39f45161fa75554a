/*
 * Runs SQL Server commands for the DataProviders: each Execute method opens its own connection.
 * ExecuteReader's reader closes that connection when the caller closes or disposes it.
 */
namespace jalrirel.FrameWork.DB
{
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// Callers go through the static methods only, since the constructor is private. Each Execute
	/// call opens and closes its own connection, so nothing is shared between calls.
	/// </summary>
	public class SqlHelper
	{
		private SqlHelper()
		{
		}

		/// <summary>
		/// Builds the command on the given connection without opening it, and a null array adds no
		/// parameters. The SqlParameter objects are attached as given, and one parameter cannot
		/// belong to two commands, so every call needs freshly made parameters.
		/// </summary>
		private static SqlCommand MakeCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
		{
			SqlCommand cmd = new SqlCommand(cmdText, conn);
			cmd.CommandType = cmdType;
			if (cmdParms != null)
				cmd.Parameters.AddRange(cmdParms);
			return cmd;
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				DataSet ds = new DataSet();
				// SqlDataAdapter.Fill opens the closed connection itself and closes it again,
				// which is why no Open call appears here.
				new SqlDataAdapter(MakeCommand(conn, cmdType, cmdText, cmdParms)).Fill(ds);
				return ds;
			}
		}

		public static DataTable ExecuteDataTable(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			// Only the first result set is kept, and a procedure that returns no result set makes
			// Tables[0] throw.
			return ExecuteDataset(connectionString, cmdType, cmdText, cmdParms).Tables[0];
		}

		public static IDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			SqlConnection conn = new SqlConnection(connectionString);
			try
			{
				conn.Open();
				// CloseConnection hands the open connection to the reader, so it sits outside a
				// using block. The catch closes it only when opening or executing fails.
				return MakeCommand(conn, cmdType, cmdText, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				conn.Close();
				throw;
			}
		}

		public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				return MakeCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The size caps the value sent for variable-length types. The other overload lets
		/// SqlParameter infer the type and size from the value, which the callers use for unbounded
		/// text.
		/// </summary>
		public static SqlParameter MakeInParam(string paramName, SqlDbType dbType, int size, object value)
		{
			SqlParameter param = new SqlParameter(paramName, dbType, size);
			param.Value = value;
			return param;
		}

		public static SqlParameter MakeInParam(string paramName, object value)
		{
			return new SqlParameter(paramName, value);
		}
	}
}
