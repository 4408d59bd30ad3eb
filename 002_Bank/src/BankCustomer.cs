/*
 * Stores a customer's two names and a balance, adds deposits to the balance, and joins all three
 * into one line of text.
 */
namespace Bank
{
    public class BankCustomer
    {
       	public string FirstName;
	    public string LastName;
 	    public decimal Balance; 

        public BankCustomer()
        {
        }
        public void deposit(decimal amount)
        {
            Balance += amount;
        }
        public override string ToString()
        {
            // For "Ann", "Lee" and 5 this gives "Ann, Lee ,5".
            return FirstName + ", " + LastName + " ," + Balance; 
        }

    }
}
