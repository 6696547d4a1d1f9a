/*
 * Holds one key and its value as parsed from a shader block line; both strings stay editable after
 * construction.
 */
namespace BSPShoeDomain.Shader
{
	public class NameValuePair
	{
		public NameValuePair(string name, string value)
		{
			this._Name = name;
			this._Value = value;
		}

		private string _Name;
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		private string _Value;
		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
	}
}
