using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using BSPShoeDomain;
using BSPShoeDomain.Discovery;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.Export;
using BSPShoeDomain.MultiMap;

using QuariDor.Delimited;

namespace BspShoe
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        #region Constructor, Destructor and Form Properties
        private System.Windows.Forms.Label lblBaseDir;
        private System.Windows.Forms.Label lblModDir;
        private System.Windows.Forms.MainMenu mnuMainMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.Label lblBaseDirLocation;
        private System.Windows.Forms.Label lblModDirLocation;
        private System.Windows.Forms.MenuItem mnuOpenBsp;
        private System.Windows.Forms.MenuItem mnuExit;
        private System.Windows.Forms.Label lblFileNameLocation;
        private System.Windows.Forms.OpenFileDialog ofdOpenBsp;
        private System.Windows.Forms.MenuItem mnuExport;
        private System.Windows.Forms.MenuItem mnuBSPSettings;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox grpContentLocations;
        private System.Windows.Forms.Button btnLocationChange;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.MenuItem mnuAutomaticContentLocator;
        private System.Windows.Forms.CheckBox chkAutomaticContentLocator;
        private System.Windows.Forms.MenuItem mnuContentLocation;
        private System.Windows.Forms.SaveFileDialog sfdExport;
        private System.Windows.Forms.TabPage tbpMain;
        private System.Windows.Forms.TabPage tbpPAKView;
        private BspShoe.Component.MainView mainView;
        private System.Windows.Forms.TabControl tabViews;
        private BspShoe.Component.LocationView locationView;
        private System.Windows.Forms.TabPage tbpShaderFileView;
        private BspShoe.Component.ShaderView shaderView;
        private System.Windows.Forms.TabPage tbpDuplicateView;
        private BspShoe.Component.DuplicateView duplicateView1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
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
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.lblFileNameLocation = new System.Windows.Forms.Label();
            this.lblModDirLocation = new System.Windows.Forms.Label();
            this.lblBaseDirLocation = new System.Windows.Forms.Label();
            this.btnLocationChange = new System.Windows.Forms.Button();
            this.lblModDir = new System.Windows.Forms.Label();
            this.lblBaseDir = new System.Windows.Forms.Label();
            this.mnuMainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuOpenBsp = new System.Windows.Forms.MenuItem();
            this.mnuExport = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.mnuBSPSettings = new System.Windows.Forms.MenuItem();
            this.mnuContentLocation = new System.Windows.Forms.MenuItem();
            this.mnuAutomaticContentLocator = new System.Windows.Forms.MenuItem();
            this.ofdOpenBsp = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.chkAutomaticContentLocator = new System.Windows.Forms.CheckBox();
            this.grpContentLocations = new System.Windows.Forms.GroupBox();
            this.sfdExport = new System.Windows.Forms.SaveFileDialog();
            this.tabViews = new System.Windows.Forms.TabControl();
            this.tbpMain = new System.Windows.Forms.TabPage();
            this.mainView = new BspShoe.Component.MainView();
            this.tbpPAKView = new System.Windows.Forms.TabPage();
            this.locationView = new BspShoe.Component.LocationView();
            this.tbpShaderFileView = new System.Windows.Forms.TabPage();
            this.shaderView = new BspShoe.Component.ShaderView();
            this.tbpDuplicateView = new System.Windows.Forms.TabPage();
            this.duplicateView1 = new BspShoe.Component.DuplicateView();
            this.panel1.SuspendLayout();
            this.grpContentLocations.SuspendLayout();
            this.tabViews.SuspendLayout();
            this.tbpMain.SuspendLayout();
            this.tbpPAKView.SuspendLayout();
            this.tbpShaderFileView.SuspendLayout();
            this.tbpDuplicateView.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFileNameLocation
            // 
            this.lblFileNameLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileNameLocation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFileNameLocation.Location = new System.Drawing.Point(16, 8);
            this.lblFileNameLocation.Name = "lblFileNameLocation";
            this.lblFileNameLocation.Size = new System.Drawing.Size(616, 21);
            this.lblFileNameLocation.TabIndex = 9;
            this.lblFileNameLocation.Text = "Open a Bsp file ---->";
            this.lblFileNameLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblModDirLocation
            // 
            this.lblModDirLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblModDirLocation.Location = new System.Drawing.Point(80, 40);
            this.lblModDirLocation.Name = "lblModDirLocation";
            this.lblModDirLocation.Size = new System.Drawing.Size(544, 21);
            this.lblModDirLocation.TabIndex = 7;
            this.lblModDirLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBaseDirLocation
            // 
            this.lblBaseDirLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBaseDirLocation.Location = new System.Drawing.Point(80, 24);
            this.lblBaseDirLocation.Name = "lblBaseDirLocation";
            this.lblBaseDirLocation.Size = new System.Drawing.Size(544, 21);
            this.lblBaseDirLocation.TabIndex = 6;
            this.lblBaseDirLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnLocationChange
            // 
            this.btnLocationChange.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btnLocationChange.Enabled = false;
            this.btnLocationChange.Location = new System.Drawing.Point(624, 40);
            this.btnLocationChange.Name = "btnLocationChange";
            this.btnLocationChange.Size = new System.Drawing.Size(75, 21);
            this.btnLocationChange.TabIndex = 5;
            this.btnLocationChange.Text = "Change...";
            this.btnLocationChange.Click += new System.EventHandler(this.btnLocationChange_Click);
            // 
            // lblModDir
            // 
            this.lblModDir.Location = new System.Drawing.Point(8, 40);
            this.lblModDir.Name = "lblModDir";
            this.lblModDir.Size = new System.Drawing.Size(64, 21);
            this.lblModDir.TabIndex = 2;
            this.lblModDir.Text = "Mod Dir:";
            this.lblModDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBaseDir
            // 
            this.lblBaseDir.Location = new System.Drawing.Point(8, 16);
            this.lblBaseDir.Name = "lblBaseDir";
            this.lblBaseDir.Size = new System.Drawing.Size(64, 21);
            this.lblBaseDir.TabIndex = 0;
            this.lblBaseDir.Text = "Base Dir:";
            this.lblBaseDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMainMenu
            // 
            this.mnuMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.mnuBSPSettings});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOpenBsp,
            this.mnuExport,
            this.menuItem3,
            this.mnuExit});
            this.menuItem1.Text = "&File";
            // 
            // mnuOpenBsp
            // 
            this.mnuOpenBsp.Index = 0;
            this.mnuOpenBsp.Text = "&Open...";
            this.mnuOpenBsp.Click += new System.EventHandler(this.mnuOpenBsp_Click);
            // 
            // mnuExport
            // 
            this.mnuExport.Enabled = false;
            this.mnuExport.Index = 1;
            this.mnuExport.Text = "Export...";
            this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 3;
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuBSPSettings
            // 
            this.mnuBSPSettings.Index = 1;
            this.mnuBSPSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContentLocation,
            this.mnuAutomaticContentLocator});
            this.mnuBSPSettings.Text = "BSP settings";
            // 
            // mnuContentLocation
            // 
            this.mnuContentLocation.Enabled = false;
            this.mnuContentLocation.Index = 0;
            this.mnuContentLocation.Text = "Content Location...";
            this.mnuContentLocation.Click += new System.EventHandler(this.mnuContentLocation_Click);
            // 
            // mnuAutomaticContentLocator
            // 
            this.mnuAutomaticContentLocator.Checked = true;
            this.mnuAutomaticContentLocator.Index = 1;
            this.mnuAutomaticContentLocator.Text = "Automatic Content Locator";
            this.mnuAutomaticContentLocator.Click += new System.EventHandler(this.mnuAutomaticContentLocator_Click);
            // 
            // ofdOpenBsp
            // 
            this.ofdOpenBsp.Filter = "bsp and pk3 files (*.bsp, *.pk3)|*.bsp;*.pk3";
            this.ofdOpenBsp.Multiselect = true;
            // 
            // panel1
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnOpenFile,
            this.chkAutomaticContentLocator,
            this.grpContentLocations,
            this.lblFileNameLocation});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 108);
            this.panel1.TabIndex = 2;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btnOpenFile.Location = new System.Drawing.Point(632, 8);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(75, 21);
            this.btnOpenFile.TabIndex = 11;
            this.btnOpenFile.Text = "Open...";
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // chkAutomaticContentLocator
            // 
            this.chkAutomaticContentLocator.BackColor = System.Drawing.SystemColors.Control;
            this.chkAutomaticContentLocator.Checked = true;
            this.chkAutomaticContentLocator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutomaticContentLocator.Location = new System.Drawing.Point(16, 34);
            this.chkAutomaticContentLocator.Name = "chkAutomaticContentLocator";
            this.chkAutomaticContentLocator.Size = new System.Drawing.Size(160, 20);
            this.chkAutomaticContentLocator.TabIndex = 8;
            this.chkAutomaticContentLocator.Text = "Automatic Content Locator";
            this.chkAutomaticContentLocator.CheckedChanged += new System.EventHandler(this.chkAutomaticContentLocator_CheckedChanged);
            // 
            // grpContentLocations
            // 
            this.grpContentLocations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.grpContentLocations.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblModDirLocation,
            this.lblBaseDirLocation,
            this.lblModDir,
            this.lblBaseDir,
            this.btnLocationChange});
            this.grpContentLocations.Location = new System.Drawing.Point(8, 36);
            this.grpContentLocations.Name = "grpContentLocations";
            this.grpContentLocations.Size = new System.Drawing.Size(704, 65);
            this.grpContentLocations.TabIndex = 10;
            this.grpContentLocations.TabStop = false;
            this.grpContentLocations.Text = "Content Locations";
            // 
            // sfdExport
            // 
            this.sfdExport.FileName = "AssetInfo.csv";
            this.sfdExport.Filter = "csv file|*.csv";
            this.sfdExport.Title = "Map Asset Info Export";
            // 
            // tabViews
            // 
            this.tabViews.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabViews.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbpMain,
            this.tbpPAKView,
            this.tbpShaderFileView,
            this.tbpDuplicateView});
            this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViews.Location = new System.Drawing.Point(0, 108);
            this.tabViews.Name = "tabViews";
            this.tabViews.SelectedIndex = 0;
            this.tabViews.Size = new System.Drawing.Size(720, 341);
            this.tabViews.TabIndex = 3;
            // 
            // tbpMain
            // 
            this.tbpMain.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.mainView});
            this.tbpMain.Location = new System.Drawing.Point(4, 25);
            this.tbpMain.Name = "tbpMain";
            this.tbpMain.Size = new System.Drawing.Size(712, 312);
            this.tbpMain.TabIndex = 0;
            this.tbpMain.Text = "Main View";
            // 
            // mainView
            // 
            this.mainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainView.Location = new System.Drawing.Point(0, 0);
            this.mainView.Name = "mainView";
            this.mainView.Size = new System.Drawing.Size(712, 312);
            this.mainView.TabIndex = 0;
            // 
            // tbpPAKView
            // 
            this.tbpPAKView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.locationView});
            this.tbpPAKView.Location = new System.Drawing.Point(4, 25);
            this.tbpPAKView.Name = "tbpPAKView";
            this.tbpPAKView.Size = new System.Drawing.Size(712, 312);
            this.tbpPAKView.TabIndex = 1;
            this.tbpPAKView.Text = "Location View";
            // 
            // locationView
            // 
            this.locationView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locationView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.locationView.Location = new System.Drawing.Point(0, 0);
            this.locationView.Name = "locationView";
            this.locationView.Size = new System.Drawing.Size(712, 312);
            this.locationView.TabIndex = 0;
            // 
            // tbpShaderFileView
            // 
            this.tbpShaderFileView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.shaderView});
            this.tbpShaderFileView.Location = new System.Drawing.Point(4, 25);
            this.tbpShaderFileView.Name = "tbpShaderFileView";
            this.tbpShaderFileView.Size = new System.Drawing.Size(712, 312);
            this.tbpShaderFileView.TabIndex = 2;
            this.tbpShaderFileView.Text = "Shader View";
            // 
            // shaderView
            // 
            this.shaderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shaderView.Location = new System.Drawing.Point(0, 0);
            this.shaderView.Name = "shaderView";
            this.shaderView.Size = new System.Drawing.Size(712, 312);
            this.shaderView.TabIndex = 0;
            // 
            // tbpDuplicateView
            // 
            this.tbpDuplicateView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.duplicateView1});
            this.tbpDuplicateView.Location = new System.Drawing.Point(4, 25);
            this.tbpDuplicateView.Name = "tbpDuplicateView";
            this.tbpDuplicateView.Size = new System.Drawing.Size(712, 312);
            this.tbpDuplicateView.TabIndex = 3;
            this.tbpDuplicateView.Text = "Duplicate View";
            // 
            // duplicateView1
            // 
            this.duplicateView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.duplicateView1.Location = new System.Drawing.Point(0, 0);
            this.duplicateView1.Name = "duplicateView1";
            this.duplicateView1.Size = new System.Drawing.Size(712, 312);
            this.duplicateView1.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(720, 449);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabViews,
            this.panel1});
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mnuMainMenu;
            this.MinimumSize = new System.Drawing.Size(416, 344);
            this.Name = "MainForm";
            this.Text = "Bsp Shoe";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            this.grpContentLocations.ResumeLayout(false);
            this.tabViews.ResumeLayout(false);
            this.tbpMain.ResumeLayout(false);
            this.tbpPAKView.ResumeLayout(false);
            this.tbpShaderFileView.ResumeLayout(false);
            this.tbpDuplicateView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region Refresh Self
        private void RefreshAssetLocation() 
        {
            lblBaseDirLocation.Text = BspShoe.Global.AssetLocation.BaseDirLocation;
            lblModDirLocation.Text = BspShoe.Global.AssetLocation.ModDirLocation;
        }

        private void RefreshBSPInfo() 
        {
            mnuExport.Enabled = true;
            // The label is emptied first because the multi-map branch uses an empty label to
            // decide when to write the "Multiple Maps: " prefix.
            lblFileNameLocation.Text = string.Empty;
            BSPInfoDictionary bspInfo = BspShoe.Global.Bsps;
            // One map shows its full path; several show "Multiple Maps: a.bsp, b.bsp"; with none
            // the label stays empty.
            if (bspInfo.Count == 1) 
            {
                foreach (BSPInfo bsp in bspInfo.Values()) 
                {
                    lblFileNameLocation.Text = bsp.AssetFile.FullName;
                }
            }
            else if (bspInfo.Count > 1) 
            {
                foreach (BSPInfo bsp in bspInfo.Values()) 
                {
                    if (lblFileNameLocation.Text.Length > 0) 
                    {
                        lblFileNameLocation.Text += ", ";
                    }
                    else 
                    {
                        lblFileNameLocation.Text = "Multiple Maps: ";
                    }
                    lblFileNameLocation.Text += bsp.AssetFile.Name;
                }
            }

            // The asset info is fetched once and shared by all four views.
            GameAssetInfo gameAssetInfo = BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(BspShoe.Global.AssetLocation);
            // Each view refreshes inside its own try block, so a failure in one is logged and
            // reported while the remaining views still draw.
            try 
            {                
                mainView.RefreshMainView(bspInfo,gameAssetInfo);
            } 
            catch(Exception ex) 
            {
                log.Error("Failed Drawing Main View: " + ex.Message, ex);

                MessageBox.Show("Failed Drawing Main View: " + ex.Message, "Main View Error");
            }

            try 
            {
                locationView.RefreshLocationView(bspInfo, gameAssetInfo);
            } 
            catch(Exception ex) 
            {
                log.Error("Failed Drawing Location View: " + ex.Message, ex);

                MessageBox.Show("Failed Drawing Location View: " + ex.Message, "Location View Error");
            }
            
            try 
            {
                shaderView.RefreshShaderView(bspInfo, gameAssetInfo);
            } 
            catch(Exception ex) 
            {
                log.Error("Failed Drawing Shader View: " + ex.Message, ex);

                MessageBox.Show("Failed Drawing Shader  View: " + ex.Message, "Shader View Error");
            }

            try 
            {
                duplicateView1.RefreshDuplicateView(bspInfo, gameAssetInfo);
            } 
            catch(Exception ex) 
            {
                log.Error("Failed Drawing Duplicate View: " + ex.Message, ex);

                MessageBox.Show("Failed Drawing Duplicate View: " + ex.Message, "Duplicate View Error");
            }
        }
        #endregion

        #region Menu Items
        private void ExportAssetInfo() 
        {            
            if (sfdExport.ShowDialog() == DialogResult.OK) 
            {
                // Only names ending in ".csv" are written; any other name closes the dialog
                // without exporting.
                if (sfdExport.FileName.EndsWith(".csv")) 
                {
                    GameAssetInfo gameAssetInfo = BSPShoeDomain.Global.AssetCache.GetGameAssetInfo(BspShoe.Global.AssetLocation);
                    MultiMapContainer collation = new MultiMapAssetCollater().Collate(BspShoe.Global.Bsps);
                    Table table = new CSVExport().BuildCSVTable(collation, gameAssetInfo);
                    // Passing false overwrites an existing file instead of appending to it.
                    using (StreamWriter writer = new StreamWriter(sfdExport.FileName,false)) 
                    {
                        Converter converter = new Converter();
                        converter.Export(writer,table,new ConversionSettings());
                    }
                }
            }
        }
        private void OpenBsp() 
        {
            if (ofdOpenBsp.ShowDialog() == DialogResult.OK) 
            {                
                // Every opened file, whether a loose .bsp or found inside a .pk3, is treated as
                // coming from the base directory.
                RootDirType rootDirType = RootDirType.Base;
                AssetFileCollection assetFileCollection = new AssetFileCollection();
                AssetFileCollection pk3Bsps = new AssetFileCollection();
                foreach(string fileName in ofdOpenBsp.FileNames) 
                {
                    if (fileName.EndsWith(".bsp")) 
                    {
                        FileInfo file = new FileInfo(fileName);
                        // The second argument is the name of the folder two levels above the file,
                        // e.g. "mymod" for C:\game\mymod\maps\a.bsp.
                        IAssetFile assetFile = new BSPShoeDomain.Discovery.AssetFile.FileSystemAssetFile(file, file.Directory.Parent.Name, rootDirType, AssetType.BSP);
                        assetFileCollection.Add(assetFile);
                    } 
                    else if(fileName.EndsWith(".pk3")) 
                    {
                        PK3BSPDiscoverer locator = new PK3BSPDiscoverer(fileName, rootDirType);
                        pk3Bsps.AddRange(locator.FindBspFiles());
                    }
                }

                // Maps found inside .pk3 archives are only opened after the user picks them;
                // cancelling that window adds none of them.
                if (pk3Bsps.Count > 0)
                {
                    using (SelectPK3Bsps selectWindow = new SelectPK3Bsps()) 
                    {
                        selectWindow.InitialPk3Bsps = pk3Bsps;
                        selectWindow.ShowDialog();
                        if (selectWindow.DialogResult == DialogResult.OK) 
                        {
                            assetFileCollection.AddRange(selectWindow.SelectedBsps);
                        }
                    }
                }
            
                // The content location must be set before the BSPInfo objects are built below,
                // because each one is created against Global.AssetLocation.
                if (chkAutomaticContentLocator.Checked) 
                {
                    ContentDirectoryLocater locator = new BSPShoeDomain.Discovery.ContentDirectoryLocater();
                    // With several files selected, FileName is the first of them, so the location
                    // is found from that file alone.
                    Global.AssetLocation = locator.Locate(ofdOpenBsp.FileName);
                    RefreshAssetLocation();
                }
                                            
                // The current maps are replaced only when at least one new map was chosen; opening
                // nothing keeps the previous set and views.
                if (assetFileCollection.Count > 0) 
                {
                    BspShoe.Global.Bsps.Clear();
                    foreach(IAssetFile assetFile in assetFileCollection) 
                    {
                        BspShoe.Global.Bsps.Add(new BSPInfo(assetFile, Global.AssetLocation));
                    }
                
                    RefreshBSPInfo();
                }
            }
        }

        private void ChangeContentLocation() 
        {            
            SelectContentLocation dlgNewAssetLocationSelect = new SelectContentLocation();
            dlgNewAssetLocationSelect.AssetLocation = BspShoe.Global.AssetLocation;
            dlgNewAssetLocationSelect.ShowDialog();                            
            if (dlgNewAssetLocationSelect.DialogResult == DialogResult.OK) 
            {
                BspShoe.Global.AssetLocation = dlgNewAssetLocationSelect.AssetLocation;
                RefreshAssetLocation();
                // Each BSPInfo is tied to the location it was built with, so a location change has
                // to rebuild every open map before the views refresh.
                if (BspShoe.Global.Bsps != null && BspShoe.Global.Bsps.Count > 0) 
                {
                    // the open maps find their assets again in the new locations
                    BSPInfoDictionary bsps = new BSPInfoDictionary();
                    foreach (BSPInfo bsp in BspShoe.Global.Bsps.Values())
                        bsps.Add(new BSPInfo(bsp.AssetFile, BspShoe.Global.AssetLocation));
                    BspShoe.Global.Bsps = bsps;
                    RefreshBSPInfo();
                }
            }
            dlgNewAssetLocationSelect.Dispose();
        }
        private void AutomaticContentLocator(bool automaticContentLocations) 
        {
            // The manual location controls are enabled only while automatic location is off.
            this.btnLocationChange.Enabled = !automaticContentLocations;
            this.mnuContentLocation.Enabled = !automaticContentLocations;
            chkAutomaticContentLocator.Checked = automaticContentLocations;
            mnuAutomaticContentLocator.Checked = automaticContentLocations;            
        }
        #endregion

        #region Control Events
        #region Menu Events
        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void mnuOpenBsp_Click(object sender, System.EventArgs e)
        {
            OpenBsp();
        }        
        #endregion

        #region Button Events
        private void btnOpenFile_Click(object sender, System.EventArgs e)
        {
            OpenBsp();
        }
        private void btnLocationChange_Click(object sender, System.EventArgs e)
        {
            ChangeContentLocation();
        }
        #endregion
        #region Mnu Events

        private void mnuContentLocation_Click(object sender, System.EventArgs e)
        {
            ChangeContentLocation();
        }
        private void chkAutomaticContentLocator_CheckedChanged(object sender, System.EventArgs e)
        {

            AutomaticContentLocator(chkAutomaticContentLocator.Checked);
        }
        private void mnuAutomaticContentLocator_Click(object sender, System.EventArgs e)
        {
            // The menu item toggles by passing the opposite of its current check. Setting the
            // checkbox then raises CheckedChanged with the same value, which changes nothing
            // further, so the two handlers do not loop.
            AutomaticContentLocator(!mnuAutomaticContentLocator.Checked);
        }
        #endregion
        #region Mnu Events

        private void mnuExport_Click(object sender, System.EventArgs e)
        {
            ExportAssetInfo();
        }

        #endregion

        #endregion

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Only Major.Minor of the assembly version is shown, e.g. "Bsp Shoe 1.2".
            this.Text += string.Format(" {0}.{1}", version.Major, version.Minor);
        }                
    }
}
