/*
 * Checks that collating two base-directory maps and exporting the result gives one table row per
 * asset, in name order, with file location, purity and asset type filled in. Each map is wrapped
 * as a BSPInfo, MultiMapAssetCollater merges them into one container, and CSVExport builds the
 * table from that container and the asset info for the same location.
 */
using System.IO;
using NUnit.Framework;
using BspShoe;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.Export;
using BSPShoeDomain.MultiMap;
using QuariDor.Delimited;

namespace BSPShoeDomain.UnitTest
{
	[TestFixture]
	public class CSVExportTest
	{
		[Test]
		public void TestRowsOfAllMaps()
		{
			string baseDir = Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3/baseq3");
			// The mod directory is left empty, so the location names the base directory alone.
			AssetLocation location = new AssetLocation(baseDir, string.Empty);
			BSPInfoDictionary maps = new BSPInfoDictionary();
			foreach (string map in new string[] { "one.bsp", "two.bsp" })
			{
				FileInfo file = new FileInfo(Path.Combine(baseDir, "maps/" + map));
				maps.Add(new BSPInfo(new FileSystemAssetFile(file, baseDir, RootDirType.Base, AssetType.BSP), location));
			}

			MultiMapContainer collation = new MultiMapAssetCollater().Collate(maps);
			Table table = new CSVExport().BuildCSVTable(collation, Global.AssetCache.GetGameAssetInfo(location));

			Assert.AreEqual(3, collation.Sounds.Count);
			// hum.wav collates to 3 entities, 2 from one.bsp plus 1 from two.bsp, which the loop
			// below checks map by map.
			Assert.AreEqual(3, ((Sound)collation.Sounds["sound/world/hum.wav"].MapAsset).SoundEntities.Count);
			foreach (BSPInfo map in maps.Values())
				Assert.AreEqual(map.AssetFile.Name == "one.bsp" ? 2 : 1, map.Bsp.Sounds["sound/world/hum.wav"].SoundEntities.Count);
			string[] names = new string[table.Rows.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = table.Rows[i]["Name"];
			// Expected names are in ordinal order, so row 7 is scripts/test.shader, row 9
			// sound/world/gone.wav and row 15 textures/test/wall.
			Assert.AreEqual(new string[] { "env/test/sky_bk", "env/test/sky_dn", "env/test/sky_ft", "env/test/sky_lf", "env/test/sky_rt", "env/test/sky_up", "models/mapobjects/lamp",
				"scripts/test.shader", "sound/world/drip.wav", "sound/world/gone.wav", "sound/world/hum.wav",
				"textures/test/floor", "textures/test/glow", "textures/test/glow_fx", "textures/test/missing", "textures/test/wall" }, names);
			Row shader = table.Rows[7];
			// A file inside a pk3 is written as the archive path, then //, then the entry path.
			Assert.AreEqual(Path.Combine(baseDir, "pak0.pk3") + "//scripts/test.shader", shader["File Location"]);
			Assert.AreEqual("yes", shader["Pure"]);
			Assert.AreEqual("Shader", shader["Asset Type"]);
			Assert.AreEqual("no", table.Rows[9]["Pure"]);
			Assert.AreEqual("", table.Rows[9]["File Location"]);
			Assert.AreEqual("Texture", table.Rows[15]["Asset Type"]);
		}
	}
}
