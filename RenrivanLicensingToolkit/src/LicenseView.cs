/*
 * Lets the user type a license key and shows a status icon and message beside it. The constructor
 * creates the view model, gives it a blank icon, and then binds the key text, whether the key box
 * is enabled, the icon image and the message to model properties. The model therefore decides when
 * the key can be edited and what feedback appears. It also receives each keystroke of the key.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Renrivan.Licensing.Toolkit
{
	public class LicenseView : UserControl
	{
		private IContainer components;
		private TableLayoutPanel _layout;
		private Label _licenseIcon;
		private Label _licenseInfo;
		private TextBox _license;

     
		public LicenseViewModel ViewModel { get; private set; }


		public LicenseView()
		{
			InitializeComponent ();

			ViewModel = new LicenseViewModel ();
			// Set before the bindings so the icon label has an image as soon as the Image binding
			// reads the model.
			ViewModel.Icon = Properties.Resources.BlankIcon;

			// Each keystroke updates Key, already in upper case because of the box's
			// CharacterCasing.
			_license.DataBindings.Add (CreateBinding ("Text", "Key"));
			// Enabled is changed only by the model here, through KeyAllowed; the user cannot
			// toggle it.
			_license.DataBindings.Add (CreateBinding ("Enabled", "KeyAllowed"));
			
			_licenseIcon.DataBindings.Add (CreateBinding ("Image", "Icon"));
			_licenseInfo.DataBindings.Add (CreateBinding ("Text", "Info"));
		}


		private Binding CreateBinding (String propertyName, String dataMember)
		{
			return new Binding (propertyName, ViewModel, dataMember)
			{
				ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
				DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged
			};
		}


		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			
			base.Dispose (disposing);
		}


		#region Designer code

		private void InitializeComponent ()
		{
			_layout = new TableLayoutPanel ();
			_licenseIcon = new Label ();
			_licenseInfo = new Label ();
			_license = new TextBox ();
			_layout.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _layout
			// 
			_layout.ColumnCount = 3;
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 64F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 100F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 64F));
			// The icon sits in the right 64 px column beside the key, and the info text goes in
			// the row below the key.
			_layout.Controls.Add (_licenseIcon, 2, 1);
			_layout.Controls.Add (_licenseInfo, 1, 2);
			_layout.Controls.Add (_license, 1, 1);
			_layout.Dock = DockStyle.Fill;
			_layout.Location = new System.Drawing.Point (0, 0);
			_layout.Name = "_layout";
			_layout.RowCount = 3;
			// Rows at 230 px: 198 px split 50/50 gives 99, 32 and 99, so the 32 px key row sits
			// centred, matching the key box and icon near y 99 to 103.
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 50F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Absolute, 32F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 50F));
			_layout.Size = new System.Drawing.Size (484, 230);
			_layout.TabIndex = 0;
			// 
			// _licenseIcon
			// 
			_licenseIcon.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
			_licenseIcon.Location = new System.Drawing.Point (423, 99);
			_licenseIcon.Name = "_licenseIcon";
			_licenseIcon.Size = new System.Drawing.Size (32, 32);
			_licenseIcon.TabIndex = 1;
			// 
			// _licenseInfo
			// 
			_licenseInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			_licenseInfo.Location = new System.Drawing.Point (67, 131);
			_licenseInfo.Name = "_licenseInfo";
			_licenseInfo.Size = new System.Drawing.Size (350, 32);
			_licenseInfo.TabIndex = 2;
			_licenseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _license
			// 
			_license.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			// Typed letters become upper case before they reach Text.
			_license.CharacterCasing = CharacterCasing.Upper;
			// Fixed-width font so the key characters line up.
			_license.Font = new Font ("Courier New", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			_license.Location = new System.Drawing.Point (67, 103);
			// Limits typing and pasting to 35 characters; text set through the binding is not cut
			// to this length.
			_license.MaxLength = 35;
			_license.Name = "_license";
			_license.Size = new System.Drawing.Size (350, 24);
			_license.TabIndex = 0;
			_license.TextAlign = HorizontalAlignment.Center;
			// 
			// LicenseView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add (_layout);
			this.Name = "LicenseView";
			this.Size = new System.Drawing.Size (484, 230);
			_layout.ResumeLayout (false);
			_layout.PerformLayout ();
			this.ResumeLayout (false);
		}

		#endregion
	}
}
