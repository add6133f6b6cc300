/*
 * Shop Addition subtype whose constructor passes name and price straight to Addition.
 */
namespace Assets
{
	public class Revive : Assets.Scripts.Addition
	{
		public Revive(string name, int price) : base(name, price)
		{
		}
	}
}
