/*
 * NUnit tests for ShaderSerializer's text parsing, from the lowest step up. RemoveComments strips
 * comments, ReadLine splits one line into a name and a value, DeserializeBlock reads members and
 * nested blocks from a reader, and Deserialize turns whole shader text into named shaders. Each
 * test builds its input with explicit line endings and checks counts and exact strings. Together
 * they pin down whitespace trimming, comment stripping and brace handling. The last test repeats
 * one input with three newline styles.
 */
using System;
using System.IO;
using NUnit.Framework;
using BSPShoeDomain.Shader;

namespace BSPShoeDomain.UnitTest
{
	[TestFixture]
	public class ShaderDeserializationTest
	{
		[Test]
		public void RemoveCommentsTest()
		{
			string str = "/*textures/abbey2/abbey2_sky {" + Environment.NewLine +
				"\tqer_editorimage textures/mapperone/sn_casa_sky.tga" + Environment.NewLine +
				"\tsurfaceparm sky" + Environment.NewLine +
				"}*/" + Environment.NewLine +
				"" + Environment.NewLine +
				"textures/abbey2/abbey2_sky {" + Environment.NewLine +
				"\t//qer_editorimage textures/mapperone/sn_casa_sky.tga" + Environment.NewLine +
				"\tsurfaceparm sky" + Environment.NewLine +
				"}" + Environment.NewLine +
				"/**/";


			string exResult = "" + Environment.NewLine +
				"" + Environment.NewLine +
				"textures/abbey2/abbey2_sky {" + Environment.NewLine +
				"\t" + Environment.NewLine +
				"\tsurfaceparm sky" + Environment.NewLine +
				"}" + Environment.NewLine +
				"";

			ShaderSerializer serializer = new ShaderSerializer();
			string actResult = serializer.RemoveComments(str);

			Assert.AreEqual(exResult, actResult);
		}

		[Test]
		public void ReadSimpleLineTest()
		{
			// The name is the first token and the value is the rest of the line.
			string testString = "qer_editorimage textures/mapperone/sn_casa_sky.tga";
			
			ShaderSerializer serializer = new ShaderSerializer();
			serializer.ReadLine(testString, out string actName, out string actValue);

			Assert.AreEqual("qer_editorimage", actName);
			Assert.AreEqual("textures/mapperone/sn_casa_sky.tga", actValue);
		}

		[Test]
		public void ReadMultipartValueLineTest()
		{
			// Outer spaces are trimmed while the space between value tokens stays, giving
			// "GL_DST_COLOR GL_ZERO".
			string testString = "   blendFunc GL_DST_COLOR GL_ZERO   ";
			
			ShaderSerializer serializer = new ShaderSerializer();
			serializer.ReadLine(testString, out string actName, out string actValue);

			Assert.AreEqual("blendFunc", actName);
			Assert.AreEqual("GL_DST_COLOR GL_ZERO", actValue);
		}

		[Test]
		public void ReadKeyOnlyLineTest()
		{
			// A line holding only a name gives an empty string, not null, as the value.
			string testString = "   blendFunc   ";

			ShaderSerializer serializer = new ShaderSerializer();
			serializer.ReadLine(testString, out string actName, out string actValue);

			Assert.AreEqual("blendFunc", actName);
			Assert.AreEqual("", actValue);
		}

		[Test]
		public void DeserializeBasicBlockTest()
		{
			// Input starts just after an opening brace and ends with the closing brace that ends
			// the block.
			string testString = Environment.NewLine +
				"\t\tmap $lightmap"  + Environment.NewLine +
				"\t\trgbGen identity" + Environment.NewLine +
				"\t}";

			StringReader stringReader = new StringReader(testString);
			ShaderSerializer serializer = new ShaderSerializer();
			ShaderBlock block = serializer.DeserializeBlock(stringReader);

			Assert.AreEqual(2, block.Members.Count);
			Assert.AreEqual(0, block.SubBlocks.Count);
			Assert.AreEqual("map", block.Members[0].Name);
			Assert.AreEqual("$lightmap", block.Members[0].Value);
			Assert.AreEqual("rgbGen", block.Members[1].Name);
			Assert.AreEqual("identity", block.Members[1].Value);
		}

