/*
 * Turns entity text into Entity objects using three regular expressions. Each brace block that
 * contains no further opening brace becomes one entity, and each quoted "key" "value" line inside
 * it becomes a key/value pair on that entity.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace BSPShoeDomain.EntitySerialization 
{
	public class EntityFormater
	{
		public EntityFormater() 
		{
		}

		public Entity [] Deserialize(string entityString) 
		{
			Regex discoverEntities = new Regex ("{[^{]*}");
			// The key must be word characters only, and because "." does not match a newline, the
			// value runs to the last quote on the same line.
			Regex discoverEntitiesKeyValues = new Regex("\"\\w+\"\\s+\".+\"");
			Regex discoverKeyValue = new Regex("\".*?\"");
			
			ArrayList entities = new ArrayList();
			
			Entity entity;

			MatchCollection entityMatches = discoverEntities.Matches(entityString);
				
			foreach (Match entityMatch in entityMatches) 
			{
				MatchCollection keyValueMatches = discoverEntitiesKeyValues.Matches(entityMatch.Value);
			
				entity = new Entity();
								
				foreach (Match keyValueMatch in keyValueMatches) 
				{
					MatchCollection pairMatches = discoverKeyValue.Matches(keyValueMatch.Value);
					
					// The lazy quoted-string pattern yields the key first and the value second.
					string key = pairMatches[0].Value;
					string val = pairMatches[1].Value;

					key = key.Trim('"');
					// Leading slashes are dropped from values, so "/sound/x.wav" is stored as
					// "sound/x.wav".
					val = val.Trim('"').TrimStart('/');

					entity.AddKeyValue(key,val);
				}
				
				entities.Add(entity);
			}
			return (Entity [])entities.ToArray(typeof(Entity));
		}
	}
}
