/*
 * Orders IGameAsset objects by ShortName with culture-sensitive string.CompareTo; null or
 * non-asset arguments throw NullReferenceException.
 */
using System;
using System.Collections;

namespace BSPShoeDomain.Comparer
{
	public class GameAssetShortNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			IGameAsset xAsset = x as IGameAsset;
			IGameAsset yAsset = y as IGameAsset;

			return xAsset.ShortName.CompareTo(yAsset.ShortName);
		}
	}
}
