/*
 * Access level reported by discoverers and by asset files.
 */
namespace BSPShoeDomain.Discovery
{
	public enum AssetAccess
	{
		Development = 0,
		Full		= 1,
	}
}
