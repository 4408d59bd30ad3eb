/*
 * Binds DataAccess to OLE DB: the constructor builds a provider connection string with the given
 * file as data source, and the factories cast the shared interfaces back to OleDb types.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace MelvaBex.DataTier
{
	public class MSAccess2000 : DataAccess
	{
		public MSAccess2000(String filename) 
			: base("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename)
		{
		}

        protected override IDbConnection CreateConnection(string ConnectString)
        {
            return new OleDbConnection(ConnectString);
        }

        protected override IDbCommand CreateCommand(string sql, IDbConnection conn, IDbTransaction tx)
        {
            // A null transaction casts to null, giving a command outside any transaction.
            return new OleDbCommand(sql, (OleDbConnection)conn, (OleDbTransaction)tx);
        }

        protected override IDbDataAdapter CreateAdapter(IDbCommand cmd)
        {
            return new OleDbDataAdapter((OleDbCommand)cmd);
        }
	}
}
