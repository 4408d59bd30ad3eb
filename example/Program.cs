using System;
using System.Diagnostics;
using System.Globalization;
using Bank;
using TaldeRia.BusinessTier;

namespace Example
{
	public class Program
	{
		// Lists the customers; given FIRST LAST AMOUNT..., also deposits each amount for a bank customer.
		public static void Main(string[] args)
		{
			// The data tier writes its trace lines, when "Trace" is true, to the host's listeners.
			Trace.Listeners.Add(new ConsoleTraceListener());

			Customers customers = new Customers();
			for (int i = 0; i < customers.Count; i++)
			{
				Console.WriteLine(customers[i]);
			}

			if (args.Length >= 2)
			{
				BankCustomer customer = new BankCustomer();
				customer.FirstName = args[0];
				customer.LastName = args[1];
				for (int i = 2; i < args.Length; i++)
				{
					customer.deposit(Decimal.Parse(args[i], CultureInfo.InvariantCulture));
				}
				Console.WriteLine(customer);
			}
		}
	}
}
