/*
 * Checks that deposits sum into Balance and that ToString shows both names and the balance.
 */
using Bank;
using Xunit;

namespace Tests
{
	public class BankTests
	{
		[Fact]
		public void DepositsChangeBalanceAndShowInToString()
		{
			BankCustomer customer = new BankCustomer();
			customer.FirstName = "Ada";
			customer.LastName = "Lovelace";

			customer.deposit(100m);
			customer.deposit(-20.5m);

			// 100 + (-20.5) gives 79.5.
			Assert.Equal(79.5m, customer.Balance);
			Assert.Equal("Ada, Lovelace ,79.5", customer.ToString());
		}
	}
}
