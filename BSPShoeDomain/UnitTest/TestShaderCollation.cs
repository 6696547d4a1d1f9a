/*
 * Holds two tests. The first lists shader entries of test.pk3 through a SharpZipLib PathFilter and
 * only prints them. The second runs discovery over a base and a mod location, both as loose
 * directories and as pk3 archives, and checks that two shaders are found. It also checks that the
 * sky shader's current copy has full access while the first entry in its history has development
 * access.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;
using NUnit.Framework;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using BSPShoeDomain.Discovery;
using BSPShoeDomain.Shader;

namespace BSPShoeDomain.IntegrationTest 
{
	[TestFixture]
	public class TestShaderCollation
	{
		[Test]
		public void TestPK3Filter() 
		{
			// The archive path is relative, so this test depends on the working directory, unlike
			// the other tests.
			ZipFile zipFile = new ZipFile("test.pk3");
			
			try 
			{
				PathFilter pathFilter = new PathFilter("scripts\\\\([^\\\\.]*\\.shader)");
				
				Console.WriteLine("Listing of : " + zipFile.Name);
				Console.WriteLine("");
				Console.WriteLine("Raw Size    Size      Date     Time     Name");
				Console.WriteLine("--------  --------  --------  ------  ---------");
				
				foreach (ZipEntry clsItem in zipFile) 
				{
					DateTime itemDate = clsItem.DateTime;
					if (pathFilter.IsMatch(clsItem.Name) && clsItem.IsFile) 
					{
						// Matching entries are printed with their raw size, compressed size, date,
						// time and name, and nothing is asserted.
						Console.WriteLine("{0, -10}{1, -10}{2}  {3}   {4}",clsItem.Size, clsItem.CompressedSize, itemDate.ToString("dd-MM-yy"), itemDate.ToString("t"), clsItem.Name);
					}
				}
			}
			finally 
			{
				zipFile.Close();
			}
		}

		[Test]
		public void TestShaderDiscovery() 
		{
			ShaderCollater shaderCollater = new ShaderCollater();

			DiscoveryQueue discoveryQueue = new DiscoveryQueue();

			string q3DemoLocation = System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3/baseq3");
			string q3Location = System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "testdata/q3/mymod");

			// Discoverers are registered base before mod and loose directories before archives;
			// since the collaters make each later file with a name current, this order is what the
			// history check below relies on.
			discoveryQueue.Collaters.Add(shaderCollater);
			discoveryQueue.Discoverers.Add(new DirectoryDiscoverer(q3DemoLocation,RootDirType.Base));
			discoveryQueue.Discoverers.Add(new DirectoryDiscoverer(q3Location,RootDirType.Mod));
			discoveryQueue.Discoverers.Add(new PK3Discoverer(q3DemoLocation,RootDirType.Base));
			discoveryQueue.Discoverers.Add(new PK3Discoverer(q3Location,RootDirType.Mod));
			discoveryQueue.Discover();
			
			Console.WriteLine("Shaders Found: " + shaderCollater.Shaders.Count);
			foreach (ShaderInfoLifetime shader in shaderCollater.Shaders.Values()) 
			{
				Console.WriteLine(shader.Shader.Name+" :: "+shader.AssetFile.FullName+" :: "+shader.AssetFile.AssetAccess);
			}

			// The sky shader is defined more than once across these locations, yet it is counted
			// once because collation is keyed by shader name.
			Assert.AreEqual(2, shaderCollater.Shaders.Count);
			ShaderInfoLifetime sky = shaderCollater.Shaders["textures/test/sky"];
			Assert.AreEqual(AssetAccess.Full, sky.AssetFile.AssetAccess);
			Assert.AreEqual(AssetAccess.Development, sky.History[0].AssetFile.AssetAccess);
		}
	}
}
