/*
 * Shows, as a three-level tree, which shader files the loaded BSPs use, the shaders taken from
 * each file, and the textures and far boxes each shader refers to. RefreshShaderView rebuilds
 * everything on each call. It gathers every texture that has shader info, groups those textures by
 * the full path of their primary shader file, and sorts the groups. It then makes a node for each
 * file, a child for each shader, and grandchildren for the textures found by running the shader's
 * main block through the extractor visitors. Texture names are resolved against
 * gameAssetInfo.Textures.
 */
using System;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lyquidity.Controls.ExtendedListViews;
using BSPShoeDomain;
using BSPShoeDomain.Shader;
using BSPShoeDomain.Discovery.AssetFile;
using log4net;

namespace BspShoe.Component
{
    /// <summary>
    /// Summary description for ShaderView.
    /// </summary>
    public class ShaderView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Tree list filled by RefreshShaderView: shader files at the top, shaders below them, then
        /// textures and far box nodes.
        /// </summary>
        private TreeListView tlvShaderInfo;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ShaderView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tlvShaderInfo = new TreeListView();
            SuspendLayout();
            // 
            // tlvShaderInfo
            // 
            tlvShaderInfo.BackColor = System.Drawing.SystemColors.Window;
            tlvShaderInfo.ColumnSortColor = System.Drawing.Color.Gainsboro;
            tlvShaderInfo.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
            tlvShaderInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvShaderInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            tlvShaderInfo.GridLineColor = System.Drawing.Color.WhiteSmoke;
            tlvShaderInfo.HeaderMenu = null;
            tlvShaderInfo.ItemHeight = 20;
            tlvShaderInfo.ItemMenu = null;
            tlvShaderInfo.LabelEdit = false;
            tlvShaderInfo.Location = new System.Drawing.Point(0, 0);
            tlvShaderInfo.Name = "tlvShaderInfo";
            tlvShaderInfo.RowSelectColor = System.Drawing.SystemColors.Highlight;
            tlvShaderInfo.RowTrackColor = System.Drawing.Color.WhiteSmoke;
            tlvShaderInfo.ShowLines = true;
            tlvShaderInfo.ShowRootLines = true;
            tlvShaderInfo.Size = new System.Drawing.Size(520, 328);
            tlvShaderInfo.SmallImageList = null;
            tlvShaderInfo.StateImageList = null;
            tlvShaderInfo.TabIndex = 3;
            tlvShaderInfo.Text = "treeListView1";
            // 
            // ShaderView
            // 
            Controls.Add(tlvShaderInfo);
            Name = "ShaderView";
            Size = new System.Drawing.Size(520, 328);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Logger named after the declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Takes textures with shader info from every asset of every BSP in bsps;
        /// gameAssetInfo.Textures is the lookup used to turn texture names found inside shaders
        /// into Texture entries.
        /// </summary>
        public void RefreshShaderView(BSPInfoDictionary bsps, GameAssetInfo gameAssetInfo)
        {
            // Removes nodes from the front one at a time until the tree is empty, so old results
            // never mix with new ones.
            while (this.tlvShaderInfo.Nodes.Count > 0)
            {
                this.tlvShaderInfo.Nodes.RemoveAt(0);
            }
            // Columns are reset on each call so they don't pile up; the first column holds the
            // node text and the next two are filled by sub-items in the order they are added.
            this.tlvShaderInfo.Columns.Clear();
            this.tlvShaderInfo.Columns.Add("", 400, HorizontalAlignment.Left);
            this.tlvShaderInfo.Columns.Add("Pure", 35, HorizontalAlignment.Center);
            this.tlvShaderInfo.Columns.Add("Full Location", 400, HorizontalAlignment.Left);


            // Maps a shader file's full path to its ShaderFileContainer, so a file used by several
            // BSPs or textures yields one top-level node.
            Hashtable ht = new Hashtable();

            foreach (BSPInfo bInfo in bsps.Values())
            {
                foreach (IGameAsset gAsset in bInfo.Bsp.AllAssets.Values)
                {
                    // Assets that are not Texture give null from the as-cast and are skipped, as
                    // are textures without ShaderInfo.
                    Texture tAsset = gAsset as Texture;
                    if (tAsset != null)
                    {
                        if (tAsset.ShaderInfo != null)
                        {
                            string fileKey = tAsset.ShaderInfo.PrimaryAssetFile.FullName;
                            string fileName = tAsset.ShaderInfo.PrimaryAssetFile.Name;
                            // The first texture seen for a file creates its container; later ones
                            // are added only if the container does not yet list that name.
                            if (ht.ContainsKey(fileKey))
                            {
                                ShaderFileContainer sfc = (ShaderFileContainer)ht[fileKey];
                                if (!sfc.UsedShaders.Contains(gAsset.Name))
                                {
                                    sfc.UsedShaders.Add(gAsset);
                                }
                            }
                            else
                            {
                                ShaderFileContainer sfc = new ShaderFileContainer(tAsset.ShaderInfo.PrimaryAssetFile, fileKey, fileName);
                                sfc.UsedShaders.Add(gAsset);
                                ht.Add(fileKey, sfc);
                            }
                        }
                    }
                }
            }
            ArrayList sortedFileList = new ArrayList(ht.Values);
            // ArrayList.Sort orders the containers by ShaderFileContainer's own comparison and
            // throws InvalidOperationException if it has none.
            sortedFileList.Sort();
            TreeListNode listFileNode = null;
            foreach (ShaderFileContainer sfc in sortedFileList)
            {
                listFileNode = new TreeListNode();
                string shortName = sfc.ShaderFileShortName;

                // For example, a file with three used shaders shows as its short name followed by
                // " (3)".
                listFileNode.Text = shortName + String.Format(" ({0})", sfc.UsedShaders.Count);
                // Sub-items go in column order: the Pure marker, then the full location.
                listFileNode.SubItems.Add(PureAssetDisplayChar(sfc.ShaderFile));
                listFileNode.SubItems.Add(sfc.ShaderFileName);

                this.tlvShaderInfo.Nodes.Add(listFileNode);

                foreach (Texture tAsset in sfc.UsedShaders.Values)
                {
                    TreeListNode listShaderNode = new TreeListNode();
                    listShaderNode.Text = tAsset.Name;
                    listFileNode.Nodes.Add(listShaderNode);

                    ShaderTextureExtractor stx = new ShaderTextureExtractor();
                    // The extractor visits the shader's main block, and Textures then resolves the
                    // names it collected against the game's texture dictionary.
                    tAsset.ShaderInfo.Shader.MainShaderBlock.Accept(stx);
                    TextureDictionary td = stx.Textures(gameAssetInfo.Textures);

                    foreach (Texture tdAsset in td.Values())
                    {
                        TreeListNode listTextureNode = new TreeListNode();
                        listTextureNode.Text = tdAsset.Name;
                        // A texture with no AssetFile gets no Pure or location cells and is drawn
                        // in dark red, so it stands out in the list.
                        if (tdAsset.AssetFile != null)
                        {
                            listTextureNode.SubItems.Add(PureAssetDisplayChar(tdAsset.AssetFile));
                            listTextureNode.SubItems.Add(tdAsset.PrimaryAssetFile.FullName);
                        }
                        else
                        {
                            listTextureNode.ForeColor = ColorTranslator.FromHtml("#890000");
                        }

                        listShaderNode.Nodes.Add(listTextureNode);
                    }

                    // Far boxes are found by a second visitor. When one is present, a node named
                    // after it goes under the shader, and its resolved textures go under that
                    // node, using the same dark-red rule.
                    ShaderFarBoxExtractor sfb = new ShaderFarBoxExtractor();
                    tAsset.ShaderInfo.Shader.MainShaderBlock.Accept(sfb);
                    if (sfb.HasFarBox)
                    {
                        TreeListNode farBoxNode = new TreeListNode();
                        farBoxNode.Text = sfb.FarBoxName;
                        listShaderNode.Nodes.Add(farBoxNode);

                        TextureDictionary farboxTextures = sfb.FarboxTextures(gameAssetInfo.Textures);

                        foreach (Texture tfbAsset in farboxTextures.Values())
                        {
                            TreeListNode listTextureNode = new TreeListNode();
                            listTextureNode.Text = tfbAsset.Name;
                            if (tfbAsset.AssetFile != null)
                            {
                                listTextureNode.SubItems.Add(PureAssetDisplayChar(tfbAsset.AssetFile));
                                listTextureNode.SubItems.Add(tfbAsset.AssetFile.FullName);
                            }
                            else
                            {
                                listTextureNode.ForeColor = ColorTranslator.FromHtml("#890000");
                            }

                            farBoxNode.Nodes.Add(listTextureNode);
                        }
                    }
                }
            }

            // Repaints once after all nodes are in place.
            this.tlvShaderInfo.Refresh();
        }

        /// <summary>
        /// Gives "*" for the Pure column when the file's access is Full, and an empty string for
        /// any other access value.
        /// </summary>
        private string PureAssetDisplayChar(IAssetFile assetFile)
        {
            if (assetFile.AssetAccess == BSPShoeDomain.Discovery.AssetAccess.Full)
            {
                return "*";
            }
            else
            {
                return "";
            }
        }
    }
}
