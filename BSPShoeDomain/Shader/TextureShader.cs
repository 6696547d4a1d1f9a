/*
 * Names one parsed shader and holds its top-level block; the name is fixed at construction, while
 * MainShaderBlock is assigned afterwards.
 */
namespace BSPShoeDomain.Shader
{

	public class TextureShader
	{
		private string _Name;
		public string Name
		{
			get { return _Name; }
		}
		
		public string ShortName
		{
			get
			{
				// "textures/sky/night" gives "night"; a name without '/' is returned whole.
				if (Name.LastIndexOf(@"/") != -1)
				{
					return Name.Substring(Name.LastIndexOf(@"/")+1);
				}
				else
				{
					return Name;
				}
			}
		}

		public TextureShader(string name)
		{
			_Name = name;
		}

		private ShaderBlock _MainShaderBlock;
		public ShaderBlock MainShaderBlock
		{
			get { return _MainShaderBlock; }
			set { _MainShaderBlock = value; }
		}
	}
}
