/*
 * Typed list of Entity objects. Contains tests one key's value with ordinal string equality, so an
 * entity lacking the key matches a null value.
 */
using System.Collections;

namespace BSPShoeDomain
{
	public class EntityCollection : CollectionBase
	{
		public Entity this[int i]
		{
			get
			{
				return (Entity)List[i];
			}
			set
			{
				List[i] = value;
			}
		}

		public bool Contains(string key, string value)
		{
			foreach (Entity entity in List)
			{
				if (entity.KeyValues[key] == value)
				{
					return true;
				}
			}

			return false;
		}

		public void Add(Entity entity)
		{
			List.Add(entity);
		}

		public void AddRange(EntityCollection entities)
		{
			InnerList.AddRange(entities);
		}
	}
}
