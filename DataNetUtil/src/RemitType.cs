/*
 * Marks which way money moves in a remittance: a deposit or a payment.
 */
namespace DataNetUtil
{
	public enum RemitType { Deposit, Payment }
}
