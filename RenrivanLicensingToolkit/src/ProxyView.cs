/*
 * Shows a checkbox and address, user name and password boxes in a two-column, four-row table, each
 * bound to a ProxyViewModel the control creates for itself. Both binding directions update on
 * every property change, so the view model always holds what is on screen. The Enabled bindings
 * let the view model switch the three text boxes on and off.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renrivan.Licensing.Toolkit
{

  /// <summary>
  ///   Wizard view to configure proxy settings; uses WinForm controls, intended for
  ///   hosting within a Divelements.WizardFramework.WizardPage.
  /// </summary>
  public class ProxyView : UserControl
  {

    private IContainer components;
    private TableLayoutPanel _layout;
    private TextBox _password;
    private TextBox _userName;
    private Label _userNameLabel;
    private CheckBox _customProxy;
    private Label _addressLabel;
    private TextBox _address;
    private Label _passwordLabel;

    public ProxyViewModel ViewModel { get; private set; }

    public ProxyView()
    {
      InitializeComponent();
      // Must run after InitializeComponent and before any CreateBinding call, because each binding
      // uses the controls and this instance as its source.
      ViewModel = new ProxyViewModel();

      _customProxy.DataBindings.Add(CreateBinding("Checked", "CustomProxy"));
      _address.DataBindings.Add(CreateBinding("Text", "Address"));
      _address.DataBindings.Add(CreateBinding("Enabled", "AddressAllowed"));
      _userName.DataBindings.Add(CreateBinding("Text", "UserName"));
      _userName.DataBindings.Add(CreateBinding("Enabled", "UserNameAllowed"));
      _password.DataBindings.Add(CreateBinding("Text", "Password"));
      _password.DataBindings.Add(CreateBinding("Enabled", "PasswordAllowed"));
    }

    /// <summary>
    /// With both modes set to OnPropertyChanged, edits reach the view model on each keystroke
    /// rather than on validation.
    /// </summary>
    private Binding CreateBinding(string propertyName, string dataMember)
    {
      return new Binding(propertyName, ViewModel, dataMember)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged
      };
    }

    /// <summary>
    ///   Cleans up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      _layout = new TableLayoutPanel();
      _password = new TextBox();
      _userName = new TextBox();
      _userNameLabel = new Label();
      _customProxy = new CheckBox();
      _addressLabel = new Label();
      _address = new TextBox();
      _passwordLabel = new Label();
      _layout.SuspendLayout();
      SuspendLayout();
      //
      // _layout
      //
      _layout.ColumnCount = 2;
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
      _layout.ColumnStyles.Add(new ColumnStyle());
      _layout.Controls.Add(_password, 1, 3);
      _layout.Controls.Add(_userName, 1, 2);
      _layout.Controls.Add(_userNameLabel, 0, 2);
      _layout.Controls.Add(_customProxy, 0, 0);
      _layout.Controls.Add(_addressLabel, 0, 1);
      _layout.Controls.Add(_address, 1, 1);
      _layout.Controls.Add(_passwordLabel, 0, 3);
      _layout.Dock = DockStyle.Fill;
      _layout.Location = new Point(0, 0);
      _layout.Name = "_layout";
      _layout.RowCount = 4;
      _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      _layout.Size = new Size(484, 230);
      _layout.TabIndex = 0;
      //
      // _password
      //
      _password.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      _password.Location = new Point(78, 190);
      _password.Name = "_password";
      _password.Size = new Size(403, 20);
      _password.TabIndex = 6;
      _password.UseSystemPasswordChar = true;
      //
      // _userName
      //
      _userName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      _userName.Location = new Point(78, 132);
      _userName.Name = "_userName";
      _userName.Size = new Size(403, 20);
      _userName.TabIndex = 4;
      //
      // _userNameLabel
      //
      _userNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _userNameLabel.Location = new Point(3, 114);
      _userNameLabel.Name = "_userNameLabel";
      _userNameLabel.Size = new Size(69, 57);
      _userNameLabel.TabIndex = 3;
      _userNameLabel.Text = "User name:";
      _userNameLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _customProxy
      //
      _customProxy.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _layout.SetColumnSpan(_customProxy, 2);
      _customProxy.Location = new Point(3, 3);
      _customProxy.Name = "_customProxy";
      _customProxy.Size = new Size(478, 51);
      _customProxy.TabIndex = 0;
      _customProxy.Text = "Use custom proxy server settings (instead of your IE configuration)";
      _customProxy.UseVisualStyleBackColor = true;
      //
      // _addressLabel
      //
      _addressLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _addressLabel.Location = new Point(3, 57);
      _addressLabel.Name = "_addressLabel";
      _addressLabel.Size = new Size(69, 57);
      _addressLabel.TabIndex = 1;
      _addressLabel.Text = "Address:";
      _addressLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _address
      //
      _address.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      _address.Location = new Point(78, 75);
      _address.Name = "_address";
      _address.Size = new Size(403, 20);
      _address.TabIndex = 2;
      //
      // _passwordLabel
      //
      _passwordLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _passwordLabel.Location = new Point(3, 171);
      _passwordLabel.Name = "_passwordLabel";
      _passwordLabel.Size = new Size(69, 59);
      _passwordLabel.TabIndex = 5;
      _passwordLabel.Text = "Password:";
      _passwordLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // ProxyView
      //
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(_layout);
      Name = "ProxyView";
      Size = new Size(484, 230);
      _layout.ResumeLayout(false);
      _layout.PerformLayout();
      ResumeLayout(false);
    }
  }
}
