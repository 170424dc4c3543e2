/*
 * Stand-alone login window, plus a static Login helper that the settings panel also calls. Login
 * asks the user to confirm, warning that the current cloud connection will be discarded. Only on
 * Yes does it forward the credentials to the add-in control, and its return value tells the form
 * whether to close.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud
{
    public class LoginForm : Form
    {
		private System.ComponentModel.IContainer components;
		private CheckBox httpsCheckBox;
		private Button okButton;
		private Button cancelButton;
		private TextBox cloudNameBox;
		private Label CloudLabel;
		private Label UsernameLabel;
		private TextBox userBox;
		private Label PasswordLabel;
		private TextBox passwordBox;
        
        public LoginForm()
        {
            InitializeComponent();
            // All boxes start empty, so OK stays disabled until setOKButtonEnableState sees a
            // cloud name and a password.
            okButton.Enabled = false;
        }

		public static bool Login(String cloudName, String username, String password, String securityToken, Boolean useHttps)
		{
			DialogResult dialogResult = MessageBox.Show("'UFT Mobile' will login to " + cloudName + 
			                                            ".\nCurrent cloud connection will be discarded.\n\n" + "Do you wish to continue?", "Confirmation", MessageBoxButtons.YesNo);
			if (dialogResult == DialogResult.Yes)
			{
				MobileCloudPad.getAddinControl().Login(cloudName, username, password, securityToken, useHttps);
				return true;
			}
			return false;
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			// With a blank username the password text is also passed as the security token. For
			// example, user "" and password "abc" send username "", password "abc" and token
			// "abc". Answering No leaves the form open.
			string securityToken = String.IsNullOrWhiteSpace(userBox.Text) ? passwordBox.Text : null;
			if (LoginForm.Login(cloudNameBox.Text, userBox.Text, passwordBox.Text, securityToken, httpsCheckBox.Checked)) {
				this.Close();
			}
		}

		private void CancelButtonClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void CloudNameBoxTextChanged(object sender, EventArgs e)
		{
			setOKButtonEnableState();
		}

		private void UserBoxTextChanged(object sender, EventArgs e)
		{
			setOKButtonEnableState();
		}

		private void PasswordBoxTextChanged(object sender, EventArgs e)
		{
			setOKButtonEnableState();
		}

		/// <summary>
		/// The username is not checked, so a cloud name and a password alone enable OK.
		/// </summary>
		private void setOKButtonEnableState()
		{
			okButton.Enabled = !String.IsNullOrWhiteSpace(cloudNameBox.Text) && !String.IsNullOrWhiteSpace(passwordBox.Text);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
		/// <summary>
		/// cancelButton is the form's CancelButton, so Escape closes the form. okButton is the
		/// AcceptButton, so Enter clicks it while it is enabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.passwordBox = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.userBox = new System.Windows.Forms.TextBox();
			this.UsernameLabel = new System.Windows.Forms.Label();
			this.CloudLabel = new System.Windows.Forms.Label();
			this.cloudNameBox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.httpsCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// passwordBox
			// 
			this.passwordBox.Location = new System.Drawing.Point(90, 109);
			this.passwordBox.Name = "passwordBox";
			this.passwordBox.PasswordChar = '*';
			this.passwordBox.Size = new System.Drawing.Size(174, 20);
			this.passwordBox.TabIndex = 12;
			this.passwordBox.TextChanged += new System.EventHandler(this.PasswordBoxTextChanged);
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new System.Drawing.Point(21, 112);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(63, 23);
			this.PasswordLabel.TabIndex = 11;
			this.PasswordLabel.Text = "Password:";
			// 
			// userBox
			// 
			this.userBox.Location = new System.Drawing.Point(90, 71);
			this.userBox.Name = "userBox";
			this.userBox.Size = new System.Drawing.Size(174, 20);
			this.userBox.TabIndex = 10;
			this.userBox.TextChanged += new System.EventHandler(this.UserBoxTextChanged);
			// 
			// UsernameLabel
			// 
			this.UsernameLabel.Location = new System.Drawing.Point(21, 74);
			this.UsernameLabel.Name = "UsernameLabel";
			this.UsernameLabel.Size = new System.Drawing.Size(63, 23);
			this.UsernameLabel.TabIndex = 9;
			this.UsernameLabel.Text = "Username:";
			// 
			// CloudLabel
			// 
			this.CloudLabel.Location = new System.Drawing.Point(21, 38);
			this.CloudLabel.Name = "CloudLabel";
			this.CloudLabel.Size = new System.Drawing.Size(63, 23);
			this.CloudLabel.TabIndex = 8;
			this.CloudLabel.Text = "Cloud:";
			// 
			// cloudNameBox
			// 
			this.cloudNameBox.Location = new System.Drawing.Point(90, 33);
			this.cloudNameBox.Name = "cloudNameBox";
			this.cloudNameBox.Size = new System.Drawing.Size(174, 20);
			this.cloudNameBox.TabIndex = 7;
			this.cloudNameBox.TextChanged += new System.EventHandler(this.CloudNameBoxTextChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(270, 197);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 14;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(211, 197);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(53, 23);
			this.okButton.TabIndex = 13;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// httpsCheckBox
			// 
			this.httpsCheckBox.Location = new System.Drawing.Point(21, 153);
			this.httpsCheckBox.Name = "httpsCheckBox";
			this.httpsCheckBox.Size = new System.Drawing.Size(142, 24);
			this.httpsCheckBox.TabIndex = 15;
			this.httpsCheckBox.Text = "Connect using HTTPS";
			this.httpsCheckBox.UseVisualStyleBackColor = true;
			// 
			// LoginForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(357, 237);
			this.Controls.Add(this.httpsCheckBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.passwordBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.userBox);
			this.Controls.Add(this.UsernameLabel);
			this.Controls.Add(this.CloudLabel);
			this.Controls.Add(this.cloudNameBox);
			this.Name = "LoginForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UFT Mobile Login";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
