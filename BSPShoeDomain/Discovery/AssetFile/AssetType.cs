/*
 * Kind of asset a file holds; collaters pick files by it.
 */
namespace BSPShoeDomain.Discovery.AssetFile
{
	public enum AssetType
	{
		Shader	= 0,
		Texture	= 1,
		Sound	= 2,
		BSP		= 3,
		Unknown	= 4,
	}
}
