// Stand-in shared by the OLE DB and SqlClient stand-ins: a connection that opens an existing SQLite
// file on this machine, read-write, and hands out its transactions wrapped in the provider's type.
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Stubs
{
	public abstract class SqliteStandInConnection : SqliteConnection
	{
		// fileKey names the keyword of the provider's connection string that holds the file.
		protected SqliteStandInConnection(string connectString, string fileKey)
			: base(ToSqlite(connectString, fileKey))
		{
		}

		private static string ToSqlite(string connectString, string fileKey)
		{
			DbConnectionStringBuilder given = new DbConnectionStringBuilder();
			given.ConnectionString = connectString;
			SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
			sqlite.DataSource = (string)given[fileKey];
			sqlite.Mode = SqliteOpenMode.ReadWrite;
			return sqlite.ToString();
		}

		protected abstract SqliteStandInTransaction Wrap(SqliteTransaction tx);

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return Wrap(BeginTransaction(isolationLevel));
		}
	}

	public abstract class SqliteStandInTransaction : DbTransaction
	{
		public readonly SqliteTransaction Inner;

		protected SqliteStandInTransaction(SqliteTransaction inner)
		{
			Inner = inner;
		}

		public override IsolationLevel IsolationLevel
		{
			get { return Inner.IsolationLevel; }
		}

		protected override DbConnection DbConnection
		{
			get { return Inner.Connection; }
		}

		public override void Commit()
		{
			Inner.Commit();
		}

		public override void Rollback()
		{
			Inner.Rollback();
		}
	}
}
