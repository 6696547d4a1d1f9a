/*
 * Checks that EntityFormater splits a two-entity string into Entity objects, reading classname
 * into ClassName and the other quoted pairs into KeyValues.
 */
using NUnit.Framework;
using BSPShoeDomain.EntitySerialization;

namespace BSPShoeDomain.UnitTest
{

	[TestFixture]
	public class EntityDeserializationTest
	{
		[Test]
		public void StandardDeserialization()
		{
			// The leading space, the newline line ends and a quoted value containing spaces and
			// apostrophes check that whitespace between entities is ignored and values are kept
			// whole.
			string data = " {\n\"classname\" \"worldspawn\"\n"+
				"\"angle\" \"180\"\n"+
				"\"spawnflags\" \"0\"\n"+
				"\"message\" \"Abbey2 by Sam 'Mapper' Fletcher. Textures by GreyPixel\"\n}\n"+
				"{\n\"bombable\" \"200\"\n\"classname\" \"func_breakable\"\n\"model\" \"*1\"\n}";

			EntityFormater entityFormater = new EntityFormater();

			Entity[] entities = entityFormater.Deserialize(data);

			Assert.AreEqual(2, entities.Length);

			Entity e;

			e = entities[0];
			
			Assert.AreEqual("worldspawn", e.ClassName);
			Assert.AreEqual("180", e.KeyValues["angle"]);
			Assert.AreEqual("0", e.KeyValues["spawnflags"]);
			Assert.AreEqual("Abbey2 by Sam 'Mapper' Fletcher. Textures by GreyPixel", e.KeyValues["message"]);

			e = entities[1];

			Assert.AreEqual("func_breakable", e.ClassName);
			Assert.AreEqual("200", e.KeyValues["bombable"]);
			Assert.AreEqual("*1", e.KeyValues["model"]);
		}
	}
}
