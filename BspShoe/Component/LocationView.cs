/*
 * Lists every game asset from all BSPs, plus their sub-assets, grouped under one root node per
 * container, with the number of entries shown on each root. RefreshLocationView collects one asset
 * per name that has a primary file, sorts them with GameAssetLocationComparer and builds the
 * groups in a single pass. Ctrl+C and the context menu's Copy item both call CopyAssetLine, and
 * the menu item is enabled only while a node is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Lyquidity.Controls.ExtendedListViews;
using System.Reflection;

using BSPShoeDomain;
using BSPShoeDomain.Discovery.AssetFile;


namespace BspShoe.Component
{
	public class LocationView : System.Windows.Forms.UserControl
	{
		private Lyquidity.Controls.ExtendedListViews.TreeListView tlvLocationInfo;
		private System.Windows.Forms.ContextMenu ctmAssetTree;
		private System.Windows.Forms.MenuItem ctmCopy;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private static readonly log4net.ILog log  = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		public LocationView()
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
			this.tlvLocationInfo = new Lyquidity.Controls.ExtendedListViews.TreeListView();
			this.ctmAssetTree = new System.Windows.Forms.ContextMenu();
			this.ctmCopy = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// tlvLocationInfo
			// 
			this.tlvLocationInfo.BackColor = System.Drawing.SystemColors.Window;
			this.tlvLocationInfo.ColumnSortColor = System.Drawing.Color.Gainsboro;
			this.tlvLocationInfo.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
			this.tlvLocationInfo.ContextMenu = this.ctmAssetTree;
			this.tlvLocationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvLocationInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tlvLocationInfo.GridLineColor = System.Drawing.Color.WhiteSmoke;
			this.tlvLocationInfo.HeaderMenu = null;
			this.tlvLocationInfo.ItemHeight = 20;
			this.tlvLocationInfo.ItemMenu = null;
			this.tlvLocationInfo.LabelEdit = false;
			this.tlvLocationInfo.Location = new System.Drawing.Point(0, 0);
			this.tlvLocationInfo.Name = "tlvLocationInfo";
			this.tlvLocationInfo.RowSelectColor = System.Drawing.SystemColors.Highlight;
			this.tlvLocationInfo.RowTrackColor = System.Drawing.Color.WhiteSmoke;
			this.tlvLocationInfo.ShowLines = true;
			this.tlvLocationInfo.ShowRootLines = true;
			this.tlvLocationInfo.Size = new System.Drawing.Size(504, 312);
			this.tlvLocationInfo.SmallImageList = null;
			this.tlvLocationInfo.StateImageList = null;
			this.tlvLocationInfo.TabIndex = 2;
			this.tlvLocationInfo.Text = "treeListView1";
			this.tlvLocationInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tlvLocationInfo_KeyDown);
			this.tlvLocationInfo.SelectedItemChanged += new System.EventHandler(this.tlvLocationInfo_SelectedItemChanged);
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
			// LocationView
			// 
			this.Controls.Add(this.tlvLocationInfo);
			this.Name = "LocationView";
			this.Size = new System.Drawing.Size(504, 312);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// gameAssetInfo is needed only to expand each asset's sub-assets.
		/// </summary>
		public void RefreshLocationView(  BSPInfoDictionary bsps, GameAssetInfo gameAssetInfo )
		{
			tlvLocationInfo.Nodes.Clear();
			tlvLocationInfo.Columns.Clear();
			tlvLocationInfo.Columns.Add("", 400, HorizontalAlignment.Left);
			tlvLocationInfo.Columns.Add("Full Location", 400, HorizontalAlignment.Left);

			// Create a gameAsset location dictionary so that we can sort everything by name
			GameAssetDictionary gameAssetDict = new GameAssetDictionary();

			foreach (BSPInfo currentBspInfo in bsps.Values())
			{
				foreach (IGameAsset gameAsset in currentBspInfo.Bsp.AllAssets.Values)
				{
					// An asset without a primary file is left out, but its sub-assets are still
					// examined below.
					if (gameAsset.PrimaryAssetFile != null && !gameAssetDict.Contains(gameAsset.Name))
					{
						gameAssetDict.Add(gameAsset);
					}

					// Get all sub game assets contained in this game asset and add them if they have a bsp location
					GameAssetCollection subGameAssets = gameAsset.SubGameAssets(gameAssetInfo);
					foreach (IGameAsset gameSubAsset in subGameAssets)
					{
						// If it is a primary asset file, add it otherwise skip it
						if (gameSubAsset.PrimaryAssetFile != null && !gameAssetDict.Contains(gameSubAsset.Name))
						{
							gameAssetDict.Add(gameSubAsset);
						}
					}			
				}
			}

			// The grouping pass below starts a new root whenever the container changes. This
			// relies on the comparer keeping same-container assets adjacent; otherwise one
			// container would appear as several roots.
			IComparer myComparer = new GameAssetLocationComparer( );
			ArrayList gameAssetList = new ArrayList(gameAssetDict.Values);
			gameAssetList.Sort(myComparer);

			TreeListNode locationNode = null;
			TreeListNode fileLocationNode;
			int numInContainer = 0;
			foreach (IGameAsset gameAsset in gameAssetList)
			{
				// Comparing against Text works because the count suffix is appended only when a
				// group is closed.
				if ( locationNode == null || locationNode.Text != gameAsset.PrimaryAssetFile.Container)
				{
					if (locationNode != null)
					{
						// For example, three assets in container A followed by one in B turn A's
						// root into "A (3)" when B first appears. B gets "(1)" after the loop.
						locationNode.Text += string.Format(" ({0})", numInContainer);
					}

					locationNode = new TreeListNode();
					locationNode.Text = gameAsset.PrimaryAssetFile.Container;
					tlvLocationInfo.Nodes.Add(locationNode);

					numInContainer = 0;
				}

				fileLocationNode= new TreeListNode();
				fileLocationNode.Text = gameAsset.Name;
				// The asset is kept on the row so it can be reached from the node.
				fileLocationNode.Tag = gameAsset;
				fileLocationNode.SubItems.Add(gameAsset.PrimaryAssetFile.FullName);
				
				if (gameAsset.PrimaryAssetFile.AssetType == AssetType.Shader)
				{
					fileLocationNode.ForeColor = ColorTranslator.FromHtml("#030076");
				}

				numInContainer++;
				locationNode.Nodes.Add(fileLocationNode);
			}
			// Update the last locationNode
			if (locationNode != null)
			{
				locationNode.Text += string.Format(" ({0})", numInContainer);
			}

			tlvLocationInfo.Refresh();
		}

		/// <summary>
		/// Copies only the first selected node: its text, then each sub-item after a tab. A file
		/// row yields "name&lt;tab&gt;full path", and a container root yields only its label. When
		/// nothing is selected, nothing is copied.
		/// </summary>
		private void CopyAssetLine()
		{
			if (tlvLocationInfo.SelectedNodes.Count > 0)
			{
				TreeListNode node = tlvLocationInfo.SelectedNodes[0];

				string clipboardAssetInfo = node.Text;
				foreach (ContainerSubListViewItem subItem in node.SubItems)
				{
					clipboardAssetInfo += "\t" + subItem.Text;
				}
				Clipboard.SetDataObject( clipboardAssetInfo );
			}
			
		}

		private void tlvLocationInfo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control == true && e.KeyCode == Keys.C)
			{
				CopyAssetLine();
				// Marks the key as consumed once the copy is done.
				e.Handled = true;
			}
		}

		private void tlvLocationInfo_SelectedItemChanged(object sender, System.EventArgs e)
		{
			ctmCopy.Enabled = (tlvLocationInfo.SelectedNodes.Count > 0);			
		}

		private void ctmCopy_Click(object sender, System.EventArgs e)
		{
			CopyAssetLine();
		}
	}
}
