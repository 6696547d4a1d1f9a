/*
 * NUnit tests for the delimited Converter: importing a file with a header, exporting with quoting,
 * a round trip through both, and the errors for an unknown column name and an unclosed escape. The
 * data is joined with Environment.NewLine, because export writes it and import splits lines with
 * ReadLine.
 */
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
			
			// The header line goes into HeaderRow, so only the two data lines count as rows.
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

			// Rows are joined with Environment.NewLine and no trailing newline. Quotes are doubled
			// in every cell, but a cell is wrapped only if it holds the delimiter or a newline, so
			// the quote cell stays unwrapped.
			String expectedString = 
				"Army,Class,Title,Rank" + Environment.NewLine + 
				"Dwarf,quote \"\"Lord\"\" test,Lord,Lord" + Environment.NewLine +
				"Dwarf,Lord,\"newline" + Environment.NewLine + "test\",Lord" + Environment.NewLine +
				"Dwarf,Lord,Runelord,\"Comma,Test\"";

			Assert.AreEqual(expectedString, sw.GetStringBuilder().ToString());
		}

		[Test]
		public void TestRoundTrip()
		{
			Table t = new Table();
			t.HeaderRow = new Row(new string[] { "Name", "Note" });
			// This cell holds a comma, so export doubles its quotes and wraps it; import opens on
			// the first quote, turns each doubled quote back into one, and closes on the last.
			t.Rows.Add(new Row(new string[] { "a", "quote \"Lord\", comma" }));
			// The exported cell spans two physical lines; while escaped, import appends
			// Environment.NewLine and reads the next line.
			t.Rows.Add(new Row(new string[] { "b", "newline" + Environment.NewLine + "test" }));
			Converter c = new Converter();
			StringWriter sw = new StringWriter();
			c.Export(sw, t, new ConversionSettings());

			Table read = c.Import(sw.ToString(), new ConversionSettings());

			Assert.AreEqual(2, read.Rows.Count);
			Assert.AreEqual("quote \"Lord\", comma", read.Rows[0]["Note"]);
			Assert.AreEqual("newline" + Environment.NewLine + "test", read.Rows[1]["Note"]);
			Assert.AreEqual("b", read.Rows[1]["Name"]);

			// Two quotes alone before a comma are not read as one literal quote: the first opens
			// the escape and the second closes it, giving an empty cell.
			read = c.Import("Name,Note,Size" + Environment.NewLine + "a,\"\",1", new ConversionSettings());
			Assert.AreEqual("", read.Rows[0]["Note"]);
			Assert.AreEqual("1", read.Rows[0]["Size"]);
		}

		[Test]
		public void TestUnknownColumnAndUnclosedEscape()
		{
			Converter c = new Converter();
			Table t = c.Import("Name,Note" + Environment.NewLine + "a,b", new ConversionSettings());
			// Missing is not in the header, so the name lookup gets -1 and throws
			// ArgumentException.
			Assert.Throws<ArgumentException>(delegate { string cell = t.Rows[0]["Missing"]; });
			// The open quote runs to the end of the data, so the parser sees Peek return -1 while
			// escaped and throws ApplicationException.
			Assert.Throws<ApplicationException>(delegate { c.Import("Name" + Environment.NewLine + "\"open", new ConversionSettings()); });
		}
	}
}
