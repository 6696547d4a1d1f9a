/*
 * Says whether an asset root is the base or the mod directory.
 */
namespace BSPShoeDomain.Discovery.AssetFile
{
	public enum RootDirType
	{
		Base = 0,
		Mod	 = 1,
	}
}
