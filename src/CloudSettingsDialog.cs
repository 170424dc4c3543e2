/*
 * Edits the current user's cloud connection settings: cloud name, either a username and password
 * or a security token, HTTPS, and a page value kept in the public cloudPage field. The
 * CloudSettings property is the exchange point. Its setter fills the controls from a settings
 * object, or clears the master checkbox for null. Its getter builds a new object and encrypts the
 * secret through the add-in control. setEnableState and setLoginNowEnableState, run from the event
 * handlers, keep the controls consistent with the master checkbox, the login mode and the entered
 * text, and Login Now hands the plain-text entries to LoginForm.Login.
 */
using System;
using System.Windows.Forms;
using WebControlLib.Settings;

namespace MobileCloud
{
	public class CloudSettingsDialog : UserControl
	{
		/// <summary>
		/// No control here shows this value; the CloudSettings setter and getter carry it through
		/// unchanged. It starts at the library's default page.
		/// </summary>
		public string cloudPage = CloudSettings.PageDefaultValue;
		private System.ComponentModel.IContainer components;
		private Button loginButton;
		private CheckBox httpsCheckBox;
		private Button advancedButton;
		private TextBox passwordBox;
		private Label PasswordLabel;
		private TextBox userBox;
		private Label UsernameLabel;
		private Label CloudLabel;
		private CheckBox cloudSettingsChecbox;
		private TextBox securityTokenTextBox;
		private RadioButton usernamePasswordRadioButton;
		private RadioButton securityTokenRadioButton;
		private Label securityTokenLabel;
		private TextBox cloudNameBox;
		private Label LoginLabel;

        public CloudSettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Visibility depends only on the chosen login mode, while enabled state also needs the
        /// master checkbox. The fields of the selected mode therefore stay visible but greyed out
        /// when per-user settings are off.
        /// </summary>
        private void setEnableState()
        {
            cloudNameBox.Enabled = cloudSettingsChecbox.Checked;
            CloudLabel.Enabled = cloudSettingsChecbox.Checked;
            LoginLabel.Enabled = cloudSettingsChecbox.Checked;

            usernamePasswordRadioButton.Enabled = cloudSettingsChecbox.Checked;
            securityTokenRadioButton.Enabled = cloudSettingsChecbox.Checked;
            userBox.Visible = usernamePasswordRadioButton.Checked;
            passwordBox.Visible = usernamePasswordRadioButton.Checked;
            UsernameLabel.Visible = usernamePasswordRadioButton.Checked;
            PasswordLabel.Visible = usernamePasswordRadioButton.Checked;
            userBox.Enabled = cloudSettingsChecbox.Checked && usernamePasswordRadioButton.Checked;
            passwordBox.Enabled = cloudSettingsChecbox.Checked && usernamePasswordRadioButton.Checked;
            UsernameLabel.Enabled = cloudSettingsChecbox.Checked && usernamePasswordRadioButton.Checked;
            PasswordLabel.Enabled = cloudSettingsChecbox.Checked && usernamePasswordRadioButton.Checked;
            securityTokenLabel.Visible = securityTokenRadioButton.Checked;
            securityTokenTextBox.Visible = securityTokenRadioButton.Checked;
            securityTokenLabel.Enabled = cloudSettingsChecbox.Checked && securityTokenRadioButton.Checked;
            securityTokenTextBox.Enabled = cloudSettingsChecbox.Checked && securityTokenRadioButton.Checked;
            advancedButton.Enabled = cloudSettingsChecbox.Checked && usernamePasswordRadioButton.Checked;
            httpsCheckBox.Enabled = cloudSettingsChecbox.Checked;

            // The master checkbox and the login mode also gate the login button, so its state is
            // recomputed here.
            setLoginNowEnableState();
        }

        /// <summary>
        /// Example: checkbox ticked, cloud "c", user mode, user "a", password "  " gives false,
        /// because whitespace-only text counts as empty; the token box is ignored in that mode.
        /// </summary>
        private void setLoginNowEnableState()
        {
            loginButton.Enabled = cloudSettingsChecbox.Checked && !String.IsNullOrWhiteSpace(cloudNameBox.Text) && (
				(usernamePasswordRadioButton.Checked && !String.IsNullOrWhiteSpace(userBox.Text) && !String.IsNullOrWhiteSpace(passwordBox.Text)) ||
                (securityTokenRadioButton.Checked && !String.IsNullOrWhiteSpace(securityTokenTextBox.Text)));
        }

