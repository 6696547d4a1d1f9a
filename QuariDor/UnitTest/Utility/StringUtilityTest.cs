/*
 * NUnit tests for StringUtility: ScanUntil with single-char queries, several one-char queries and
 * multi-char queries from various start positions, and CollapseSpaces on a run of spaces.
 * ScanUntil returns the first index at or after the start where any query matches, or -1 when none
 * does.
 */
using QuariDor.Utility;
using NUnit.Framework;

namespace QuariDor.UnitTest.Utility
{
	[TestFixture]
	public class StringUtilityTest
	{

		[Test]
		public void TestLocateSingleChar()
		{
			string domain = "abcdefg";
			int startPosition = 0;

			int i;
			
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"a"} );
			Assert.AreEqual(0, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"b"} );
			Assert.AreEqual(1, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d" } );
			Assert.AreEqual(3, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "7" } );
			Assert.AreEqual(-1, i);

			domain = "abcdefg";
			startPosition = 4;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "a" } );
			// Start 4 is past the only 'a', at index 0, so nothing is found.
			Assert.AreEqual(-1, i);

			domain = "abcdefg";
			startPosition = 4;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d" } );
			// 'd' sits at 3, just before start 4, so the result is -1.
			Assert.AreEqual(-1, i);

			domain = "abcdefg";
			startPosition = 4;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "g" } );
			Assert.AreEqual(6, i);

			
		}

		[Test]
		public void TestLocateMultipeIndividualChars()
		{
			string domain = "abcdefg";
			int startPosition = 0;

			int i;
			
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"a", "b"} );
			Assert.AreEqual(0, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"b", "c"} );
			Assert.AreEqual(1, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "b", "f" } );
			Assert.AreEqual(1, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d", "c" } );
			// Position wins over query order: 'c' at 2 comes before 'd' at 3, even though 'd' is
			// listed first.
			Assert.AreEqual(2, i);

			domain = "abcdefg";
			startPosition = 2;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d", "f" } );
			Assert.AreEqual(3, i);

			domain = "abcdefg";
			startPosition = 4;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d", "f" } );
			Assert.AreEqual(5, i);

			domain = "abcdefg";
			startPosition = 6;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "d", "f" } );
			// From index 6 only 'g' remains, so neither query matches.
			Assert.AreEqual(-1, i);
			
		}

		[Test]
		public void TestLocateStrings()
		{
			string domain = "abcdefg";
			int startPosition = 0;

			int i;
			
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"ab"} );
			Assert.AreEqual(0, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] {"bcd"} );
			Assert.AreEqual(1, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "bce" } );
			// 'bce' is not a contiguous substring, so there is no match.
			Assert.AreEqual(-1, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "bce", "fg" } );
			Assert.AreEqual(5, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "defg" } );
			Assert.AreEqual(3, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "defg", "de" } );
			// Both queries start at 3, and the index scanned is returned whichever query hits.
			Assert.AreEqual(3, i);

			domain = "abcdefg";
			startPosition = 0;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "defg", "cd" } );
			// 'cd' begins at 2, earlier than 'defg' at 3.
			Assert.AreEqual(2, i);

			domain = "abcdefg";
			startPosition = 4;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "cd", "fg" } );
			Assert.AreEqual(5, i);

			domain = "abcdefg";
			startPosition = 3;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "cd", "fg" } );
			// 'cd' begins at 2, before start 3, so only 'fg' at 5 can match.
			Assert.AreEqual(5, i);

			domain = "abcdefg";
			startPosition = 6;
			i = StringUtility.ScanUntil(domain, startPosition, new string[] { "cd", "fg" } );
			// At index 6 only one char remains, too short for 'fg', so the length check rejects
			// it.
			Assert.AreEqual(-1, i);			
		}

		[Test]
		public void TestCollapseSpaces()
		{
			string original = "    ";
			string converted = StringUtility.CollapseSpaces(original);
			// A run of four spaces collapses to a single space.
			Assert.AreEqual(" ", converted);
		}
	}
}
