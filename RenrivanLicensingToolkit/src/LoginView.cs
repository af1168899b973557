/*
 * Collects a server address, user name, password and one of four authentication choices into a
 * view model. The constructor creates the model, marks default credentials as chosen to match the
 * radio button checked at design time, and binds each text box's text and enabled state. The model
 * therefore decides which fields accept input. The radio buttons are not bound; they share one
 * handler that copies all four checked states into the model whenever any of them changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renrivan.Licensing.Toolkit
{
	public class LoginView : UserControl
	{
		private IContainer components;
		private TableLayoutPanel _layout;
		private Label _addressLabel;
		private Label _userNameLabel;
		private Label _passwordLabel;
		private Label _methodLabel;
		/// <summary>
		/// All four radio buttons share _layout as their parent, so WinForms treats them as one
		/// group and checking one unchecks the others.
		/// </summary>
		private RadioButton _federatedAuthentication;
		private RadioButton _formsAuthentication;
		private TextBox _password;
		private TextBox _userName;
		private TextBox _address;
		private RadioButton _defaultCredentials;
		private RadioButton _customCredentials;
     
		/// <summary>
		/// Fixed after construction, since all bindings and the radio handler point at this
		/// instance.
		/// </summary>
		public LoginViewModel ViewModel { get; private set; }


		public LoginView()
		{
			// Creates the controls that the bindings attach to; ViewModel is still null while it
			// runs.
			InitializeComponent ();

			ViewModel = new LoginViewModel ();
			// Mirrors the design-time Checked state of _defaultCredentials, since the radio
			// handler does not run for that initial state.
			ViewModel.UseDefaultCredentials = true;

			_address.DataBindings.Add (CreateBinding ("Text", "Address"));
			// Enabled is driven by AddressAllowed; the user cannot change it, so this two-way
			// binding only flows from the model.
			_address.DataBindings.Add (CreateBinding ("Enabled", "AddressAllowed"));

			_userName.DataBindings.Add (CreateBinding ("Text", "UserName"));
			_userName.DataBindings.Add (CreateBinding ("Enabled", "UserNameAllowed"));
			
			// Each keystroke copies the password into the model as plain text;
			// UseSystemPasswordChar only masks what is drawn.
			_password.DataBindings.Add (CreateBinding ("Text", "Password"));
			_password.DataBindings.Add (CreateBinding ("Enabled", "PasswordAllowed"));
		}


		/// <summary>
		/// Two-way binding: the control follows model notifications, and the model is written on
		/// every change of the control property rather than on validation.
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
		/// Runs once for the button that loses its check and once for the one that gains it. Each
		/// pass writes all four checked states, so the model receives the group's current state
		/// whichever event comes first. For example, moving from Windows (default) to Forms ends
		/// with false, false, true, false written.
		/// </summary>
		private void Authentication_CheckedChanged (Object sender, EventArgs e)
		{
			ViewModel.UseDefaultCredentials = _defaultCredentials.Checked;
			ViewModel.UseCustomCredentials = _customCredentials.Checked;
			ViewModel.UseFormsAuthentication = _formsAuthentication.Checked;
			ViewModel.UseFederatedAuthentication = _federatedAuthentication.Checked;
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
			_federatedAuthentication = new RadioButton ();
			_formsAuthentication = new RadioButton ();
			_password = new TextBox ();
			_userName = new TextBox ();
			_addressLabel = new Label ();
			_userNameLabel = new Label ();
			_passwordLabel = new Label ();
			_methodLabel = new Label ();
			_address = new TextBox ();
			_defaultCredentials = new RadioButton ();
			_customCredentials = new RadioButton ();
			_layout.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _layout
			// 
			_layout.ColumnCount = 3;
			// Columns: 100 px for labels and two 50 % columns sharing the remaining 384 px, 192
			// each; the text boxes span both, 378 px wide after margins.
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 100F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 50F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 50F));
			// Radio grid: Windows default and custom in column 1, Forms and Federated in column 2,
			// rows 3 and 4; tab order runs 7 to 10 down each column.
			_layout.Controls.Add (_federatedAuthentication, 2, 4);
			_layout.Controls.Add (_formsAuthentication, 2, 3);
			_layout.Controls.Add (_password, 1, 2);
			_layout.Controls.Add (_userName, 1, 1);
			_layout.Controls.Add (_addressLabel, 0, 0);
			_layout.Controls.Add (_userNameLabel, 0, 1);
			_layout.Controls.Add (_passwordLabel, 0, 2);
			_layout.Controls.Add (_methodLabel, 0, 3);
			_layout.Controls.Add (_address, 1, 0);
			_layout.Controls.Add (_defaultCredentials, 1, 3);
			_layout.Controls.Add (_customCredentials, 1, 4);
			_layout.Dock = DockStyle.Fill;
			_layout.Location = new System.Drawing.Point (0, 0);
			_layout.Name = "_layout";
			_layout.RowCount = 5;
			// Rows at 230 px: 57.5 each for address, user name and password, and 28.75 each for
			// the two radio rows, matching the 57 px label heights.
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 25F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 25F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 25F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 12.5F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 12.5F));
			_layout.Size = new System.Drawing.Size (484, 230);
			_layout.TabIndex = 0;
			// 
			// _federatedAuthentication
			// 
			_federatedAuthentication.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_federatedAuthentication.Location = new System.Drawing.Point (295, 202);
			_federatedAuthentication.Name = "_federatedAuthentication";
			_federatedAuthentication.Size = new System.Drawing.Size (186, 25);
			_federatedAuthentication.TabIndex = 10;
			_federatedAuthentication.Text = "Federated";
			_federatedAuthentication.UseVisualStyleBackColor = true;
			_federatedAuthentication.CheckedChanged += new EventHandler (Authentication_CheckedChanged);
			// 
			// _formsAuthentication
			// 
			_formsAuthentication.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_formsAuthentication.Location = new System.Drawing.Point (295, 174);
			_formsAuthentication.Name = "_formsAuthentication";
			_formsAuthentication.Size = new System.Drawing.Size (186, 22);
			_formsAuthentication.TabIndex = 9;
			_formsAuthentication.Text = "Forms";
			_formsAuthentication.UseVisualStyleBackColor = true;
			_formsAuthentication.CheckedChanged += new EventHandler (Authentication_CheckedChanged);
			// 
			// _password
			// 
			_password.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			_layout.SetColumnSpan (_password, 2);
			_password.Location = new System.Drawing.Point (103, 132);
			_password.Name = "_password";
			_password.Size = new System.Drawing.Size (378, 20);
			_password.TabIndex = 5;
			_password.UseSystemPasswordChar = true;
			// 
			// _userName
			// 
			_userName.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			_layout.SetColumnSpan (_userName, 2);
			_userName.Location = new System.Drawing.Point (103, 75);
			_userName.Name = "_userName";
			_userName.Size = new System.Drawing.Size (378, 20);
			_userName.TabIndex = 3;
			// 
			// _addressLabel
			// 
			_addressLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_addressLabel.Location = new System.Drawing.Point (3, 0);
			_addressLabel.Name = "_addressLabel";
			_addressLabel.Size = new System.Drawing.Size (94, 57);
			_addressLabel.TabIndex = 0;
			_addressLabel.Text = "Address:";
			_addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _userNameLabel
			// 
			_userNameLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_userNameLabel.Location = new System.Drawing.Point (3, 57);
			_userNameLabel.Name = "_userNameLabel";
			_userNameLabel.Size = new System.Drawing.Size (94, 57);
			_userNameLabel.TabIndex = 2;
			_userNameLabel.Text = "User name:";
			_userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _passwordLabel
			// 
			_passwordLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_passwordLabel.Location = new System.Drawing.Point (3, 114);
			_passwordLabel.Name = "_passwordLabel";
			_passwordLabel.Size = new System.Drawing.Size (94, 57);
			_passwordLabel.TabIndex = 4;
			_passwordLabel.Text = "Password:";
			_passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _methodLabel
			// 
			_methodLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_methodLabel.Location = new System.Drawing.Point (3, 171);
			_methodLabel.Name = "_methodLabel";
			// Spans both radio rows so one label heads the whole group, filling the last 59 px.
			_layout.SetRowSpan (_methodLabel, 2);
			_methodLabel.Size = new System.Drawing.Size (94, 59);
			_methodLabel.TabIndex = 6;
			_methodLabel.Text = "Authentication:";
			_methodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _address
			// 
			_address.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			_layout.SetColumnSpan (_address, 2);
			_address.Location = new System.Drawing.Point (103, 18);
			_address.Name = "_address";
			_address.Size = new System.Drawing.Size (378, 20);
			_address.TabIndex = 1;
			// 
			// _defaultCredentials
			// 
			_defaultCredentials.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_defaultCredentials.Checked = true;
			_defaultCredentials.Location = new System.Drawing.Point (103, 174);
			_defaultCredentials.Name = "_defaultCredentials";
			_defaultCredentials.Size = new System.Drawing.Size (186, 22);
			_defaultCredentials.TabIndex = 7;
			// TabStop on the checked button lets Tab enter the group through it.
			_defaultCredentials.TabStop = true;
			_defaultCredentials.Text = "Windows (default)";
			_defaultCredentials.UseVisualStyleBackColor = true;
			// Subscribed only after Checked is set, so the handler does not run during
			// construction while ViewModel is still null.
			_defaultCredentials.CheckedChanged += new EventHandler (Authentication_CheckedChanged);
			// 
			// _customCredentials
			// 
			_customCredentials.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_customCredentials.Location = new System.Drawing.Point (103, 202);
			_customCredentials.Name = "_customCredentials";
			_customCredentials.Size = new System.Drawing.Size (186, 25);
			_customCredentials.TabIndex = 8;
			_customCredentials.Text = "Windows (custom)";
			_customCredentials.UseVisualStyleBackColor = true;
			_customCredentials.CheckedChanged += new EventHandler (Authentication_CheckedChanged);
			// 
			// LoginView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			// Scales the sizes designed at 96 DPI to the screen DPI.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add (_layout);
			this.Name = "LoginView";
			this.Size = new System.Drawing.Size (484, 230);
			_layout.ResumeLayout (false);
			// Lays out the table once with all styles and spans applied, before the control itself
			// resumes layout.
			_layout.PerformLayout ();
			this.ResumeLayout (false);
		}

		#endregion
	}
}
