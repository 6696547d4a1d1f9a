/*
 * Keeps a block's key/value pairs as a typed list in the order they were added; repeated names
 * stay as separate entries and are not merged.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
		public class NameValuePairCollection : CollectionBase
	{

		public NameValuePair this[int i]
		{
			get { return (NameValuePair) List[i]; }
			set { List[i] = value; }
		}

		public void Add(string name, string value)
		{
			NameValuePair nvp = new NameValuePair(name, value);
			this.List.Add(nvp);
		}

		public void Add(NameValuePair nvp)
		{
			this.List.Add(nvp);
		}
	}
}
