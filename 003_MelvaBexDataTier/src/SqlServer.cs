/*
 * Binds DataAccess to SqlClient: the connection string names the server and database and uses
 * integrated Windows authentication, so the process identity logs in; the factories cast to Sql
 * types.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MelvaBex.DataTier
{
    public class SqlServer : DataAccess
    {
        public SqlServer(String server, string database)
            : base(String.Format("Server={0};Database={1};Integrated Security=SSPI", server, database))
        {
        }

        protected override IDbConnection CreateConnection(string ConnectString)
        {
            return new SqlConnection(ConnectString);
        }

        protected override IDbCommand CreateCommand(string sql, IDbConnection conn, IDbTransaction tx)
        {
            // A null tx casts to null, so the command runs outside any transaction; objects of
            // another provider would throw InvalidCastException.
            return new SqlCommand(sql, (SqlConnection)conn, (SqlTransaction)tx);
        }

        protected override IDbDataAdapter CreateAdapter(IDbCommand cmd)
        {
            return new SqlDataAdapter((SqlCommand)cmd);
        }
    }
}