		private void CloudSettingsCheckedChanged(object sender, EventArgs e)
		{
            setEnableState();
		}

		public CloudSettings CloudSettings
		{
			get
			{
                // Only the secret of the selected mode is set; the other mode's fields keep
                // whatever new CloudSettings() gives them.
                if (cloudSettingsChecbox.Checked) {
                    CloudSettings cloudSettings = new CloudSettings();
                    cloudSettings.CloudName = cloudNameBox.Text;
                    if (usernamePasswordRadioButton.Checked) {
                        cloudSettings.Username = userBox.Text;
                        cloudSettings.Password = Encrypt(passwordBox.Text);
                    } else {
                        cloudSettings.SecurityToken = Encrypt(securityTokenTextBox.Text);
                    }
                    cloudSettings.Page = cloudPage;
                    cloudSettings.UseHttps = httpsCheckBox.Checked;
					
					return cloudSettings;
				}

				return null;
			}
			set
			{
				if (null != value)
				{
                    cloudNameBox.Text = value.CloudName;
                    // A blank or whitespace token selects username/password mode, so a stored
                    // token wins when both are present.
                    if (String.IsNullOrWhiteSpace(value.SecurityToken)) {
                        usernamePasswordRadioButton.Checked = true;
                        userBox.Text = value.Username;
                        passwordBox.Text = Decrypt(value.Password);
                    } else {
                        securityTokenRadioButton.Checked = true;
                        securityTokenTextBox.Text = Decrypt(value.SecurityToken);
                    }
                    cloudPage = value.Page;
                    httpsCheckBox.Checked = value.UseHttps;
				}
				// Set after the fields are loaded. setEnableState follows explicitly because
				// CheckedChanged only fires when Checked actually changes.
				cloudSettingsChecbox.Checked = null != value;
                setEnableState();
			}
		}

		/// <summary>
		/// The add-in control is looked up on every call. The stored Password and SecurityToken are
		/// whatever EncryptStr returns, and the setter reverses them with DecryptStr.
		/// </summary>
		private string Encrypt(string str)
		{
            return MobileCloudPad.getAddinControl().EncryptStr(str);
		}

        private string Decrypt(string encodedStr) {
            return MobileCloudPad.getAddinControl().DecryptStr(encodedStr);
        }

        private void AdvancedButtonClick(object sender, EventArgs e)
        {
            // The form is handed this control, shown modally, and disposed once it closes.
            CloudAdvancedSettingsForm cloudAdvancedSettings = new CloudAdvancedSettingsForm(this);
            cloudAdvancedSettings.ShowDialog();
            cloudAdvancedSettings.Dispose();
        }

        private void LoginButtonClick(object sender, EventArgs e)
        {
            // Values come straight from the boxes, unencrypted, with null for the fields of the
            // unselected mode.
            string username = usernamePasswordRadioButton.Checked ? userBox.Text : null;
            string password = usernamePasswordRadioButton.Checked ? passwordBox.Text : null;
            string securityToken = securityTokenRadioButton.Checked ? securityTokenTextBox.Text : null;
            LoginForm.Login(cloudNameBox.Text, username, password, securityToken, httpsCheckBox.Checked);
        }

		private void CloudNameBoxTextChanged(object sender, EventArgs e)
		{
			this.setLoginNowEnableState();
		}

		private void UserBoxTextChanged(object sender, EventArgs e)
		{
			this.setLoginNowEnableState();
		}

		private void PasswordBoxTextChanged(object sender, EventArgs e)
		{
			this.setLoginNowEnableState();
		}

		/// <summary>
		/// Switching mode unchecks one radio button and checks the other, so this handler and the
		/// token handler both run, each redoing the full state.
		/// </summary>
		private void usernamePasswordRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.setEnableState();
		}

