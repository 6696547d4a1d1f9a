/*
 * Reads a BSP stream's header, entity lump and shader lump, and hands each result to a BSPFactory.
 * A ClassFormat describes the header as a four-character id, a version and 17 offset/length lump
 * records. After the header is read, the stream is moved to lump 0 and then lump 1 by their
 * offsets, so it must support seeking.
 */
using System.IO;
using System.Reflection;
using System.Text;
using log4net;

using BSPShoeDomain.EntitySerialization;
using QuariDor.Serialization.PackedBinary;

namespace BSPShoeDomain.RawBSP
{
	public class BSPFormater
	{
		private static readonly ILog log = LogManager.GetLogger(
			MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The factory is called in a fixed order: SetVersion, then AddEntities, then AddShaders.
		/// </summary>
		public void Deserialize(Stream bspData, BSPFactory bspFactory)
		{
			BinaryReader br = new BinaryReader(bspData, new ASCIIEncoding());

			ClassFormat lumpHeaderFormat = new ClassFormat(typeof (LumpPart));
			lumpHeaderFormat.AddFormat("offset",
			                           new Int32Format());
			lumpHeaderFormat.AddFormat("length",
			                           new Int32Format());

			const int numPossibleLumps =  17;

			ClassFormat headerFormat = new ClassFormat(typeof(HeaderPart));
			headerFormat.AddFormat("id",
								   new StringFormat(4));
			headerFormat.AddFormat("version", new Int32Format());

			ArrayFormat lumpFormat = new ArrayFormat(lumpHeaderFormat, numPossibleLumps);
			headerFormat.AddFormat("lumps",
			                       lumpFormat);

			HeaderPart header = (HeaderPart) headerFormat.Deserialize(br);

			bspFactory.SetVersion(header.version);
			
			// Read in the Entity section as a string

			br.BaseStream.Position = header.lumps[0].offset;

			// The whole entity lump is read as one string of the lump's length and then parsed by
			// EntityFormater.
			StringFormat entityInfoFormater = new StringFormat(header.lumps[0].length);
			string entityString = (string)entityInfoFormater.Deserialize(br);
			EntityFormater entityFormater = new EntityFormater();
			Entity[] entities = entityFormater.Deserialize(entityString);

			bspFactory.AddEntities(entities);

			// The next section is the Shader lump

			ClassFormat shaderFormat = new ClassFormat(typeof (ShaderPart));
			shaderFormat.AddFormat("shaderName", new StringFormat(64));
			shaderFormat.AddFormat("flags", new Int32Format());
			shaderFormat.AddFormat("contents", new Int32Format());

			br.BaseStream.Position = header.lumps[1].offset;
			// Integer division counts whole records only: if each record packs to 72 bytes, a
			// 720-byte lump yields 10 shaders, and a remainder smaller than one record is not
			// read.
			int shaderPartCount = header.lumps[1].length/shaderFormat.PackedSize();

			ArrayFormat shaderArrayFormat = new ArrayFormat(shaderFormat, shaderPartCount);

			ShaderPart[] shaders = (ShaderPart[]) shaderArrayFormat.Deserialize(br);

			bspFactory.AddShaders(shaders);
		}
	}
}
