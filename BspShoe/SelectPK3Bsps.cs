/*
 * Dialog listing the RelativeName of each given asset file with a tick box; the list holds the
 * names in the same positions as the stored collection, so a ticked index maps straight back to
 * its asset file.
 */
using BSPShoeDomain.Discovery.AssetFile;

namespace BspShoe
{
    /// <summary>
    /// Lets the user tick which of the maps found in pk3 files are opened.
    /// </summary>
    public class SelectPK3Bsps : BaseForm
    {
        #region Constructor and Form Properties
        private System.Windows.Forms.Label lblPk3Bsps;
        private System.Windows.Forms.CheckedListBox clbPk3Bsps;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private AssetFileCollection _InitialPk3Bsps = new AssetFileCollection();
        #endregion

        public SelectPK3Bsps()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPk3Bsps = new System.Windows.Forms.Label();
            this.clbPk3Bsps = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPk3Bsps
            // 
            this.lblPk3Bsps.Location = new System.Drawing.Point(8, 8);
            this.lblPk3Bsps.Name = "lblPk3Bsps";
            this.lblPk3Bsps.Size = new System.Drawing.Size(304, 16);
            this.lblPk3Bsps.TabIndex = 0;
            this.lblPk3Bsps.Text = "Maps found in the pk3 files:";
            // 
            // clbPk3Bsps
            // 
            this.clbPk3Bsps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.clbPk3Bsps.CheckOnClick = true;
            this.clbPk3Bsps.Location = new System.Drawing.Point(8, 28);
            this.clbPk3Bsps.Name = "clbPk3Bsps";
            this.clbPk3Bsps.Size = new System.Drawing.Size(304, 164);
            this.clbPk3Bsps.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // SelectPK3Bsps
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 236);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnCancel,
            this.btnOK,
            this.clbPk3Bsps,
            this.lblPk3Bsps});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPK3Bsps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Maps";
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public AssetFileCollection InitialPk3Bsps
        {
            set
            {
                // Replacing the collection clears the list, and with it any ticks, before
                // refilling it in the same order.
                _InitialPk3Bsps = value;
                clbPk3Bsps.Items.Clear();
                foreach (IAssetFile assetFile in value)
                    clbPk3Bsps.Items.Add(assetFile.RelativeName);
            }
        }

        public AssetFileCollection SelectedBsps
        {
            get
            {
                // A new collection is built on each read; with nothing ticked it is empty.
                AssetFileCollection selectedBsps = new AssetFileCollection();
                foreach (int index in clbPk3Bsps.CheckedIndices)
                    selectedBsps.Add(_InitialPk3Bsps[index]);
                return selectedBsps;
            }
        }
        #endregion
    }
}
