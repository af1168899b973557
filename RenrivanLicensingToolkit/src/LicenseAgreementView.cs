/*
 * Shows license text read-only with an agreement check box, both bound to a view model created in
 * the constructor. The text comes from LicenseText, and ticking the box writes AgreedLicense back
 * immediately. Any selection made in the text is collapsed as soon as it happens.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renrivan.Licensing.Toolkit
{
	public class LicenseAgreementView : UserControl
	{
		private IContainer components;
		private TableLayoutPanel _layout;
		private CheckBox _agreedLicense;
		private RichTextBox _licenseText;


		/// <summary>
		/// Fixed after construction because both bindings point at this instance.
		/// </summary>
		public LicenseAgreementViewModel ViewModel { get; private set; }


		public LicenseAgreementView()
		{
			// Must precede the bindings, which attach to the controls created here.
			InitializeComponent ();

			ViewModel = new LicenseAgreementViewModel ();

			_licenseText.DataBindings.Add (CreateBinding ("Text", "LicenseText"));
			// With OnPropertyChanged, AgreedLicense changes on each click rather than when focus
			// leaves the box.
			_agreedLicense.DataBindings.Add (CreateBinding ("Checked", "AgreedLicense"));
		}


		/// <summary>
		/// Two-way binding: the control follows model notifications, and the model is updated on
		/// every change of the control property.
		/// </summary>
		private Binding CreateBinding (String propertyName, String dataMember)
		{
			return new Binding (propertyName, ViewModel, dataMember)
			{
				ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
				DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged
			};
		}


		/// <summary>
		/// Sets the selection length back to zero after each change, so the caret can move but no
		/// text stays highlighted.
		/// </summary>
		private void _licenseText_SelectionChanged (Object sender, EventArgs e)
		{
			_licenseText.SelectionLength = 0;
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
			_agreedLicense = new CheckBox ();
			_licenseText = new RichTextBox ();
			_layout.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _layout
			// 
			_layout.ColumnCount = 1;
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 484F));
			_layout.ColumnStyles.Add (new ColumnStyle ());
			_layout.Controls.Add (_agreedLicense, 0, 1);
			_layout.Controls.Add (_licenseText, 0, 0);
			_layout.Dock = DockStyle.Fill;
			_layout.Location = new System.Drawing.Point (0, 0);
			_layout.Name = "_layout";
			_layout.RowCount = 2;
			// Of the 230 px height, about 201 px (87.4 %) goes to the license text and about 29 px
			// to the check box row.
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 87.39130F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 12.60870F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Absolute, 20F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Absolute, 20F));
			_layout.Size = new System.Drawing.Size (484, 230);
			_layout.TabIndex = 0;
			// 
			// _agreedLicense
			// 
			_agreedLicense.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_layout.SetColumnSpan (_agreedLicense, 2);
			_agreedLicense.Location = new System.Drawing.Point (3, 203);
			_agreedLicense.Name = "_agreedLicense";
			_agreedLicense.Size = new System.Drawing.Size (478, 24);
			_agreedLicense.TabIndex = 3;
			_agreedLicense.Text = "I agree!";
			_agreedLicense.UseVisualStyleBackColor = true;
			// 
			// _licenseText
			// 
			_licenseText.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			// Arrow cursor instead of a text cursor, in line with the text not being selectable.
			_licenseText.Cursor = System.Windows.Forms.Cursors.Default;
			_licenseText.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			_licenseText.Location = new System.Drawing.Point (3, 7);
			_licenseText.Name = "_licenseText";
			// Blocks typing only; the binding still sets Text from LicenseText.
			_licenseText.ReadOnly = true;
			_licenseText.ScrollBars = RichTextBoxScrollBars.Vertical;
			_licenseText.Size = new System.Drawing.Size (478, 185);
			_licenseText.TabIndex = 2;
			_licenseText.Text = "";
			_licenseText.SelectionChanged += new EventHandler (_licenseText_SelectionChanged);
			// 
			// LicenseAgreementView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add (_layout);
			this.Name = "LicenseAgreementView";
			this.Size = new System.Drawing.Size (484, 230);
			_layout.ResumeLayout (false);
			this.ResumeLayout (false);
		}

		#endregion
	}
}
