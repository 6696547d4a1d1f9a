/*
 * Finds the baseq3 or etmain content directory for a file path. It checks the file's directory,
 * then, if that directory is a maps folder, its parent, and finally the sibling directories. An
 * empty AssetLocation means nothing matched.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace BSPShoeDomain.Discovery
{
	// Locates the parent or grandparant directory within the 
	// quake3 argument supplied from Windows
	public class ContentDirectoryLocater
	{
		public AssetLocation Locate(string fileName)
		{
			StringCollection gameDirs = new StringCollection();
			gameDirs.AddRange(new string[] {"baseq3", "etmain"});
			
			FileInfo file = new FileInfo(fileName);
			DirectoryInfo directory = file.Directory;

			if (gameDirs.Contains(directory.Name.ToLower()))
				return new AssetLocation(directory.FullName, string.Empty);
			else
			{
				DirectoryInfo gameDir;
				if (directory.Name.ToLower() == "maps")
				{
					gameDir = directory.Parent;
					// A maps folder needs both a parent and a grandparent here; otherwise no
					// location is returned.
					if ((gameDir == null) || (gameDir.Parent == null))
						return new AssetLocation();
				}
				else
				{
					gameDir = directory;
				}
				if (gameDirs.Contains(gameDir.Name.ToLower()))
					return new AssetLocation(gameDir.FullName, string.Empty);

				DirectoryInfo parentDirectory = gameDir.Parent;
				if (parentDirectory == null)
					return new AssetLocation();
				// For example, with q3/mymod/maps/a.bsp, gameDir is mymod. Since mymod is not a
				// game directory, the children of q3 are searched, and a match is returned
				// together with mymod's full path.
				foreach (DirectoryInfo subDirectory in parentDirectory.GetDirectories())
				{
					if (gameDirs.Contains(subDirectory.Name.ToLower()))
						return new AssetLocation(subDirectory.FullName, gameDir.FullName);
				}

				return new AssetLocation();
			}

		
		}
	}
}