		[Test]
		public void DeserializeSubBlockTest()
		{
			// Sub-blocks appear in three forms, and all must parse alike: on their own lines, with
			// content on the '{' line, and with '}' and the next '{' on one line. A blank line
			// inside the first sub-block is skipped.
			string testString = Environment.NewLine +
				"\t\tmap $lightmap" + Environment.NewLine +
				"\t\t{" + Environment.NewLine +
				"" + Environment.NewLine +
				"\t\t\tmap models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\t\t\tblendFunc GL_DST_COLOR GL_ZERO    " + Environment.NewLine +
				"\t\t\trgbGen identity" + Environment.NewLine +
				"\t\t}" + Environment.NewLine +
				"\t\t{\t\t\tmap models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\t\t\tblendfunc GL_ONE GL_ONE" + Environment.NewLine +
				"\t\t}\t\t{\t\t\tmap models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\t\t\tblendFunc GL_DST_COLOR GL_ZERO    " + Environment.NewLine +
				"\t\t\trgbGen identity\t\t}" + Environment.NewLine +
				"\t\trgbGen identity" + Environment.NewLine +
				"\t}";

			StringReader stringReader = new StringReader(testString);
			ShaderSerializer serializer = new ShaderSerializer();
			ShaderBlock block = serializer.DeserializeBlock(stringReader);

			// Members and sub-blocks are counted apart, so the rgbGen after the sub-blocks is
			// member 1 of the outer block.
			Assert.AreEqual(2, block.Members.Count);
			Assert.AreEqual("map", block.Members[0].Name);
			Assert.AreEqual("$lightmap", block.Members[0].Value);
			Assert.AreEqual("rgbGen", block.Members[1].Name);
			Assert.AreEqual("identity", block.Members[1].Value);
			Assert.AreEqual(3, block.SubBlocks.Count);
			Assert.AreEqual("map", block.SubBlocks[0].Members[0].Name);
			Assert.AreEqual("models/mapobjects/urbanterror/lamp/glass.tga", block.SubBlocks[0].Members[0].Value);
			Assert.AreEqual("blendFunc", block.SubBlocks[0].Members[1].Name);
			Assert.AreEqual("GL_DST_COLOR GL_ZERO", block.SubBlocks[0].Members[1].Value);
			Assert.AreEqual("rgbGen", block.SubBlocks[0].Members[2].Name);
			Assert.AreEqual("identity", block.SubBlocks[0].Members[2].Value);
			Assert.AreEqual("map", block.SubBlocks[1].Members[0].Name);
			Assert.AreEqual("models/mapobjects/urbanterror/lamp/glass.tga", block.SubBlocks[1].Members[0].Value);
			// Name case is kept as written: blendfunc here, blendFunc in the other sub-blocks.
			Assert.AreEqual("blendfunc", block.SubBlocks[1].Members[1].Name);
			Assert.AreEqual("GL_ONE GL_ONE", block.SubBlocks[1].Members[1].Value);
			Assert.AreEqual("map", block.SubBlocks[2].Members[0].Name);
			Assert.AreEqual("models/mapobjects/urbanterror/lamp/glass.tga", block.SubBlocks[2].Members[0].Value);
			Assert.AreEqual("blendFunc", block.SubBlocks[2].Members[1].Name);
			Assert.AreEqual("GL_DST_COLOR GL_ZERO", block.SubBlocks[2].Members[1].Value);
			Assert.AreEqual("rgbGen", block.SubBlocks[2].Members[2].Name);
			Assert.AreEqual("identity", block.SubBlocks[2].Members[2].Value);
		}