		private void securityTokenRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.setEnableState();
		}

		private void securityTokenTextBox_TextChanged(object sender, EventArgs e)
		{
			this.setLoginNowEnableState();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires every event handler used above. The user credentials mode starts selected, and the
		/// token box and label start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.cloudSettingsChecbox = new System.Windows.Forms.CheckBox();
			this.CloudLabel = new System.Windows.Forms.Label();
			this.UsernameLabel = new System.Windows.Forms.Label();
			this.userBox = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.passwordBox = new System.Windows.Forms.TextBox();
			this.advancedButton = new System.Windows.Forms.Button();
			this.httpsCheckBox = new System.Windows.Forms.CheckBox();
			this.loginButton = new System.Windows.Forms.Button();
			this.securityTokenTextBox = new System.Windows.Forms.TextBox();
			this.usernamePasswordRadioButton = new System.Windows.Forms.RadioButton();
			this.securityTokenRadioButton = new System.Windows.Forms.RadioButton();
			this.securityTokenLabel = new System.Windows.Forms.Label();
			this.cloudNameBox = new System.Windows.Forms.TextBox();
			this.LoginLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cloudSettingsChecbox
			// 
			this.cloudSettingsChecbox.Location = new System.Drawing.Point(17, 1);
			this.cloudSettingsChecbox.Name = "cloudSettingsChecbox";
			this.cloudSettingsChecbox.Size = new System.Drawing.Size(174, 24);
			this.cloudSettingsChecbox.TabIndex = 0;
			this.cloudSettingsChecbox.Text = "Enable user specific settings";
			this.cloudSettingsChecbox.CheckedChanged += new System.EventHandler(this.CloudSettingsCheckedChanged);
			// 
			// CloudLabel
			// 
			this.CloudLabel.Location = new System.Drawing.Point(18, 31);
			this.CloudLabel.Name = "CloudLabel";
			this.CloudLabel.Size = new System.Drawing.Size(63, 23);
			this.CloudLabel.TabIndex = 2;
			this.CloudLabel.Text = "Cloud:";
			// 
			// UsernameLabel
			// 
			this.UsernameLabel.Location = new System.Drawing.Point(18, 127);
			this.UsernameLabel.Name = "UsernameLabel";
			this.UsernameLabel.Size = new System.Drawing.Size(63, 23);
			this.UsernameLabel.TabIndex = 3;
			this.UsernameLabel.Text = "Username:";
			// 
			// userBox
			// 
			this.userBox.Location = new System.Drawing.Point(83, 124);
			this.userBox.Name = "userBox";
			this.userBox.Size = new System.Drawing.Size(174, 20);
			this.userBox.TabIndex = 4;
			this.userBox.TextChanged += new System.EventHandler(this.UserBoxTextChanged);
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new System.Drawing.Point(18, 158);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(63, 23);
			this.PasswordLabel.TabIndex = 5;
			this.PasswordLabel.Text = "Password:";
			// 
			// passwordBox
			// 
			this.passwordBox.Location = new System.Drawing.Point(83, 155);
			this.passwordBox.Name = "passwordBox";
			this.passwordBox.PasswordChar = '*';
			this.passwordBox.Size = new System.Drawing.Size(174, 20);
			this.passwordBox.TabIndex = 6;
			this.passwordBox.TextChanged += new System.EventHandler(this.PasswordBoxTextChanged);
			// 
			// advancedButton
			// 
			this.advancedButton.Location = new System.Drawing.Point(18, 236);
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Size = new System.Drawing.Size(75, 23);
			this.advancedButton.TabIndex = 7;
			this.advancedButton.Text = "Advanced...";
			this.advancedButton.UseVisualStyleBackColor = true;
			this.advancedButton.Click += new System.EventHandler(this.AdvancedButtonClick);
			// 
			// httpsCheckBox
			// 
			this.httpsCheckBox.Location = new System.Drawing.Point(18, 202);
			this.httpsCheckBox.Name = "httpsCheckBox";
			this.httpsCheckBox.Size = new System.Drawing.Size(142, 24);
			this.httpsCheckBox.TabIndex = 16;
			this.httpsCheckBox.Text = "Connect using HTTPS";
			this.httpsCheckBox.UseVisualStyleBackColor = true;
			// 
			// loginButton
			// 
			this.loginButton.Location = new System.Drawing.Point(279, 236);
			this.loginButton.Name = "loginButton";
			this.loginButton.Size = new System.Drawing.Size(75, 23);
			this.loginButton.TabIndex = 17;
			this.loginButton.Text = "Login Now!";
			this.loginButton.UseVisualStyleBackColor = true;
			this.loginButton.Click += new System.EventHandler(this.LoginButtonClick);
			// 
			// securityTokenTextBox
			// 
			this.securityTokenTextBox.Enabled = false;
			this.securityTokenTextBox.Location = new System.Drawing.Point(17, 124);
			this.securityTokenTextBox.Name = "securityTokenTextBox";
			this.securityTokenTextBox.PasswordChar = '*';
			this.securityTokenTextBox.Size = new System.Drawing.Size(223, 20);
			this.securityTokenTextBox.TabIndex = 19;
			this.securityTokenTextBox.TextChanged += new System.EventHandler(this.securityTokenTextBox_TextChanged);
			// 
			// usernamePasswordRadioButton
			// 
			this.usernamePasswordRadioButton.AutoSize = true;
			this.usernamePasswordRadioButton.Checked = true;
			this.usernamePasswordRadioButton.Location = new System.Drawing.Point(17, 95);
			this.usernamePasswordRadioButton.Name = "usernamePasswordRadioButton";
			this.usernamePasswordRadioButton.Size = new System.Drawing.Size(101, 17);
			this.usernamePasswordRadioButton.TabIndex = 20;
			this.usernamePasswordRadioButton.TabStop = true;
			this.usernamePasswordRadioButton.Text = "User credentials";
			this.usernamePasswordRadioButton.UseVisualStyleBackColor = true;
			this.usernamePasswordRadioButton.CheckedChanged += new System.EventHandler(this.usernamePasswordRadioButton_CheckedChanged);
			// 
			// securityTokenRadioButton
			// 
			this.securityTokenRadioButton.AutoSize = true;
			this.securityTokenRadioButton.Location = new System.Drawing.Point(138, 95);
			this.securityTokenRadioButton.Name = "securityTokenRadioButton";
			this.securityTokenRadioButton.Size = new System.Drawing.Size(93, 17);
			this.securityTokenRadioButton.TabIndex = 21;
			this.securityTokenRadioButton.Text = "Security token";
			this.securityTokenRadioButton.UseVisualStyleBackColor = true;
			this.securityTokenRadioButton.CheckedChanged += new System.EventHandler(this.securityTokenRadioButton_CheckedChanged);
			// 
			// securityTokenLabel
			// 
			this.securityTokenLabel.AutoSize = true;
			this.securityTokenLabel.Enabled = false;
			this.securityTokenLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.securityTokenLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.securityTokenLabel.Location = new System.Drawing.Point(14, 150);
			this.securityTokenLabel.Name = "securityTokenLabel";
			this.securityTokenLabel.Size = new System.Drawing.Size(88, 13);
			this.securityTokenLabel.TabIndex = 22;
			this.securityTokenLabel.Text = "Paste token here";
			// 
			// cloudNameBox
			// 
			this.cloudNameBox.Location = new System.Drawing.Point(66, 26);
			this.cloudNameBox.Name = "cloudNameBox";
			this.cloudNameBox.Size = new System.Drawing.Size(174, 20);
			this.cloudNameBox.TabIndex = 1;
			this.cloudNameBox.TextChanged += new System.EventHandler(this.CloudNameBoxTextChanged);
			// 
			// LoginLabel
			// 
			this.LoginLabel.AutoSize = true;
			this.LoginLabel.Location = new System.Drawing.Point(17, 71);
			this.LoginLabel.Name = "LoginLabel";
			this.LoginLabel.Size = new System.Drawing.Size(58, 13);
			this.LoginLabel.TabIndex = 23;
			this.LoginLabel.Text = "Login with:";
			// 
			// CloudSettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.LoginLabel);
			this.Controls.Add(this.cloudNameBox);
			this.Controls.Add(this.securityTokenLabel);
			this.Controls.Add(this.securityTokenRadioButton);
			this.Controls.Add(this.usernamePasswordRadioButton);
			this.Controls.Add(this.securityTokenTextBox);
			this.Controls.Add(this.loginButton);
			this.Controls.Add(this.httpsCheckBox);
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.passwordBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.userBox);
			this.Controls.Add(this.UsernameLabel);
			this.Controls.Add(this.CloudLabel);
			this.Controls.Add(this.cloudSettingsChecbox);
			this.Name = "CloudSettingsDialog";
			this.Size = new System.Drawing.Size(389, 272);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
