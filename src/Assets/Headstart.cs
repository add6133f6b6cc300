/*
 * Addition subtype with no members beyond the constructor that forwards to Addition.
 */
namespace Assets
{
	public class Headstart : Assets.Scripts.Addition
	{
		public Headstart(string name, int price) : base(name, price)
		{
		}
	}
}
