/*
 * Wraps database access behind the provider-neutral ADO.NET interfaces. Subclasses supply
 * factories for the connection, command and adapter, and this class runs the whole lifecycle over
 * one shared connection and an optional transaction. Calls go in this order: Open, optionally
 * StartTx, then Select, SelectScalar or Action, which attach the current transaction to each
 * command, then CommitTx or RollbackTx, and finally Close. Failures from provider calls are traced
 * when Globals.Trace is set and rethrown as DataAccessException wrapping the cause.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace MelvaBex.DataTier 
{
	public abstract class DataAccess
	{
		/// <summary>
		/// Kept so that each Open can build a fresh connection from it.
		/// </summary>
		private string m_ConnectString;
		/// <summary>
		/// Null until Open succeeds and again after Close; the query methods reject a null value.
		/// </summary>
		private IDbConnection m_Connection;
		/// <summary>
		/// Null outside a transaction; it is handed to every command so statements join it, and
		/// Open, CommitTx, RollbackTx and Close all reset it.
		/// </summary>
		private IDbTransaction m_Tx;

        /// <summary>
        /// Each subclass returns objects of its own provider family; CreateCommand receives the
        /// shared connection and a transaction that may be null.
        /// </summary>
        protected abstract IDbConnection CreateConnection(string ConnectString);
        protected abstract IDbCommand CreateCommand(string sql, IDbConnection conn, IDbTransaction tx);
        protected abstract IDbDataAdapter CreateAdapter(IDbCommand cmd);

		public DataAccess(string ConnectString)
		{
			m_ConnectString = ConnectString;
			m_Connection = null;
			m_Tx = null;
		}

		public void Open()
		{
			Trace.WriteLineIf(Globals.Trace, "DataAccess.Open():");
			// The matching Unindent sits in finally, so trace nesting stays balanced even when the
			// call throws.
			Trace.Indent();
			try
			{
				m_Connection = CreateConnection(m_ConnectString);
				m_Connection.Open();
				Trace.WriteLineIf(Globals.Trace, "connection opened!");
			}
			catch (Exception e)
			{
				// Resetting to null makes later queries fail with "Database is closed" instead of
				// using a half-built connection.
				m_Connection = null;
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Error trying to open database", e);
			}
			finally
			{
				// Cleared on success and failure alike, so a transaction from an earlier
				// connection never attaches to commands on this one.
				m_Tx = null;
				Trace.Unindent();
			}
		}

        public void StartTx()
        {
			Trace.WriteLineIf(Globals.Trace, "DataAccess.StartTx():");
			Trace.Indent();
			try
			{
                // Without a prior Open, m_Connection is null and the resulting exception is
                // wrapped as "Failed to start Tx".
                m_Tx = m_Connection.BeginTransaction();
				Trace.WriteLineIf(Globals.Trace, "transaction started!");
			}
			catch (Exception e)
			{
				m_Tx = null;
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Failed to start Tx", e);
			}
			finally
			{
				Trace.Unindent();
			}
        }

        public void CommitTx()
        {
			Trace.WriteLineIf(Globals.Trace, "DataAccess.CommitTx():");
			Trace.Indent();
			try
			{
	            m_Tx.Commit();
				Trace.WriteLineIf(Globals.Trace, "transaction committed.");
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Failed to commit Tx", e);
			}
			finally
			{
				// Cleared whether the commit succeeds or throws, so later commands run outside any
				// transaction.
				m_Tx = null;
				Trace.Unindent();
			}
        }

        public void RollbackTx()
        {
			Trace.WriteLineIf(Globals.Trace, "DataAccess.RollbackTx():");
			Trace.Indent();
			try
			{
                m_Tx.Rollback();
				Trace.WriteLineIf(Globals.Trace, "transaction rolled back.");
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Failed to rollback Tx", e);
			}
			finally
			{
				// As in CommitTx, the transaction is dropped even if the rollback itself throws.
				m_Tx = null;
				Trace.Unindent();
			}
        }

		public void Close()
		{
			Trace.WriteLineIf(Globals.Trace, "DataAccess.Close():");
			Trace.Indent();
			try
			{
				m_Connection.Close();
				Trace.WriteLineIf(Globals.Trace, "connection closed.");
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Error trying to close database", e);
			}
			finally
			{
				// Both fields are nulled even when Close throws, so the object can be reopened
				// with Open.
				m_Connection = null;
				m_Tx = null;
				Trace.Unindent();
			}
		}

		public DataSet Select(String sql)
		{
			DataSet ds = null;

			Trace.WriteLineIf(Globals.Trace, "DataAccess.Select(sql):");
			Trace.Indent();
			Trace.WriteLineIf(Globals.Trace, sql);

			// make sure all's well
			if (m_Connection == null) throw new DataAccessException("Database is closed", null);
			// Any state other than Open, such as Closed or Broken, is rejected before a command is
			// built; these errors carry no inner exception and no SQL.
			if (m_Connection.State != ConnectionState.Open) throw new DataAccessException("Database is closed", null);

			try
			{
				// A new command is built per call, carrying m_Tx, which is null when no
				// transaction is active.
				IDbCommand cmd = CreateCommand(sql,m_Connection,m_Tx);

				IDbDataAdapter da = CreateAdapter(cmd);

				ds = new DataSet();

				// Fill loads every result set the query returns into the new DataSet as a separate
				// table.
				da.Fill(ds);

				Trace.WriteLineIf(Globals.Trace, "dataset returned!");
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				// Passing the SQL makes the exception's Message end with the statement text.
				throw new DataAccessException("Error trying to execute Select query", sql, e);
			}
			finally
			{
				Trace.Unindent();
			}

			return ds;
		}

		public object SelectScalar(String sql)
		{
			object obj = null;

			Trace.WriteLineIf(Globals.Trace, "DataAccess.SelectScalar(sql):");
			Trace.Indent();
			Trace.WriteLineIf(Globals.Trace, sql);

			// make sure all's well
			if (m_Connection == null) throw new DataAccessException("Database is closed", null);
			if (m_Connection.State != ConnectionState.Open) throw new DataAccessException("Database is closed", null);

			try
			{
				IDbCommand cmd = CreateCommand(sql,m_Connection,m_Tx);

				// Returns the first column of the first row: null when there are no rows,
				// DBNull.Value when the value is SQL NULL.
				obj = cmd.ExecuteScalar();

				Trace.WriteLineIf(Globals.Trace, "scalar returned!");
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Error trying to execute Select Scalar query", sql, e);
			}
			finally
			{
				Trace.Unindent();
			}

			return obj;
		}

		public int Action(String sql)
		{
			int recs = 0;

			Trace.WriteLineIf(Globals.Trace, "DataAccess.Action(sql):");
			Trace.Indent();
			Trace.WriteLineIf(Globals.Trace, sql);

			// make sure all's well
			if (m_Connection == null) throw new DataAccessException("Database is closed", null);
			if (m_Connection.State != ConnectionState.Open) throw new DataAccessException("Database is closed", null);

			try
			{
				IDbCommand cmd = CreateCommand(sql,m_Connection,m_Tx);

				// Returns the number of affected rows, or -1 for statements that affect none, such
				// as DDL.
				recs = cmd.ExecuteNonQuery();

				Trace.WriteIf(Globals.Trace, "records affected: ");
				Trace.WriteLineIf(Globals.Trace, recs);
			}
			catch (Exception e)
			{
				Trace.WriteIf(Globals.Trace, "Exception: ");
				Trace.WriteLineIf(Globals.Trace, e.Message);
				throw new DataAccessException("Error trying to execute Action query", sql, e);
			}
			finally
			{
				Trace.Unindent();
			}

			return recs;
		}
	}
}
