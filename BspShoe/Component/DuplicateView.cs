/*
 * Shows, in a tree list, the game assets that have been replaced by other copies across a set of
 * BSPs. RefreshDuplicateView gathers qualifying assets from every BSP, keeps one per name, sorts
 * them and adds one root node per asset. CreateDuplicateHistoryNode builds each root, and
 * CreateDuplicateAssetNode builds one child row per file. Textures with a ShaderInfoLifetime take
 * their history from it; other assets take it from a primary file that is an AssetFileLifetime.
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
	public class DuplicateView : System.Windows.Forms.UserControl
	{
		private Lyquidity.Controls.ExtendedListViews.TreeListView tlvDuplicateInfo;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private static readonly log4net.ILog log  = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Tells CreateDuplicateAssetNode how to mark a row: First gets a " (Current)" suffix and
		/// Other is drawn in dark gray.
		/// </summary>
		public enum DuplicatePosition
		{
			First,
			Other
		}

		public DuplicateView()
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
			this.tlvDuplicateInfo = new Lyquidity.Controls.ExtendedListViews.TreeListView();
			this.SuspendLayout();
			// 
			// tlvDuplicateInfo
			// 
			this.tlvDuplicateInfo.BackColor = System.Drawing.SystemColors.Window;
			this.tlvDuplicateInfo.ColumnSortColor = System.Drawing.Color.Gainsboro;
			this.tlvDuplicateInfo.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
			this.tlvDuplicateInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvDuplicateInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tlvDuplicateInfo.GridLineColor = System.Drawing.Color.WhiteSmoke;
			this.tlvDuplicateInfo.HeaderMenu = null;
			this.tlvDuplicateInfo.ItemHeight = 20;
			this.tlvDuplicateInfo.ItemMenu = null;
			this.tlvDuplicateInfo.LabelEdit = false;
			this.tlvDuplicateInfo.Location = new System.Drawing.Point(0, 0);
			this.tlvDuplicateInfo.Name = "tlvDuplicateInfo";
			this.tlvDuplicateInfo.RowSelectColor = System.Drawing.SystemColors.Highlight;
			this.tlvDuplicateInfo.RowTrackColor = System.Drawing.Color.WhiteSmoke;
			this.tlvDuplicateInfo.ShowLines = true;
			this.tlvDuplicateInfo.ShowRootLines = true;
			this.tlvDuplicateInfo.Size = new System.Drawing.Size(464, 336);
			this.tlvDuplicateInfo.SmallImageList = null;
			this.tlvDuplicateInfo.StateImageList = null;
			this.tlvDuplicateInfo.TabIndex = 3;
			this.tlvDuplicateInfo.Text = "treeListView1";
			// 
			// DuplicateView
			// 
			this.Controls.Add(this.tlvDuplicateInfo);
			this.Name = "DuplicateView";
			this.Size = new System.Drawing.Size(464, 336);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the whole tree on each call. Nodes and columns are cleared first, so repeated
		/// refreshes do not stack rows or columns.
		/// </summary>
		public void RefreshDuplicateView( BSPInfoDictionary bsps, GameAssetInfo gameAssetInfo )
		{
			tlvDuplicateInfo.Nodes.Clear();
			tlvDuplicateInfo.Columns.Clear();
			tlvDuplicateInfo.Columns.Add("", 400, HorizontalAlignment.Left);
			tlvDuplicateInfo.Columns.Add("Full Location", 400, HorizontalAlignment.Left);

			// Create a gameAsset location dictionary so that we can sort everything by name
			GameAssetDictionary gameAssetDict = new GameAssetDictionary();

			// A name goes to the first asset, in enumeration order, that has a non-empty history.
			// Later same-name assets are skipped, but a same-name asset without history does not
			// block a later one that has history.
			foreach (BSPInfo currentBspInfo in bsps.Values())
			{
				foreach (IGameAsset gameAsset in currentBspInfo.Bsp.AllAssets.Values)
				{
					Texture texture = gameAsset as Texture;
					// A texture with a ShaderInfoLifetime never falls into the primary-file
					// branch, even when its shader history is empty.
					if (texture != null && texture.ShaderInfoLifetime != null && !gameAssetDict.Contains(gameAsset.Name))
					{
						// Check if there is a duplicate
						if ( texture.ShaderInfoLifetime.History.Count > 0)
						{
							gameAssetDict.Add(gameAsset);
						}
					}
					// Is there a primary asset file for this game asset (e.g. everything but shaderinfo's)
					else if (gameAsset.PrimaryAssetFile != null && !gameAssetDict.Contains(gameAsset.Name))
					{
						// A primary file that is not an AssetFileLifetime gives a null here, so
						// the asset is left out.
						AssetFileLifetime assetFileLifetime = gameAsset.PrimaryAssetFile as AssetFileLifetime;
						// Check if there is a duplicate
						if ( assetFileLifetime != null && assetFileLifetime.History.Count > 0)
						{
							gameAssetDict.Add(gameAsset);
						}
					}
				}
			}

			ArrayList gameAssetList = new ArrayList(gameAssetDict.Values);
			// With no comparer, the order comes from the assets' own IComparable implementation.
			gameAssetList.Sort();
		
			TreeListNode duplicateHistoryNode;
			foreach (IGameAsset gameAsset in gameAssetList)
			{
				duplicateHistoryNode = CreateDuplicateHistoryNode(gameAsset);
				tlvDuplicateInfo.Nodes.Add(duplicateHistoryNode);
			}

			tlvDuplicateInfo.Refresh();
		}

		/// <summary>
		/// The root label is the name plus the total copy count, which is the history size plus one
		/// for the current file. For example, a history of 2 gives "(3)" with children in the order
		/// current, History[1], History[0].
		/// </summary>
		private TreeListNode CreateDuplicateHistoryNode(IGameAsset gameAsset)
		{
			TreeListNode node = new TreeListNode();
			
			node.Text = gameAsset.Name;

			Texture texture = gameAsset as Texture;
			// Uses the same test as RefreshDuplicateView, so each asset takes the branch it was
			// selected by.
			if ( texture != null && texture.ShaderInfoLifetime != null)
			{
				node.ForeColor = ColorTranslator.FromHtml("#2F7600");
				node.Text += string.Format(" ({0})", texture.ShaderInfoLifetime.History.Count + 1);

				TreeListNode newChild = CreateDuplicateAssetNode(texture.ShaderInfoLifetime.AssetFile, DuplicatePosition.First);
				node.Nodes.Add(newChild);

				// We want the first one in the list to be the most recently replaced item
				for(int nIndex = texture.ShaderInfoLifetime.History.Count-1; nIndex >= 0; nIndex--)
				{ 
					// Shader history entries are game assets, so each older row shows that asset's
					// primary file.
					IGameAsset gameAssetDup = texture.ShaderInfoLifetime.History[nIndex];

					TreeListNode duplicateNode = CreateDuplicateAssetNode(gameAssetDup.PrimaryAssetFile, DuplicatePosition.Other);
					node.Nodes.Add(duplicateNode);
				}
			
			}
			else
			{
				// Only assets whose primary file passed the AssetFileLifetime check in
				// RefreshDuplicateView reach this branch.
				AssetFileLifetime assetLifetime = gameAsset.PrimaryAssetFile as AssetFileLifetime;
				node.Text += string.Format(" ({0})", assetLifetime.History.Count + 1);

				TreeListNode newChild = CreateDuplicateAssetNode(assetLifetime.CurrentAssetFile, DuplicatePosition.First);
				node.Nodes.Add(newChild);

				// We want the first one in the list to be the most recently replaced item
				for(int nIndex = assetLifetime.History.Count-1; nIndex >= 0; nIndex--)
				{ 
					IAssetFile assetFile = assetLifetime.History[nIndex];

					TreeListNode duplicateNode = CreateDuplicateAssetNode(assetFile, DuplicatePosition.Other);
					node.Nodes.Add(duplicateNode);
				}
						
			}

			return node;
		}

		/// <summary>
		/// The first column gets the relative name and the second, "Full Location", gets the full
		/// name.
		/// </summary>
		private TreeListNode CreateDuplicateAssetNode(IAssetFile assetFile, DuplicatePosition duplicatePosition)
		{
			TreeListNode node = new TreeListNode();
			node.Text =  assetFile.RelativeName ;

			// Only add the full name is the column not the name 
			node.SubItems.Add(assetFile.FullName);

			if ( duplicatePosition == DuplicatePosition.First )
			{
				node.Text += " (Current)";
			}
			else
			{		
				node.ForeColor = Color.DarkGray;
			}

			return node;
		}
	}
}
