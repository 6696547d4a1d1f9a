/*
 * Checks that BinarySerializer maps a packed struct to raw bytes and back, and that ReadWholeArray
 * fills a buffer or throws on a short stream.
 */
using System.IO;
using System.Runtime.InteropServices;
using NUnit.Framework;
using QuariDor.Utility;

namespace QuariDor.UnitTest.Utility
{
	[TestFixture]
	public class BinarySerializerTest
	{
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Lump
		{
			public int offset;
			public short length;
		}

		[Test]
		public void TestStructRoundTrip()
		{
			Lump lump = new Lump();
			lump.offset = 0x01020304;
			lump.length = 5;

			byte[] data = BinarySerializer.Serialize(lump);
			Lump read = (Lump)BinarySerializer.Deserialize(data, typeof(Lump));

			// The test expects 6 bytes with no padding: offset low byte first (4, 3, 2, 1), then
			// length (5, 0).
			Assert.AreEqual(new byte[] { 4, 3, 2, 1, 5, 0 }, data);
			Assert.AreEqual(lump, read);
			// Five bytes are fewer than the struct's six, and for that null is expected.
			Assert.IsNull(BinarySerializer.Deserialize(new byte[5], typeof(Lump)));
		}

		[Test]
		public void TestReadWholeArray()
		{
			byte[] data = new byte[3];
			StreamBufferConverter.ReadWholeArray(new MemoryStream(new byte[] { 1, 2, 3, 4 }), data);
			Assert.AreEqual(new byte[] { 1, 2, 3 }, data);
			Assert.Throws<EndOfStreamException>(delegate { StreamBufferConverter.ReadWholeArray(new MemoryStream(new byte[2]), data); });
		}
	}
}
