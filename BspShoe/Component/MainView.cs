/*
 * Shows, in a tree list, the sounds and textures referenced by every loaded BSP file, with a Pure
 * column and a Full Location column. RefreshMainView rebuilds the whole tree each time it is
 * called. It gathers unique assets across all BSPs, drops those rejected by the missing and impure
 * checkboxes, sorts them with the comparer picked in the sort combo, and then builds a Sounds
 * branch and a Textures branch. Textures that come from a shader are expanded into the shader
 * file, the textures its stages use and any far box textures. The checkboxes and the sort combo
 * all re-run RefreshMainView with Global.Bsps and cached asset info, while Ctrl+C or the context
 * menu copies the selected row as tab-separated text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using Lyquidity.Controls.ExtendedListViews;
using log4net;

using Discovery    = BSPShoeDomain.Discovery;
using Q3Shaders    = BSPShoeDomain.Shader;
using Q3Sound      = BSPShoeDomain.Sound;
using Q3Texture    = BSPShoeDomain.Texture;

namespace BspShoe.Component
{
    /// <summary>
    /// Summary description for MainView.
    /// </summary>
    public class MainView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Tree list whose three columns are set up in RefreshMainView; each row's subitems must be
        /// added in column order, Pure then Full Location.
        /// </summary>
        private Lyquidity.Controls.ExtendedListViews.TreeListView tlvBSPInfo;
        private System.Windows.Forms.ContextMenu ctmAssetTree;
        /// <summary>
        /// Starts disabled and is enabled only while a tree row is selected, see
        /// tlvBSPInfo_SelectedItemChanged.
        /// </summary>
        private System.Windows.Forms.MenuItem ctmCopy;
        /// <summary>
        /// Drop-down list whose selected text is matched against the sort-order strings below to
        /// pick the asset comparer.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSortOrder;
        private System.Windows.Forms.CheckBox chkOnlyMissing;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.CheckBox chkOnlyImpure;

        /// <summary></summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
            new System.Diagnostics.StackTrace(false).GetFrame(0).GetMethod().DeclaringType);

        // Various text strings used only in this file
        private static readonly string     _SortOrder_Q3LoadOrder = "Quake Load Order";
        /// <summary>
        /// These strings serve both as combo items and as the keys compared in AssetComparer, so a
        /// single constant keeps the two in step.
        /// </summary>
        private static readonly string     _SortOrder_RelativeName = "Relative Name";
        private static readonly string     _SortOrder_ShortName = "Short Name";

        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for that before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlvBSPInfo = new Lyquidity.Controls.ExtendedListViews.TreeListView();
            this.ctmAssetTree = new System.Windows.Forms.ContextMenu();
            this.ctmCopy = new System.Windows.Forms.MenuItem();
            this.lblSort = new System.Windows.Forms.Label();
            this.cmbSortOrder = new System.Windows.Forms.ComboBox();
            this.chkOnlyMissing = new System.Windows.Forms.CheckBox();
            this.chkOnlyImpure = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tlvBSPInfo
            // 
            this.tlvBSPInfo.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.tlvBSPInfo.BackColor = System.Drawing.SystemColors.Window;
            this.tlvBSPInfo.ColumnSortColor = System.Drawing.Color.Gainsboro;
            this.tlvBSPInfo.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
            this.tlvBSPInfo.ContextMenu = this.ctmAssetTree;
            this.tlvBSPInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tlvBSPInfo.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.tlvBSPInfo.HeaderMenu = null;
            this.tlvBSPInfo.ItemHeight = 20;
            this.tlvBSPInfo.ItemMenu = null;
            this.tlvBSPInfo.LabelEdit = false;
            this.tlvBSPInfo.Location = new System.Drawing.Point(0, 32);
            this.tlvBSPInfo.Name = "tlvBSPInfo";
            this.tlvBSPInfo.RowSelectColor = System.Drawing.SystemColors.Highlight;
            this.tlvBSPInfo.RowTrackColor = System.Drawing.Color.WhiteSmoke;
            this.tlvBSPInfo.ShowLines = true;
            this.tlvBSPInfo.ShowRootLines = true;
            this.tlvBSPInfo.Size = new System.Drawing.Size(560, 280);
            this.tlvBSPInfo.SmallImageList = null;
            this.tlvBSPInfo.StateImageList = null;
            this.tlvBSPInfo.TabIndex = 1;
            this.tlvBSPInfo.Text = "treeListView1";
            this.tlvBSPInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tlvBSPInfo_KeyDown);
            this.tlvBSPInfo.SelectedItemChanged += new System.EventHandler(this.tlvBSPInfo_SelectedItemChanged);
            // 
            // ctmAssetTree
            // 
            this.ctmAssetTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.ctmCopy});
            // 
            // ctmCopy
            // 
            this.ctmCopy.Enabled = false;
            this.ctmCopy.Index = 0;
            this.ctmCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.ctmCopy.Text = "&Copy";
            this.ctmCopy.Click += new System.EventHandler(this.ctmCopy_Click);
            // 
            // lblSort
            // 
            this.lblSort.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.lblSort.Location = new System.Drawing.Point(360, 8);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(48, 16);
            this.lblSort.TabIndex = 2;
            this.lblSort.Text = "Sorting:";
            // 
            // cmbSortOrder
            // 
            this.cmbSortOrder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cmbSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortOrder.Location = new System.Drawing.Point(424, 6);
            this.cmbSortOrder.Name = "cmbSortOrder";
            this.cmbSortOrder.Size = new System.Drawing.Size(136, 21);
            this.cmbSortOrder.TabIndex = 3;
            this.cmbSortOrder.SelectedIndexChanged += new System.EventHandler(this.cmbSortOrder_SelectedIndexChanged);
            // 
            // chkOnlyMissing
            // 
            this.chkOnlyMissing.Location = new System.Drawing.Point(8, 8);
            this.chkOnlyMissing.Name = "chkOnlyMissing";
            this.chkOnlyMissing.Size = new System.Drawing.Size(120, 16);
            this.chkOnlyMissing.TabIndex = 4;
            this.chkOnlyMissing.Text = "Only Show Missing";
            this.chkOnlyMissing.CheckedChanged += new System.EventHandler(this.chkOnlyMissing_CheckedChanged);
            // 
            // chkOnlyImpure
            // 
            this.chkOnlyImpure.Location = new System.Drawing.Point(136, 8);
            this.chkOnlyImpure.Name = "chkOnlyImpure";
            this.chkOnlyImpure.Size = new System.Drawing.Size(120, 16);
            this.chkOnlyImpure.TabIndex = 5;
            this.chkOnlyImpure.Text = "Only Show Impure";
            this.chkOnlyImpure.CheckedChanged += new System.EventHandler(this.chkOnlyImpure_CheckedChanged);
            // 
            // MainView
            // 
            this.Controls.Add(this.chkOnlyImpure);
            this.Controls.Add(this.chkOnlyMissing);
            this.Controls.Add(this.cmbSortOrder);
            this.Controls.Add(this.lblSort);
            this.Controls.Add(this.tlvBSPInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "MainView";
            this.Size = new System.Drawing.Size(560, 312);
            this.Load += new System.EventHandler(this.MainView_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private helper methods

        /// <summary>Property, returns the current sort order</summary>
        private string SortOrder
        {
            get
            {
                // With a DropDownList style this is the selected item's text; before MainView_Load
                // fills the list it is empty.
                return cmbSortOrder.Text;
            }
        }

        /// <summary>Property, returns an instance of the asset comparer based on current sort</summary>
        private System.Collections.IComparer AssetComparer
        {
            get
            {
                // Any text that matches none of the three constants, such as the empty text before
                // load, yields null, and ArrayList.Sort with a null comparer falls back to each
                // element's own IComparable ordering.
                if (this.SortOrder == _SortOrder_RelativeName)
                    return new BSPShoeDomain.Comparer.GameAssetRelativeNameComparer();
                else if (this.SortOrder == _SortOrder_ShortName)
                    return new BSPShoeDomain.Comparer.GameAssetShortNameComparer();
                else if (this.SortOrder == _SortOrder_Q3LoadOrder)
                    return new BSPShoeDomain.GameAssetLocationComparer();
                else
                    return null;
            }
        }

        #endregion Private helper methods

        #region Form event handlers

        /// <summary>Process the form load event</summary>
        /// <param name="sender">System-provided reference to the object that raised the event</param>
        /// <param name="e">System-provided event arguments</param>
        private void MainView_Load(object sender, System.EventArgs e)
        {
            // Clearing first keeps a repeated Load from adding the three entries twice.
            this.cmbSortOrder.Items.Clear();
            this.cmbSortOrder.Items.Add(_SortOrder_Q3LoadOrder);
            this.cmbSortOrder.Items.Add(_SortOrder_RelativeName);
            this.cmbSortOrder.Items.Add(_SortOrder_ShortName);
            // Index 1 is Relative Name, the default order; setting it raises SelectedIndexChanged,
            // which performs the first RefreshMainView.
            this.cmbSortOrder.SelectedIndex = 1;
        }

        #endregion Form event handlers

        #region Update display data

        /// <summary>Updates the BSP tree display with the current data</summary>
        /// <param name="bsps"> Provides the dictionary of BSP Files with corresponding information.</param>
        /// <param name="gameAssetInfo">Provides access to all asset information in the system.</param>
        public void RefreshMainView(BSPInfoDictionary bsps, BSPShoeDomain.GameAssetInfo gameAssetInfo)
        {
            // Nodes are cleared before the empty check, so an empty BSP set leaves an empty tree
            // but keeps the previous columns.
            tlvBSPInfo.Nodes.Clear();

            if ( bsps.Count == 0 )
                return;

            tlvBSPInfo.Columns.Clear();
            // The unnamed first column holds each node's own text; the two columns after it are
            // filled from SubItems in order.
            tlvBSPInfo.Columns.Add("", 400, HorizontalAlignment.Left);
            tlvBSPInfo.Columns.Add("Pure", 35, HorizontalAlignment.Center);
            tlvBSPInfo.Columns.Add("Full Location", 400, HorizontalAlignment.Left);

            // Read once so that the sounds and the textures are sorted with the same comparer.
            IComparer assetComparer = this.AssetComparer;

            // Get the complete set of textures in the system that correspond to any BSP file that is currently loaded.
            BSPShoeDomain.GameAssetDictionary uniqueTextures = new BSPShoeDomain.GameAssetDictionary();
            BSPShoeDomain.GameAssetDictionary uniqueSounds = new BSPShoeDomain.GameAssetDictionary();

            // Go through each BSP file loaded and add unique textures and sounds to dictionaries
            foreach (BSPInfo bspInfo in bsps.Values())
            {
                // Assets are merged across all BSPs; the first asset seen under a given name is
                // the one kept.
                foreach (BSPShoeDomain.IGameAsset gameAsset in bspInfo.Bsp.AllAssets.Values)
                {
                    // The two filters combine, so with both boxes ticked an asset must be both
                    // missing and impure to be listed.
                    if (chkOnlyMissing.Checked && !DoesAssetHaveMissingFile(gameAsset, gameAssetInfo))
                        continue;
                    if (chkOnlyImpure.Checked && !DoesAssetHaveImpureFile(gameAsset, gameAssetInfo))
                        continue;

                    // Only textures and sounds are collected; any other asset type is dropped
                    // here.
                    Q3Texture assetTexture = gameAsset as Q3Texture;
                    // Deduplication is by Name, so two maps that use the same texture give a
                    // single row.
                    if (assetTexture != null && !uniqueTextures.Contains(assetTexture.Name))
                        uniqueTextures.Add(assetTexture);
                    Q3Sound assetSound = gameAsset as Q3Sound;
                    if (assetSound != null && !uniqueSounds.Contains(assetSound.Name))
                        uniqueSounds.Add(assetSound);
                }
            }

            // Sounds
            ArrayList gameAssets = new ArrayList(uniqueSounds.Values);
            gameAssets.Sort(assetComparer);

            TreeListNode soundTopNode = new TreeListNode();
            // The count reflects the list after filtering and deduplication, for example "Sounds
            // (12)".
            soundTopNode.Text = "Sounds (" + gameAssets.Count.ToString() + ")";
            tlvBSPInfo.Nodes.Add(soundTopNode);

            foreach (BSPShoeDomain.IGameAsset gameAsset in gameAssets)
            {
                Q3Sound sound = (Q3Sound)gameAsset;
                TreeListNode node = new TreeListNode();
                // The number in brackets is how many sound entities refer to this sound.
                node.Text = sound.Name + " (" + sound.SoundEntities.Count + ")";
                if (sound.AssetFile != null)
                {
                    node.SubItems.Add(PureAssetDisplayChar(sound.AssetFile));
                    node.SubItems.Add(sound.AssetFile.FullName);
                }
                else
                {
                    // A sound with no file is drawn dark red, and it still gets two empty subitems
                    // so that the columns line up.
                    node.ForeColor = ColorTranslator.FromHtml("#890000");
                    node.SubItems.Add(string.Empty);
                    node.SubItems.Add(string.Empty);
                }
                soundTopNode.Nodes.Add(node);
            }

            // Textures
            gameAssets = new ArrayList(uniqueTextures.Values);
            gameAssets.Sort(assetComparer);

            TreeListNode textureTopNode = new TreeListNode();
            textureTopNode.Text = "Textures (" + gameAssets.Count.ToString() + ")";
            tlvBSPInfo.Nodes.Add(textureTopNode);
            
            foreach (BSPShoeDomain.IGameAsset gameAsset in gameAssets)
            {
                Q3Texture texture = (Q3Texture)gameAsset;
                TreeListNode node = new TreeListNode();
                node.Text = texture.Name;

                // There are three cases: a file found gives a normal row; no file but a shader
                // gives a green row with child nodes; neither gives a dark red missing row.
                if (texture.AssetFile != null)
                {
                    node.SubItems.Add(PureAssetDisplayChar(texture.AssetFile));
                    node.SubItems.Add(texture.AssetFile.FullName);
                }
                else if (texture.ShaderInfo != null)
                {
                    node.ForeColor = ColorTranslator.FromHtml("#2F7600");
                    node.SubItems.Add(string.Empty);
                    node.SubItems.Add(string.Empty);
                    TreeListNode shaderNode = new TreeListNode();
                    shaderNode.ForeColor = ColorTranslator.FromHtml("#030076");
                    // When the shader's own file is unknown, the shader node is added with no text
                    // and no subitems.
                    if (texture.ShaderInfo.AssetFile != null)
                    {
                        shaderNode.Text = texture.ShaderInfo.AssetFile.RelativeName;
                        shaderNode.SubItems.Add(PureAssetDisplayChar(texture.ShaderInfo.AssetFile));
                        shaderNode.SubItems.Add(texture.ShaderInfo.AssetFile.FullName);
                    }
                    node.Nodes.Add(shaderNode);

                    // The extractor is a visitor: Accept walks the shader's main block, and
                    // Textures then resolves the texture names it collected against the full
                    // texture set in gameAssetInfo.
                    Q3Shaders.ShaderTextureExtractor textureExtractor = new Q3Shaders.ShaderTextureExtractor();
                    texture.ShaderInfo.Shader.MainShaderBlock.Accept(textureExtractor);

                    BSPShoeDomain.TextureDictionary textureDictionary = textureExtractor.Textures(gameAssetInfo.Textures);
                    foreach (Q3Texture shaderTexture in textureDictionary.Values())
                    {
                        TreeListNode shaderTextureNode = new TreeListNode();
                        shaderTextureNode.Text = shaderTexture.Name;
                        if (shaderTexture.AssetFile != null)
                        {
                            shaderTextureNode.SubItems.Add(PureAssetDisplayChar(shaderTexture.AssetFile));
                            shaderTextureNode.SubItems.Add(shaderTexture.PrimaryAssetFile.FullName);
                        }
                        else
                            shaderTextureNode.ForeColor = ColorTranslator.FromHtml("#890000");
                        node.Nodes.Add(shaderTextureNode);
                    }

                    // A second visitor pass looks for a far box; when one is present its name
                    // becomes a child node, and the box textures go beneath it.
                    Q3Shaders.ShaderFarBoxExtractor shaderFarBoxExtractor = new Q3Shaders.ShaderFarBoxExtractor();
                    texture.ShaderInfo.Shader.MainShaderBlock.Accept(shaderFarBoxExtractor);
                    if (shaderFarBoxExtractor.HasFarBox)
                    {
                        TreeListNode shaderFarboxNode = new TreeListNode();
                        shaderFarboxNode.Text = shaderFarBoxExtractor.FarBoxName;
                        node.Nodes.Add(shaderFarboxNode);
                        BSPShoeDomain.TextureDictionary boxTextures = shaderFarBoxExtractor.FarboxTextures(gameAssetInfo.Textures);
                        foreach (Q3Texture shaderTexture in boxTextures.Values())
                        {
                            TreeListNode boxTreeNode = new TreeListNode();
                            boxTreeNode.Text = shaderTexture.Name;
                            if (shaderTexture.AssetFile != null)
                            {
                                boxTreeNode.UseItemStyleForSubItems = true;
                                boxTreeNode.SubItems.Add(PureAssetDisplayChar(shaderTexture.AssetFile));
                                boxTreeNode.SubItems.Add(shaderTexture.AssetFile.FullName);
                            }
                            else
                                boxTreeNode.ForeColor = ColorTranslator.FromHtml("#890000");
                            shaderFarboxNode.Nodes.Add(boxTreeNode);
                        }
                   }
                }
                else
                {
                    node.ForeColor = ColorTranslator.FromHtml("#890000");
                    node.SubItems.Add(string.Empty);
                    node.SubItems.Add(string.Empty);
                }
                textureTopNode.Nodes.Add(node);
            }

            // Only the Textures branch is expanded; the Sounds branch stays collapsed.
            if (!textureTopNode.IsExpanded)
                textureTopNode.Expand();

            tlvBSPInfo.Refresh();
        }

        /// <summary>
        /// An ordinary asset counts as missing when it has no primary file. A shader texture is
        /// judged only by its sub-assets, so a shader with three stage textures, one of them
        /// unfound, returns true.
        /// </summary>
        private bool DoesAssetHaveMissingFile(BSPShoeDomain.IGameAsset gameAsset, BSPShoeDomain.GameAssetInfo gameAssetInfo)
        {
            // Shader textures are exempt here because their image comes through the shader rather
            // than through a file of their own.
            if (!gameAsset.IsShaderTexture && (gameAsset.PrimaryAssetFile == null))
                return true;

            // Get associated textures
            BSPShoeDomain.GameAssetCollection associatedTextures = gameAsset.SubGameAssets(gameAssetInfo);
            foreach (BSPShoeDomain.IGameAsset associatedTexture in associatedTextures)
            {
                if (associatedTexture.PrimaryAssetFile == null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape as DoesAssetHaveMissingFile, but the test is a file with Development access.
        /// Assets with no file are never reported as impure here.
        /// </summary>
        private bool DoesAssetHaveImpureFile(BSPShoeDomain.IGameAsset gameAsset, BSPShoeDomain.GameAssetInfo gameAssetInfo)
        {
            if (!gameAsset.IsShaderTexture && (gameAsset.PrimaryAssetFile != null) && (gameAsset.PrimaryAssetFile.AssetAccess == Discovery.AssetAccess.Development))
                return true;

            // Get associated textures
            BSPShoeDomain.GameAssetCollection associatedTextures = gameAsset.SubGameAssets(gameAssetInfo);
            foreach (BSPShoeDomain.IGameAsset associatedTexture in associatedTextures)
            {
                if ((associatedTexture.PrimaryAssetFile != null) && (associatedTexture.PrimaryAssetFile.AssetAccess == Discovery.AssetAccess.Development))
                    return true;
            }
            return false;
        }

        /// <summary>Copies the currently selected line to the clipboard</summary>
        private void CopyAssetLine()
        {
            // With nothing selected the clipboard is left untouched.
            if (tlvBSPInfo.SelectedNodes.Count == 0)
                return;

            // Only the first selected node is copied, even when several are selected.
            TreeListNode lineToCopy = tlvBSPInfo.SelectedNodes[0];
            string lineString = lineToCopy.Text;
            // Produces, for example, "name\t*\tfull path"; a missing asset gives "name\t\t"
            // because its subitems are empty.
            foreach (ContainerSubListViewItem subItem in lineToCopy.SubItems)
                lineString += "\t" + subItem.Text;

            Clipboard.SetDataObject(lineString);
        }

        /// <summary>Used to idenify the primary asset files that are the "pure" for the Quake engine</summary>
        /// <param name="assetFile">A file to categorize </param>
        /// <returns>Returns a pure character or a blank string</returns>
        private string PureAssetDisplayChar(BSPShoeDomain.Discovery.AssetFile.IAssetFile assetFile)
        {
            // Only Full access is marked with "*". Development files show blank, and these are the
            // files the impure filter selects.
            if (assetFile.AssetAccess == Discovery.AssetAccess.Full)
                return "*";
            else
                return "";
        }
        #endregion Update display data

        #region Event handlers

        /// <summary>Processes the key down event for the tlbBSPInfo tree</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void tlvBSPInfo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Control-C is enough to kick off the copy
            if (e.Control && (e.KeyCode == Keys.C))
            {
                // Marking the key as handled stops the tree list from processing Ctrl+C itself.
                CopyAssetLine();
                e.Handled = true;
            }
        }

        /// <summary>Handles the selection change event for the tree view</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void tlvBSPInfo_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // This keeps the context-menu Copy item in step with whether there is a row to copy.
            ctmCopy.Enabled = tlvBSPInfo.SelectedNodes.Count > 0;
        }

        /// <summary>Handles the manual Ctrl+C / Copy operation</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void ctmCopy_Click(object sender, System.EventArgs e)
        {
            CopyAssetLine();
        }

        /// <summary>Handle the Only Show Missing checkbox</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void chkOnlyMissing_CheckedChanged(object sender, System.EventArgs e)
        {
            // The asset info is fetched again for Global.AssetLocation, and the whole tree is
            // rebuilt; RefreshMainView reads the checkbox state itself.
            BSPShoeDomain.GameAssetInfo gameAssetInfo = BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(Global.AssetLocation);
            this.RefreshMainView(Global.Bsps, gameAssetInfo);
        }

        /// <summary>Handle the Only Show Impure checkbox</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void chkOnlyImpure_CheckedChanged(object sender, System.EventArgs e)
        {
            BSPShoeDomain.GameAssetInfo gameAssetInfo = BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(Global.AssetLocation);
            this.RefreshMainView(Global.Bsps, gameAssetInfo);
        }

        /// <summary>Handle the Sort Order combo box</summary>
        /// <param name="sender">System-provided reference to the object that raised the event.</param>
        /// <param name="e">System-provided event arguments.</param>
        private void cmbSortOrder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Sorting is applied only during a rebuild, so changing the order rebuilds the whole
            // tree through the same path as the filters.
            BSPShoeDomain.GameAssetInfo gameAssetInfo = BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(Global.AssetLocation);
            this.RefreshMainView(Global.Bsps, gameAssetInfo);
        }

        #endregion Event handlers
    }
}
