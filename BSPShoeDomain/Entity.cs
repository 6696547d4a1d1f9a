/*
 * Stores an entity's key/value pairs. ClassName reads the "classname" key; a repeated key keeps
 * all its values, and the indexer joins them with commas.
 */
using System.Collections.Specialized;

namespace BSPShoeDomain
{
	public class Entity
	{
		private NameValueCollection _KeyValues = new NameValueCollection();

		public string ClassName
		{
			get
			{
				return _KeyValues["classname"];
			}
		}
		
		public NameValueCollection KeyValues
		{
			get
			{
				return _KeyValues;
			}
		}

		public void AddKeyValue(string key, string value)
		{
			_KeyValues.Add(key, value);
		}
	}
}
