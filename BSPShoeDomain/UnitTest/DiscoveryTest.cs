/*
 * Tests how content directories are found from a map or pk3 path, how a file found later replaces
 * an earlier one with the same asset name while the earlier one is kept in its History, and how
 * AssetFileComparer orders files. All tests share the testdata/q3 tree, with baseq3 as the base
 * directory and mymod as the mod directory.
 */
using System.Collections;
using System.IO;
using NUnit.Framework;
using BSPShoeDomain.Discovery;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.UnitTest
{
	[TestFixture]
	public class DiscoveryTest
	{
		private static readonly string Q3 = Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3");
		private static readonly string BaseDir = Path.Combine(Q3, "baseq3");
		private static readonly string ModDir = Path.Combine(Q3, "mymod");

		[Test]
		public void TestContentDirectoryLocater()
		{
			ContentDirectoryLocater locater = new ContentDirectoryLocater();

			AssetLocation baseMap = locater.Locate(Path.Combine(BaseDir, "maps/one.bsp"));
			AssetLocation modMap = locater.Locate(Path.Combine(ModDir, "maps/modmap.bsp"));
			AssetLocation pk3 = locater.Locate(Path.Combine(BaseDir, "zz-maps.pk3"));

			Assert.AreEqual(BaseDir, baseMap.BaseDirLocation);
			Assert.AreEqual(string.Empty, baseMap.ModDirLocation);
			// A map under the mod directory yields the sibling baseq3 as its base and the mod
			// folder as its mod.
			Assert.AreEqual(BaseDir, modMap.BaseDirLocation);
			Assert.AreEqual(ModDir, modMap.ModDirLocation);
			Assert.AreEqual(BaseDir, pk3.BaseDirLocation);
			Assert.AreEqual(string.Empty, pk3.ModDirLocation);
		}

		[Test]
		public void TestLaterFileReplacesEarlier()
		{
			GameAssetInfo info = Global.AssetCache.GetGameAssetInfo(new AssetLocation(BaseDir, ModDir));

			Assert.AreEqual(2, info.Shaders.Count);
			foreach (string side in new string[] { "bk", "dn", "ft", "lf", "rt", "up" })
				Assert.IsTrue(info.Textures.Contains("env/test/sky_" + side));
			Assert.IsTrue(info.Sounds.Contains("sound/world/hum.wav"));

			// wall.jpg in pak0.pk3 wins over the loose file of the same name, which becomes
			// History[0]; likewise the mod's floor wins over the base copy.
			AssetFileLifetime wall = (AssetFileLifetime)info.Textures["textures/test/wall"];
			Assert.AreEqual(Path.Combine(BaseDir, "pak0.pk3"), wall.Container);
			Assert.AreEqual(Path.Combine(BaseDir, "textures/test/wall.jpg"), wall.History[0].FullName);

			AssetFileLifetime floor = (AssetFileLifetime)info.Textures["textures/test/floor"];
			Assert.AreEqual(RootDirType.Mod, floor.RootDirType);
			Assert.AreEqual(RootDirType.Base, floor.History[0].RootDirType);
			// An empty History means no earlier file was replaced for glow.
			Assert.AreEqual(0, ((AssetFileLifetime)info.Textures["textures/test/glow"]).History.Count);
		}

		[Test]
		public void TestLoadOrder()
		{
			GameAssetInfo info = Global.AssetCache.GetGameAssetInfo(new AssetLocation(BaseDir, ModDir));
			ArrayList files = new ArrayList();
			files.Add(info.Textures["textures/test/wall"]);
			files.Add(info.Textures["textures/test/floor"]);
			files.Add(((AssetFileLifetime)info.Textures["textures/test/floor"]).History[0]);
			files.Add(info.Textures["textures/test/glow"]);

			files.Sort(new AssetFileComparer());

			// Three of the four files are matched by path, so by elimination the fourth, checked
			// only for Full access, is the wall texture.
			Assert.AreEqual(Path.Combine(BaseDir, "textures/test/floor.tga"), ((IAssetFile)files[0]).FullName);
			Assert.AreEqual(Path.Combine(BaseDir, "textures/test/glow.jpg"), ((IAssetFile)files[1]).FullName);
			Assert.AreEqual(Path.Combine(ModDir, "textures/test/floor.tga"), ((IAssetFile)files[2]).FullName);
			Assert.AreEqual(AssetAccess.Full, ((IAssetFile)files[3]).AssetAccess);
		}
	}
}
