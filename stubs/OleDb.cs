// Stand-in for System.Data.OleDb with the Jet OLE DB provider, which runs on Windows only: the .mdb
// file that Data Source names is a SQLite database here. Only the members MSAccess2000 calls.
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Stubs;

namespace System.Data.OleDb
{
	public class OleDbConnection : SqliteStandInConnection
	{
		public OleDbConnection(string connectString)
			: base(connectString, "Data Source")
		{
		}

		protected override SqliteStandInTransaction Wrap(SqliteTransaction tx)
		{
			return new OleDbTransaction(tx);
		}
	}

	public class OleDbTransaction : SqliteStandInTransaction
	{
		internal OleDbTransaction(SqliteTransaction inner)
			: base(inner)
		{
		}
	}

	public class OleDbCommand : SqliteCommand
	{
		public OleDbCommand(string sql, OleDbConnection conn, OleDbTransaction tx)
			: base(sql, conn, tx == null ? null : tx.Inner)
		{
		}
	}

	public class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter(OleDbCommand cmd)
		{
			SelectCommand = cmd;
		}
	}
}
