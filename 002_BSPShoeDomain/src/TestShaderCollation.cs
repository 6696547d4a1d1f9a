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

			string q3DemoLocation = @"c:\quake3\baseq3";
			string q3Location = @"c:\quake3\q3ut3dev";

			discoveryQueue.Collaters.Add(shaderCollater);
			discoveryQueue.Discoverers.Add(new DirectoryDiscoverer(q3DemoLocation,RootDirType.Base));
			discoveryQueue.Discoverers.Add(new DirectoryDiscoverer(q3Location,RootDirType.Mod));
			discoveryQueue.Discoverers.Add(new PK3Discoverer(q3DemoLocation,RootDirType.Base));
			discoveryQueue.Discoverers.Add(new PK3Discoverer(q3Location,RootDirType.Mod));
			discoveryQueue.Discover();
			
			Console.WriteLine("Shaders Found: " + shaderCollater.Shaders.Count);
			foreach (ShaderInfo shader in shaderCollater.Shaders.Values()) 
			{
				Console.WriteLine(shader.Shader.Name+" :: "+shader.AssetFile.FullName+" :: "+shader.AssetFile.AssetAccess);
			}
		}
	}
}
