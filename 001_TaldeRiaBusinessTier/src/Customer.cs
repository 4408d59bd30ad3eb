using System;

using System.Data;

using MelvaBex.DataTier;

namespace TaldeRia.BusinessTier
{
	// Customer as an aggregate domain model.
	public class Customer
	{
		private string fn;
		private string ln;

		public Customer(string fn, string ln)
		{
			this.fn = fn;
			this.ln = ln;
		}

		public override string ToString()
		{
			// Shown as "Last, First"; a null or empty part still yields the comma and space.
			return ln + ", " + fn;
		}
	}

	// Type-safe collection of Customer objects.
	public class Customers : System.Collections.CollectionBase
	{
		// Populates internal collection with business objects.
		public Customers()
		{
			Customer customer;

			DataAccess dao;
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			dao = new MSAccess2000(baseDir + "Sales.mdb");
			
			string sql;

			sql = "Select * From Customers Order By LastName Asc, FirstName Asc;";
			DataSet dataset;

			try
			{
				dao.Open();
				dataset = dao.Select(sql);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				try
				{
					// Close errors are swallowed so they cannot hide an error from Open or Select.
					dao.Close();
				}
				catch (Exception) {}
			}
			
			// Rows arrive already ordered by last name then first name from the query, and are
			// added in that order, so index positions follow that sort.
			foreach (DataRow row in dataset.Tables["Table"].Rows)
			{
				string firstName;
				string lastName;

				// ToString turns a database null into an empty string rather than failing.
				firstName = row["FirstName"].ToString();
				lastName = row["LastName"].ToString();

				customer = new Customer(firstName, lastName);
				Add(customer);
			}
		}

		// Add business object to internal collection.
		public void Add(Customer c)
		{
			InnerList.Add(c);
		}

		// ADO.NET-like indexer property to retrieve contained Customer.
		public Customer this[int i]
		{
			get { return (Customer)InnerList[i]; }
		}

	}
}
