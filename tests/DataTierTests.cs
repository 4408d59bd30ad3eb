/*
 * Exercises DataAccess mostly through MSAccess2000 on a fresh temporary file: running statements
 * with Action, Select and SelectScalar, bracketing them with StartTx and CommitTx or RollbackTx,
 * expecting DataAccessException with set messages on failure, and capturing the trace lines
 * written while Trace is on.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using MelvaBex.DataTier;
using Xunit;

namespace Tests
{
	public class DataTierTests
	{
		// An empty file is an empty SQLite database, which the Access stand-in opens.
		private static DataAccess OpenWithTable()
		{
			// Each call gets its own temporary file, so tests share no table.
			DataAccess dao = new MSAccess2000(Path.GetTempFileName());
			dao.Open();
			dao.Action("CREATE TABLE t (id INTEGER, name TEXT)");
			return dao;
		}

		[Fact]
		public void ActionSelectAndSelectScalar()
		{
			DataAccess dao = OpenWithTable();

			Assert.Equal(2, dao.Action("INSERT INTO t VALUES (1, 'a'), (2, NULL)"));
			// Select returns a DataSet whose result sits in the table named "Table".
			DataTable table = dao.Select("SELECT name FROM t ORDER BY id").Tables["Table"];
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("a", table.Rows[0]["name"]);
			Assert.Equal("a", dao.SelectScalar("SELECT name FROM t WHERE id = 1"));
			// A query with no row gives null, while a row holding NULL gives DBNull.Value.
			Assert.Null(dao.SelectScalar("SELECT name FROM t WHERE id = 3"));
			Assert.Equal(DBNull.Value, dao.SelectScalar("SELECT name FROM t WHERE id = 2"));
			dao.Close();
		}

		[Fact]
		public void RollbackDiscardsAndCommitKeeps()
		{
			DataAccess dao = OpenWithTable();

			dao.StartTx();
			dao.Action("INSERT INTO t VALUES (1, 'a')");
			// Inside the transaction the insert is already visible; COUNT(*) comes back as a long,
			// hence 1L.
			Assert.Equal(1L, dao.SelectScalar("SELECT COUNT(*) FROM t"));
			dao.RollbackTx();
			Assert.Equal(0L, dao.SelectScalar("SELECT COUNT(*) FROM t"));

			dao.StartTx();
			dao.Action("INSERT INTO t VALUES (1, 'a')");
			dao.CommitTx();
			Assert.Equal(1L, dao.SelectScalar("SELECT COUNT(*) FROM t"));
			dao.Close();
		}

		[Fact]
		public void ClosedDatabaseAndFailuresThrowDataAccessException()
		{
			DataAccess dao = new MSAccess2000(Path.GetTempFileName());
			// Before Open and after Close, calls throw rather than reach the database.
			Assert.Equal("Database is closed", Assert.Throws<DataAccessException>(() => dao.Select("SELECT 1")).Message);
			dao.Open();
			dao.Close();
			Assert.Equal("Database is closed", Assert.Throws<DataAccessException>(() => dao.Action("SELECT 1")).Message);

			dao.Open();
			DataAccessException failed = Assert.Throws<DataAccessException>(() => dao.SelectScalar("SELECT * FROM missing"));
			// The message joins the operation, the inner exception's message and the SQL text.
			Assert.Equal("Error trying to execute Select Scalar query, " + failed.InnerException.Message + ": sql='SELECT * FROM missing'", failed.Message);
			// With no transaction started, CommitTx throws.
			Assert.StartsWith("Failed to commit Tx, ", Assert.Throws<DataAccessException>(() => dao.CommitTx()).Message);

			// A fresh GUID names a file that does not exist, so Open fails.
			DataAccess missing = new MSAccess2000(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb"));
			Assert.StartsWith("Error trying to open database, ", Assert.Throws<DataAccessException>(() => missing.Open()).Message);
		}

		[Fact]
		public void SqlServerRoundTrip()
		{
			DataAccess dao = new SqlServer("localhost", Path.GetTempFileName());
			dao.Open();
			dao.Action("CREATE TABLE t (name TEXT)");
			Assert.Equal(1, dao.Action("INSERT INTO t VALUES ('a')"));
			Assert.Equal("a", dao.Select("SELECT name FROM t").Tables["Table"].Rows[0]["name"]);
			dao.Close();
		}

		// testhost.dll.config sets "Trace" to true.
		[Fact]
		public void TraceSettingWritesTraceLines()
		{
			StringWriter lines = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(lines);
			Trace.Listeners.Add(listener);
			try
			{
				OpenWithTable().Close();
			}
			finally
			{
				// Removed in finally so the listener does not outlive the test even when it fails.
				Trace.Listeners.Remove(listener);
			}
			Assert.Contains("DataAccess.Open():", lines.ToString());
			Assert.Contains("CREATE TABLE t (id INTEGER, name TEXT)", lines.ToString());
		}
	}
}
