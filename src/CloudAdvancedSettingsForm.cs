/*
 * Keeps the CloudSettingsDialog it is given and edits that dialog's cloudPage in place: the box
 * starts with the dialog's value, and only the OK handler writes the box back.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud
{
    /// <summary>
    /// Modal dialog that edits the cloud page of the CloudSettingsDialog it receives. OK writes
    /// the page back into the dialog; Cancel leaves it.
    /// </summary>
    public class CloudAdvancedSettingsForm : Form
    {
		private System.ComponentModel.IContainer components;
		private CloudSettingsDialog settingsDialog;
		private Button okButton;
		private Button cancelButton;
		private Label PageLabel;
		private TextBox pageBox;

        public CloudAdvancedSettingsForm(CloudSettingsDialog settingsDialog)
        {
            InitializeComponent();
            this.settingsDialog = settingsDialog;
            // This needs InitializeComponent to run first, because pageBox is created there.
            pageBox.Text = settingsDialog.cloudPage;
        }

		private void OkButtonClick(object sender, EventArgs e)
		{
			settingsDialog.cloudPage = pageBox.Text;
			this.Close();
		}

		private void CancelButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Enter clicks OK and Escape clicks Cancel through AcceptButton and CancelButton, so both
		/// keys take the same paths as the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageBox = new System.Windows.Forms.TextBox();
			this.PageLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pageBox
			// 
			this.pageBox.Location = new System.Drawing.Point(90, 33);
			this.pageBox.Name = "pageBox";
			this.pageBox.Size = new System.Drawing.Size(174, 20);
			this.pageBox.TabIndex = 7;
			// 
			// PageLabel
			// 
			this.PageLabel.Location = new System.Drawing.Point(21, 38);
			this.PageLabel.Name = "PageLabel";
			this.PageLabel.Size = new System.Drawing.Size(63, 23);
			this.PageLabel.TabIndex = 6;
			this.PageLabel.Text = "Cloud page:";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(270, 80);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(211, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(53, 23);
			this.okButton.TabIndex = 8;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// CloudAdvancedSettingsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(357, 120);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.pageBox);
			this.Controls.Add(this.PageLabel);
			this.Name = "CloudAdvancedSettingsForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Advanced Cloud Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
