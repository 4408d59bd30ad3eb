/*
 * Checks that Customers, read through Count and its indexer, lists names as "Last, First", sorted
 * by last name, then first name.
 */
using System.Collections.Generic;
using TaldeRia.BusinessTier;
using Xunit;

namespace Tests
{
	public class BusinessTierTests
	{
		[Fact]
		public void CustomersListsSalesByLastThenFirstName()
		{
			Customers customers = new Customers();

			List<string> shown = new List<string>();
			for (int i = 0; i < customers.Count; i++)
			{
				shown.Add(customers[i].ToString());
			}
			// The two Smiths show that the first name breaks ties.
			Assert.Equal(new string[] { "Brown, Peter", "Garcia, Maria", "Smith, Anna", "Smith, John" }, shown);
		}
	}
}
