/*
 * Keeps BSPInfo objects keyed by their asset file's full name; Add throws on a repeated full name,
 * while the indexer setter replaces the entry.
 */
using System;
using System.Collections;
using BspShoe;

namespace BspShoe
{
	
	public class BSPInfoDictionary : DictionaryBase
	{
		public BSPInfo this[string bspFileName]
		{
			get
			{
				return (BSPInfo)Dictionary[bspFileName];
			}
			set
			{
				Dictionary[bspFileName] = value;
			}
		}

		public void Add(BSPInfo bspInfo)
		{
			Dictionary.Add(bspInfo.AssetFile.FullName, bspInfo);
		}

		public bool Contains(string bspFileName)
		{
			return (Dictionary.Contains(bspFileName));
		}

		public ICollection Values()
		{
			return Dictionary.Values;
		}
	}
}
