/*
 * Holds one shader file, its full and short names, and the dictionary of shaders used from that
 * file, and makes containers sortable by full file name.
 */
using System;
using BSPShoeDomain;
using BSPShoeDomain.Discovery.AssetFile;

namespace BspShoe.Component
{
    /// <summary></summary>
	public class ShaderFileContainer : IComparable
    {
        private string _shaderFileName;
        private string _shaderFileShortName;
        private IAssetFile _shaderFile;
        /// <summary>
        /// Created empty and handed out by reference through UsedShaders, so callers fill it in
        /// place.
        /// </summary>
        private GameAssetDictionary _usedShaders = new GameAssetDictionary();

        public ShaderFileContainer(IAssetFile shaderFile, string shaderFileName, string shaderFileShortName)
        {
            this._shaderFile = shaderFile;
            this._shaderFileName = shaderFileName;
            this._shaderFileShortName = shaderFileShortName;
        }

        /// <summary></summary>
        public string ShaderFileName
        {
            get { return _shaderFileName; }
        }

        /// <summary></summary>
        public string ShaderFileShortName
        {
            get { return _shaderFileShortName; }
        }

        /// <summary></summary>
        public IAssetFile ShaderFile
        {
            get { return _shaderFile; }
        }

        /// <summary></summary>
        public GameAssetDictionary UsedShaders
        {
            get { return _usedShaders; }
        }

        /// <summary></summary>
        /// <param name="obj">object to compare to this object</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            ShaderFileContainer sfc = obj as ShaderFileContainer;
            // Uses string.CompareTo on the full names, which is culture-sensitive, so a sorted
            // list orders containers alphabetically by shader file name.
            return this.ShaderFileName.CompareTo(sfc.ShaderFileName);
        }
    }
}
