/*
 * Checks that ClassFormat decodes a fixed-size binary record into an object, with an ArrayFormat
 * of a nested ClassFormat filling an array field, and that it refuses a member the target type
 * lacks.
 */
using System.IO;
using System.Text;
using NUnit.Framework;
using QuariDor.Serialization.PackedBinary;

namespace QuariDor.UnitTest.Serialization
{
	[TestFixture]
	public class PackedBinaryTest
	{
		public class Pair
		{
			public int number;
			public string name;
		}

		public class Header
		{
			public string id;
			public Pair[] pairs;
		}

		[Test]
		public void TestReadNestedFormats()
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(stream, Encoding.ASCII);
			// Layout: a 4-byte id, then two records, each a little-endian Int32 followed by a
			// 6-byte ASCII name.
			bw.Write(Encoding.ASCII.GetBytes("IBSP"));
			bw.Write(7);
			// The first name is zero-padded to its fixed width, and the test expects that padding
			// to be dropped, giving "ab".
			bw.Write(Encoding.ASCII.GetBytes("ab\0\0\0\0"));
			bw.Write(-3);
			bw.Write(Encoding.ASCII.GetBytes("cdefgh"));
			stream.Position = 0;

			ClassFormat pairFormat = new ClassFormat(typeof(Pair));
			pairFormat.AddFormat("number", new Int32Format());
			pairFormat.AddFormat("name", new StringFormat(6));
			ClassFormat headerFormat = new ClassFormat(typeof(Header));
			headerFormat.AddFormat("id", new StringFormat(4));
			headerFormat.AddFormat("pairs", new ArrayFormat(pairFormat, 2));

			Header header = (Header)headerFormat.Deserialize(new BinaryReader(stream, Encoding.ASCII));

			// 4 bytes for the id plus 2 × (4 + 6) for the pairs gives 24.
			Assert.AreEqual(24, headerFormat.PackedSize());
			Assert.AreEqual("IBSP", header.id);
			Assert.AreEqual(7, header.pairs[0].number);
			Assert.AreEqual("ab", header.pairs[0].name);
			Assert.AreEqual(-3, header.pairs[1].number);
			Assert.AreEqual("cdefgh", header.pairs[1].name);
		}

		[Test]
		public void TestUnknownMemberIsRefused()
		{
			ClassFormat pairFormat = new ClassFormat(typeof(Pair));
			Assert.Throws<System.ArgumentException>(delegate { pairFormat.AddFormat("missing", new Int32Format()); });
		}
	}
}
