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
			assemblyLocation = System.IO.Path.Combine(directory.FullName,"test.bsp");
			FileInfo fileInfo = new FileInfo(assemblyLocation);
			
			FileStream stream = fileInfo.OpenRead();
			try 
			{
				BSPFormater formater = new BSPFormater();
				BSPFactory factory = new BSPFactory(new BSP(),null);

				formater.Deserialize(stream,factory);
			}
			finally 
			{
				if (stream != null) 
					stream.Close();
			}
		}
	}
}
