/*
 * Item categories for the farm cashier, numbered from 0 to 4.
 */
namespace FarmCashier
{
	public enum TypeOfItem
	{
		Vegitbales=0,
		Pesticides=1,
		Seeds=2,
		Dairy=3,
		Plants=4


	}
}
