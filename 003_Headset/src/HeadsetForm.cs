/*
 * Shows on a Windows Mobile form whether a headset is attached. It reads the
 * HardwareHeadsetPresent system property once in the constructor, then keeps the label current
 * from the SystemState Changed event. Both places write the same two label texts, so a change to
 * one should be made in the other. Choosing Done ends the application.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsMobile.Status;

namespace Headset
{
    public class HeadsetForm : Form
    {
        private MainMenu mainMenu1;
        private MenuItem doneMenuItem;
        private Label headsetPresentLabel;
        /// <summary>
        /// Held in a field so the monitor and its Changed subscription stay referenced for the
        /// form's lifetime.
        /// </summary>
        private SystemState headsetState; // monitor conditions

        public HeadsetForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Query for the value of the HardwareHeadsetPresent system property.
            // Note: the application could also wait for a change event instead.

            bool headsetPresent = Convert.ToBoolean(SystemState.GetValue(SystemProperty.HardwareHeadsetPresent));
            // Convert.ToBoolean gives true for a nonzero number, and a null value converts to
            // false, which shows "No Headset".
            if ( headsetPresent == true)
            {
                headsetPresentLabel.Text = "Headset Present";
            }
            else
            {
                headsetPresentLabel.Text = "No Headset";
            }

            // start monitoring the headset
            // Create a monitor for the headset present condition
            headsetState = new SystemState(SystemProperty.HardwareHeadsetPresent);
            headsetState.Changed += new ChangeEventHandler(headsetState_Changed);
        }

        private void headsetState_Changed(object sender, ChangeEventArgs args)
        {
            // NewValue holds the property's new value and is converted the same way as in the
            // constructor.
            bool headsetPresent = Convert.ToBoolean(args.NewValue);

            if (headsetPresent == true)
            {
                headsetPresentLabel.Text = "Headset Present";
            }
            else
            {
                headsetPresentLabel.Text = "No Headset";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null here, because InitializeComponent never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.headsetPresentLabel = new System.Windows.Forms.Label();
            this.doneMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.doneMenuItem);
            // 
            // headsetPresentLabel
            // 
            this.headsetPresentLabel.Location = new System.Drawing.Point(14, 44);
            this.headsetPresentLabel.Name = "headsetPresentLabel";
            this.headsetPresentLabel.Size = new System.Drawing.Size(152, 22);
            // 
            // doneMenuItem
            // 
            this.doneMenuItem.Text = "Done";
            this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
            // 
            // HeadsetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.headsetPresentLabel);
            this.Menu = this.mainMenu1;
            this.Name = "HeadsetForm";
            this.Text = "Headset Detector";
            this.ResumeLayout(false);
        }

        #endregion

        private void doneMenuItem_Click(object sender, EventArgs e)
        {
            // Exit closes the form and lets Application.Run in Main return.
            Application.Exit();
        }
    }
}
