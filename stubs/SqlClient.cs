// Stand-in for System.Data.SqlClient: this machine stands in for the server, and the Database names
// the SQLite file that holds that database; no sign-in is done. Only the members SqlServer calls.
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Stubs;

namespace System.Data.SqlClient
{
	public class SqlConnection : SqliteStandInConnection
	{
		public SqlConnection(string connectString)
			: base(connectString, "Database")
		{
		}

		protected override SqliteStandInTransaction Wrap(SqliteTransaction tx)
		{
			return new SqlTransaction(tx);
		}
	}

	public class SqlTransaction : SqliteStandInTransaction
	{
		internal SqlTransaction(SqliteTransaction inner)
			: base(inner)
		{
		}
	}

	public class SqlCommand : SqliteCommand
	{
		public SqlCommand(string sql, SqlConnection conn, SqlTransaction tx)
			: base(sql, conn, tx == null ? null : tx.Inner)
		{
		}
	}

	public class SqlDataAdapter : DbDataAdapter
	{
		public SqlDataAdapter(SqlCommand cmd)
		{
			SelectCommand = cmd;
		}
	}
}
