/*
 * Edits per-user log and general settings through a panel gated by one master checkbox.
 * SetSettings copies two settings objects into the controls and ticks the master checkbox when
 * either is non-null. GetLogSettings and GetGeneralSettings build fresh objects from the controls,
 * or return null while the master checkbox is clear. setEnableState keeps the inner controls
 * enabled only while that checkbox is ticked.
 */
using System;
using System.Windows.Forms;

using WebControlLib.Settings;

namespace MobileCloud
{
	public class AdvancedSettingsDialog : UserControl
	{
		private System.ComponentModel.IContainer components;
		private CheckBox tempImagesBox;
		private CheckBox logBox;
		private CheckBox advancedSettingsChecbox;
		private Label retriesLabel;
		private TextBox retriesBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer. 
		// It can be edited by using the Windows Form Designer.  
		// Do not attempt to modify it by using the code editor.
		private void InitializeComponent()
		{
			this.retriesBox = new System.Windows.Forms.TextBox();
			this.retriesLabel = new System.Windows.Forms.Label();
			this.advancedSettingsChecbox = new System.Windows.Forms.CheckBox();
			this.logBox = new System.Windows.Forms.CheckBox();
			this.tempImagesBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// retriesBox
			// 
			this.retriesBox.Location = new System.Drawing.Point(225, 140);
			this.retriesBox.Name = "retriesBox";
			this.retriesBox.Size = new System.Drawing.Size(55, 20);
			this.retriesBox.TabIndex = 13;
			// 
			// retriesLabel
			// 
			this.retriesLabel.Location = new System.Drawing.Point(39, 143);
			this.retriesLabel.Name = "retriesLabel";
			this.retriesLabel.Size = new System.Drawing.Size(163, 23);
			this.retriesLabel.TabIndex = 12;
			this.retriesLabel.Text = "Maximum HTTP request retries:";
			// 
			// advancedSettingsChecbox
			// 
			this.advancedSettingsChecbox.Location = new System.Drawing.Point(17, 17);
			this.advancedSettingsChecbox.Name = "advancedSettingsChecbox";
			this.advancedSettingsChecbox.Size = new System.Drawing.Size(174, 24);
			this.advancedSettingsChecbox.TabIndex = 7;
			this.advancedSettingsChecbox.Text = "Enable user specific settings";
			this.advancedSettingsChecbox.CheckedChanged += new System.EventHandler(this.AdvancedSettingsChecboxCheckedChanged);
			// 
			// logBox
			// 
			this.logBox.Location = new System.Drawing.Point(39, 58);
			this.logBox.Name = "logBox";
			this.logBox.Size = new System.Drawing.Size(104, 24);
			this.logBox.TabIndex = 14;
			this.logBox.Text = "Enable logging";
			this.logBox.UseVisualStyleBackColor = true;
			// 
			// tempImagesBox
			// 
			this.tempImagesBox.Location = new System.Drawing.Point(41, 101);
			this.tempImagesBox.Name = "tempImagesBox";
			this.tempImagesBox.Size = new System.Drawing.Size(173, 24);
			this.tempImagesBox.TabIndex = 15;
			this.tempImagesBox.Text = "Keep temporary images";
			this.tempImagesBox.UseVisualStyleBackColor = true;
			// 
			// AdvancedSettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tempImagesBox);
			this.Controls.Add(this.logBox);
			this.Controls.Add(this.retriesBox);
			this.Controls.Add(this.retriesLabel);
			this.Controls.Add(this.advancedSettingsChecbox);
			this.Name = "AdvancedSettingsDialog";
			this.Size = new System.Drawing.Size(358, 223);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public AdvancedSettingsDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Every inner control follows the master checkbox, so clearing it greys out logging,
		/// temporary images and the retries field together.
		/// </summary>
		private void setEnableState()
		{
			logBox.Enabled = advancedSettingsChecbox.Checked;
			tempImagesBox.Enabled = advancedSettingsChecbox.Checked;
			retriesLabel.Enabled = advancedSettingsChecbox.Checked;
			retriesBox.Enabled = advancedSettingsChecbox.Checked;
		}

		void AdvancedSettingsChecboxCheckedChanged(object sender, EventArgs e)
		{
			this.setEnableState();
		}

		/// <summary>
		/// The private setters only fill the controls, and the checkbox is set afterwards. If only
		/// one argument is null the box is still ticked, so the getters later return objects for
		/// both, the null one carrying the defaults its setter wrote. setEnableState is called
		/// explicitly because CheckedChanged does not fire when Checked keeps its value.
		/// </summary>
		public void SetSettings(LogSettings logSettings, GeneralSettings generalSettings)
		{
			this.LogSettings = logSettings;
			this.GeneralSettings = generalSettings;

			advancedSettingsChecbox.Checked = (logSettings != null) || (generalSettings != null);
			setEnableState();
		}

		public LogSettings GetLogSettings()
		{
			return this.LogSettings;
		}

		public GeneralSettings GetGeneralSettings()
		{
			return this.GeneralSettings;
		}

		/// <summary>
		/// The getter builds a new object on each read rather than returning the one passed to
		/// SetSettings; null means per-user settings are switched off.
		/// </summary>
		private LogSettings LogSettings
		{
			get
			{
				if (advancedSettingsChecbox.Checked)
				{
					LogSettings logSettings = new LogSettings();
					logSettings.Enabled = logBox.Checked;
					
					return logSettings;
				}

				return null;
			}
			set
			{
				if (null != value)
				{
					logBox.Checked = value.Enabled; 
				}
				else
				{
					logBox.Checked = WebControlLib.Settings.LogSettings.EnabledDefaultValue;
				}
			}
		}

		private GeneralSettings GeneralSettings
		{
			get
			{
				if (advancedSettingsChecbox.Checked)
				{
					GeneralSettings generalSettings = new GeneralSettings();
					generalSettings.KeepTempImage = tempImagesBox.Checked;
					// Text that is not a valid Int32 becomes the library default instead of
					// raising an error.
					generalSettings.HttpRequestMaxRetries = convertStringToInt(retriesBox.Text, WebControlLib.Settings.GeneralSettings.HttpRequestMaxRetriesDefaultValue);

					return generalSettings;
				}

				return null;
			}
			set
			{
				if (null != value)
				{
					tempImagesBox.Checked = value.KeepTempImage;
					retriesBox.Text = value.HttpRequestMaxRetries.ToString();
				}
				else
				{
					tempImagesBox.Checked = WebControlLib.Settings.GeneralSettings.KeepTempImageDefaultValue;
					retriesBox.Text = WebControlLib.Settings.GeneralSettings.HttpRequestMaxRetriesDefaultValue.ToString();
				}
			}
		}

		/// <summary>
		/// Returns defaultValue on any exception from Convert.ToInt32: "abc" and "" throw
		/// FormatException and "99999999999" throws OverflowException, each yielding defaultValue.
		/// " 5 " parses to 5 because surrounding whitespace is allowed, and "-3" is returned as is.
		/// </summary>
		private int convertStringToInt(string str, int defaultValue)
		{
			try
			{
				return Convert.ToInt32(str);
			}
			catch (Exception)
			{
				//ignored
			}

			return defaultValue;
		}
	} // class AdvancedSettingsDialog
} // namespace MobileCloud
