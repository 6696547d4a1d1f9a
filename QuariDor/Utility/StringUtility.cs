/*
 * String helpers: ScanUntil tries every query at each index from startPosition and returns the
 * first index where one matches, and CollapseSpaces shrinks runs of spaces.
 */
using System;
using System.Text.RegularExpressions;

namespace QuariDor.Utility
{
	/// <summary>
	/// This is a strings utility class designed to make dealing with
	///		string comparisons against single chars
	/// </summary>
	public class StringUtility
	{
		public static int ScanUntil(string domain, int startPosition, string[] queries)
		{
			// A start equal to the length skips the loop and also gives -1; an empty query matches
			// at the first index scanned.
			if (startPosition > domain.Length)
			{
				return -1;
			}
			for(int i=startPosition; i<domain.Length; i++)
			{
				for(int i2=0; i2<queries.Length; i2++)
				{
					if (DoesStringMatchAtPosition(domain, queries[i2], i))
					{
						return i;
					}
				}
			}
			return -1;

		}
		private static bool DoesStringMatchAtPosition(string domain, string query, int position)
		{
			// Keeps Substring from running past the end when too few chars remain.
			if (domain.Length - position < query.Length)
			{
				return false;
			}
			return query.Equals(domain.Substring(position, query.Length));
		}
		public static String CollapseSpaces(String stringToCollapse)
		{
			return Regex.Replace(stringToCollapse, " {2,}", " ");
		}

	}
}
