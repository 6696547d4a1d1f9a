using QuariDor.Delimited;
using NUnit.Framework;
using System;
using System.IO;

namespace QuariDor.UnitTest.Delimited
{
	[TestFixture]
	public class CsvConversion
	{
		[Test]
		public void TestImport()
		{
			String data = "Army,Class,Title,Rank,Units,(M) Movement,WeaponSkill,Balistic Skill,Strength,Toughness,Wounds,Initiative,Attacks,Leadership";
			data += Environment.NewLine + "Dwarf,Lord,Lord,Lord,N/A,3,7,4,4,5,3,4,4,10";
			data += Environment.NewLine + "Dwarf,Lord,Runelord,Runelord,N/A,3,6,4,4,5,3,3,2,10";
			
			Converter c = new Converter();
			ConversionSettings s = new ConversionSettings();
			Table t = c.Import(data, s);
			
			Assert.AreEqual(2, t.Rows.Count);
			Assert.AreEqual("Army", t.HeaderRow[0]);
			
			Assert.AreEqual(14, t.Rows[0].Count);
			Assert.AreEqual(2, t.Rows[0].LineNo);
			Assert.AreEqual("Dwarf", t.Rows[0][0]);


			Assert.AreEqual(14, t.Rows[1].Count);
			Assert.AreEqual(3, t.Rows[1].LineNo);
			Assert.AreEqual("Dwarf", t.Rows[1][0]);

			
		}

		[Test]
		public void TestExport()
		{
			
			Table t = new Table();
			t.HeaderRow = new Row(new string[] {
												   "Army",
												   "Class",
												   "Title",
												   "Rank"
											   });

			t.Rows.Add(new Row(new string[] {
												"Dwarf",
												"quote \"Lord\" test",
												"Lord",
												"Lord"
											}));
			t.Rows.Add(new Row(new string[] {
												"Dwarf",
												"Lord",
												"newline" + Environment.NewLine + "test",
												"Lord"
											}));
			t.Rows.Add(new Row(new string[] {
												"Dwarf",
												"Lord",
												"Runelord",
												"Comma,Test"
											}));
			Converter c = new Converter();
			ConversionSettings s = new ConversionSettings();
			StringWriter sw = new StringWriter();
			
			c.Export(sw, t, s);

			String expectedString = 
				"Army,Class,Title,Rank" + Environment.NewLine + 
				"Dwarf,quote \"\"Lord\"\" test,Lord,Lord" + Environment.NewLine +
				"Dwarf,Lord,\"newline" + Environment.NewLine + "test\",Lord" + Environment.NewLine +
				"Dwarf,Lord,Runelord,\"Comma,Test\"";

			Assert.AreEqual(expectedString, sw.GetStringBuilder().ToString());
		}
	}
}
