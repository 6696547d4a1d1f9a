/*
 * Dialog with base and mod directory boxes and OK and Cancel buttons; AcceptButton and
 * CancelButton let Enter and Escape press them, and each button's DialogResult closes the modal
 * dialog with that result.
 */
using BSPShoeDomain;

namespace BspShoe
{
    /// <summary>
    /// Lets the user set the base and mod content directories by hand.
    /// </summary>
    public class SelectContentLocation : BaseForm
    {
        #region Constructor and Form Properties
        private System.Windows.Forms.Label lblBaseDir;
        private System.Windows.Forms.Label lblModDir;
        private System.Windows.Forms.TextBox txtBaseDir;
        private System.Windows.Forms.TextBox txtModDir;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        public SelectContentLocation()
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
            this.lblBaseDir = new System.Windows.Forms.Label();
            this.lblModDir = new System.Windows.Forms.Label();
            this.txtBaseDir = new System.Windows.Forms.TextBox();
            this.txtModDir = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBaseDir
            // 
            this.lblBaseDir.Location = new System.Drawing.Point(8, 12);
            this.lblBaseDir.Name = "lblBaseDir";
            this.lblBaseDir.Size = new System.Drawing.Size(64, 21);
            this.lblBaseDir.TabIndex = 0;
            this.lblBaseDir.Text = "Base Dir:";
            this.lblBaseDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // txtBaseDir
            // 
            this.txtBaseDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBaseDir.Location = new System.Drawing.Point(80, 12);
            this.txtBaseDir.Name = "txtBaseDir";
            this.txtBaseDir.Size = new System.Drawing.Size(400, 21);
            this.txtBaseDir.TabIndex = 1;
            // 
            // txtModDir
            // 
            this.txtModDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtModDir.Location = new System.Drawing.Point(80, 40);
            this.txtModDir.Name = "txtModDir";
            this.txtModDir.Size = new System.Drawing.Size(400, 21);
            this.txtModDir.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(324, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(405, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // SelectContentLocation
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 108);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnCancel,
            this.btnOK,
            this.txtModDir,
            this.txtBaseDir,
            this.lblModDir,
            this.lblBaseDir});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectContentLocation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Content Location";
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        public AssetLocation AssetLocation
        {
            // Built anew from the boxes on each read, so the caller gets whatever is typed at that
            // moment; the setter fills both boxes.
            get { return new AssetLocation(txtBaseDir.Text, txtModDir.Text); }
            set
            {
                txtBaseDir.Text = value.BaseDirLocation;
                txtModDir.Text = value.ModDirLocation;
            }
        }
        #endregion
    }
}
