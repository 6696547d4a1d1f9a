/*
 * Reads test.bsp from beside the test assembly and deserializes it through a BSPFactory backed by
 * assets discovered under testdata/q3/baseq3. It then checks the version, the texture and sound
 * counts, and which names resolved to a file, a shader or nothing.
 */
using System.IO;
using NUnit.Framework;
using BSPShoeDomain.RawBSP;

namespace BSPShoeDomain.IntegrationTest 
{
	[TestFixture]
	public class BSPDeserializationTest
	{
		[Test]
		public void TestDeserialization()
		{
			string assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
			FileInfo info = new FileInfo(assemblyLocation);
			DirectoryInfo directory = info.Directory;
			// The path is built from the assembly's directory so the test does not depend on the
			// working directory.
			assemblyLocation = System.IO.Path.Combine(directory.FullName,"test.bsp");
			FileInfo fileInfo = new FileInfo(assemblyLocation);
			
			FileStream stream = fileInfo.OpenRead();
			try 
			{
				BSPFormater formater = new BSPFormater();
				string baseDir = System.IO.Path.Combine(directory.FullName, "testdata/q3/baseq3");
				GameAssetInfo gameAssetInfo = Global.AssetCache.GetGameAssetInfo(new AssetLocation(baseDir, string.Empty));
				BSPFactory factory = new BSPFactory(new BSP(),gameAssetInfo);

				formater.Deserialize(stream,factory);

				Assert.AreEqual(46, factory.Bsp.Version);
				Assert.AreEqual(4, factory.Bsp.Textures.Count);
				// The expected links are: "wall" resolves to a plain file, "glow" to a shader, and
				// "missing" to neither.
				Assert.IsNotNull(factory.Bsp.Textures["textures/test/wall"].AssetFile);
				Assert.IsNotNull(factory.Bsp.Textures["textures/test/glow"].ShaderInfo);
				Assert.IsNull(factory.Bsp.Textures["textures/test/missing"].AssetFile);
				Assert.AreEqual(2, factory.Bsp.Sounds.Count);
				// Two speaker entities naming the same noise merge into one Sound, so its entity
				// list has two entries.
				Assert.AreEqual(2, factory.Bsp.Sounds["sound/world/hum.wav"].SoundEntities.Count);
				Assert.IsNull(factory.Bsp.Sounds["sound/world/gone.wav"].AssetFile);
			}
			finally 
			{
				if (stream != null) 
					stream.Close();
			}
		}
	}
}
