/*
 * Addition subtype that only forwards its name and price to Addition.
 */
namespace Assets
{
	public class DoubleBones : Assets.Scripts.Addition
	{
		public DoubleBones(string name, int price) : base(name, price)
		{
		}
	}
}
