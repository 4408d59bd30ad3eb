/*
 * Wraps data-tier failures; Message joins the wrapper text, the inner exception's message and,
 * when given, the SQL, e.g. "Error trying to execute Action query, <inner>: sql='...'".
 */
using System;

namespace MelvaBex.DataTier
{
	public class DataAccessException : ApplicationException
	{
		private string sql;

		public DataAccessException(string msg, Exception innerEx) : base(msg, innerEx)
		{
			sql = null;
		}

		public DataAccessException(string msg, string sql, Exception innerEx) : base(msg, innerEx)
		{
			this.sql = sql;
		}

		public override String Message
		{
			get
			{
				string msg;

				if (InnerException != null)
					msg = String.Format("{0}, {1}", base.Message, InnerException.Message);
				else
					msg = base.Message;

				if (sql != null)
					msg = String.Format("{0}: sql='{1}'", msg, sql);

				return msg;
			}
		}
	}
}
