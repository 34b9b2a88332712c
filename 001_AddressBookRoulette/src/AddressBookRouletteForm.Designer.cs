namespace AddressBookRoulette
{
    partial class AddressBookRouletteForm
    {
        // <summary> 
        // Required designer variable.
        // </summary>
        private System.ComponentModel.IContainer components = null;

        // <summary> 
        // Clean up any resources being used. 
        // </summary>
        // <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // <summary> 
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.doneMenuItem = new System.Windows.Forms.MenuItem();
            this.sendMenuItem = new System.Windows.Forms.MenuItem();
            this.contactLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.doneMenuItem);
            this.mainMenu1.MenuItems.Add(this.sendMenuItem);
            // 
            // doneMenuItem
            // 
            this.doneMenuItem.Text = "Done";
            this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
            // 
            // sendMenuItem
            // 
            this.sendMenuItem.Text = "Send";
            this.sendMenuItem.Click += new System.EventHandler(this.sendMenuItem_Click);
            // 
            // contactLabel
            // 
            this.contactLabel.Location = new System.Drawing.Point(13, 79);
            this.contactLabel.Name = "contactLabel";
            this.contactLabel.Size = new System.Drawing.Size(207, 30);
            this.contactLabel.Text = "Contact";
            this.contactLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(20, 126);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(199, 32);
            this.messageLabel.Text = "Message";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AddressBookRouletteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.Size(131, 131);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.contactLabel);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "AddressBookRouletteForm";
            this.Text = "Addressbook Roulette";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AddressBookRouletteForm_KeyDown);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem doneMenuItem;
        private System.Windows.Forms.Label contactLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.MenuItem sendMenuItem;

        #endregion
    }
}