		[Test]
		public void StandardDeserialize()
		{
			// In two shaders, the brace sits on the name line in one and on the next line in the
			// other. Blank lines, a tab-only line and a // line appear inside the bodies.
			string testString = 
				"textures/abbey2/abbey2_sky {" + Environment.NewLine +
				"\tqer_editorimage textures/mapperone/sn_casa_sky.tga" + Environment.NewLine +
				"\tsurfaceparm sky" + Environment.NewLine +
				"\tsurfaceparm noimpact" + Environment.NewLine +
				"\tsurfaceparm nolightmap" + Environment.NewLine +
				"\tq3map_globaltexture" + Environment.NewLine +
				"\tq3map_lightsubdivide 512" + Environment.NewLine +
				"\tq3map_surfacelight 185" + Environment.NewLine +
				"\tskyparms env/mappertwo/mappertwosky 256 -" + Environment.NewLine +
				"" + Environment.NewLine +
				"}" + Environment.NewLine +
				"" + Environment.NewLine +
				"models/mapobjects/urbanterror/lamp/glass" + Environment.NewLine +
				"{" + Environment.NewLine +
				"\tqer_editorimage models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\tq3map_surfacelight 14000" + Environment.NewLine +
				"\tq3map_lightImage textures/village2/VillageSkyImageLightOrange.jpg" + Environment.NewLine +
				"\t//light 1" + Environment.NewLine +
				"\tsurfaceparm nomarks" + Environment.NewLine +
				"\t" + Environment.NewLine +
				"\t{" + Environment.NewLine +
				"\t\tmap $lightmap" + Environment.NewLine +
				"\t\trgbGen identity" + Environment.NewLine +
				"\t}" + Environment.NewLine +
				"\t{" + Environment.NewLine +
				"\t\tmap models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\t\tblendFunc GL_DST_COLOR GL_ZERO    " + Environment.NewLine +
				"\t\trgbGen identity" + Environment.NewLine +
				"\t}" + Environment.NewLine +
				"\t{" + Environment.NewLine +
				"\t\tmap models/mapobjects/urbanterror/lamp/glass.tga" + Environment.NewLine +
				"\t\tblendfunc GL_ONE GL_ONE" + Environment.NewLine +
				"\t}" + Environment.NewLine +
				"}";

			ShaderSerializer serializer = new ShaderSerializer();
			ShaderCollection shaders = serializer.Deserialize(testString);

			// The sky shader has 8 member lines and no sub-blocks. The glass shader has 4 members,
			// since the //light line drops out, and 3 sub-blocks with 2, 3 and 2 members.
			Assert.AreEqual(2, shaders.Count);
			Assert.AreEqual("textures/abbey2/abbey2_sky", shaders[0].Name);
			Assert.AreEqual(8, shaders[0].MainShaderBlock.Members.Count);
			Assert.AreEqual(0, shaders[0].MainShaderBlock.SubBlocks.Count);
			Assert.AreEqual("models/mapobjects/urbanterror/lamp/glass", shaders[1].Name);
			Assert.AreEqual(4, shaders[1].MainShaderBlock.Members.Count);
			Assert.AreEqual(3, shaders[1].MainShaderBlock.SubBlocks.Count);
			Assert.AreEqual(2, shaders[1].MainShaderBlock.SubBlocks[0].Members.Count);
			Assert.AreEqual(3, shaders[1].MainShaderBlock.SubBlocks[1].Members.Count);
			Assert.AreEqual(2, shaders[1].MainShaderBlock.SubBlocks[2].Members.Count);
		}

		[Test]
		public void DeserializeAnyLineEndings()
		{
			// The same text is parsed with LF, CRLF and a lone CR, so each must count as a line
			// break.
			foreach (string newLine in new string[] { "\n", "\r\n", "\r" })
			{
				// The comment lines before and after the shader must yield no shader, leaving
				// exactly one.
				string testString = "// test shaders" + newLine +
					"textures/test/glow" + newLine +
					"{" + newLine +
					"\tqer_editorimage textures/test/glow.jpg" + newLine +
					"\t{" + newLine +
					"\t\tmap textures/test/glow.jpg" + newLine +
					"\t\tblendFunc GL_DST_COLOR GL_ZERO" + newLine +
					"\t}" + newLine +
					"}" + newLine +
					"// end";

				ShaderCollection shaders = new ShaderSerializer().Deserialize(testString);

				Assert.AreEqual(1, shaders.Count);
				Assert.AreEqual("textures/test/glow", shaders[0].Name);
				Assert.AreEqual(1, shaders[0].MainShaderBlock.Members.Count);
				Assert.AreEqual(2, shaders[0].MainShaderBlock.SubBlocks[0].Members.Count);
				// An exact match here fails if any part of the line ending stays attached to the
				// value.
				Assert.AreEqual("GL_DST_COLOR GL_ZERO", shaders[0].MainShaderBlock.SubBlocks[0].Members[1].Value);
			}
		}
	}
}
