/*
 * Typed list of IDiscoverer objects that compares equal to another list holding equal items in the
 * same order.
 */
using System.Collections;

namespace BSPShoeDomain.Discovery
{
	public class DiscovererCollection : CollectionBase
	{
		public IDiscoverer this[int index]
		{
			get { return (IDiscoverer) List[index]; }
			set {	List[index] = value; }
		}
		public void Add(IDiscoverer discoverer)
		{
			List.Add(discoverer);
		}

		/// <summary>
		/// Appends straight to InnerList, bypassing the List wrapper's insert hooks.
		/// </summary>
		public void AddRange(DiscovererCollection discoverers)
		{ InnerList.AddRange(discoverers);	}

		/// <summary>
		/// Equality needs the same count and each pair at the same index to be Equals, so order
		/// matters.
		/// </summary>
		public override bool Equals(object obj)
		{
			DiscovererCollection discoverers = obj as DiscovererCollection;
			if (discoverers == null)
				return false;
			if (discoverers.Count != List.Count)
				return false;

			for (int i = 0; i < discoverers.Count; i++)
			{
				if (!this[i].Equals(discoverers[i]))
					return false;
			}

			return true;
		}
	}
}
