/*
 * Shows up to four requirement rows, each a fixed 64-pixel icon label beside a text label, with
 * all content coming from a RequirementsViewModel the control creates. Every icon and text label
 * is bound to a matching view model property. Callers therefore change a row by setting
 * ViewModel.RequirementNIcon or RequirementNInfo, not by touching the labels, and the labels
 * refresh when the view model reports the change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renrivan.Licensing.Toolkit
{

  /// <summary>
  ///   Wizard view to display requirements; uses WinForm controls, intended for
  ///   hosting within a Divelements.WizardFramework.WizardPage.
  /// </summary>
  public class RequirementsView : UserControl
  {

    private IContainer components;
    private TableLayoutPanel _layout;
    private Label _requirement4Info;
    private Label _requirement3Info;
    private Label _requirement2Info;
    private Label _requirement1Icon;
    private Label _requirement2Icon;
    private Label _requirement3Icon;
    private Label _requirement4Icon;
    private Label _requirement1Info;

    public RequirementsViewModel ViewModel { get; private set; }

    public RequirementsView()
    {
      InitializeComponent();
      ViewModel = new RequirementsViewModel();

      // Every row starts with the same blank image, so all icon labels show a defined picture
      // until the view model sets a real one.
      ViewModel.Requirement1Icon = Properties.Resources.BlankIcon;
      ViewModel.Requirement2Icon = Properties.Resources.BlankIcon;
      ViewModel.Requirement3Icon = Properties.Resources.BlankIcon;
      ViewModel.Requirement4Icon = Properties.Resources.BlankIcon;

      // Requirement N is bound to table row N-1, with the icon in column 0 and the text in column
      // 1.
      _requirement1Icon.DataBindings.Add(CreateBinding("Image", "Requirement1Icon"));
      _requirement1Info.DataBindings.Add(CreateBinding("Text", "Requirement1Info"));
      _requirement2Icon.DataBindings.Add(CreateBinding("Image", "Requirement2Icon"));
      _requirement2Info.DataBindings.Add(CreateBinding("Text", "Requirement2Info"));
      _requirement3Icon.DataBindings.Add(CreateBinding("Image", "Requirement3Icon"));
      _requirement3Info.DataBindings.Add(CreateBinding("Text", "Requirement3Info"));
      _requirement4Icon.DataBindings.Add(CreateBinding("Image", "Requirement4Icon"));
      _requirement4Info.DataBindings.Add(CreateBinding("Text", "Requirement4Info"));
    }

    /// <summary>
    /// Both update modes fire on property change. Labels are not edited by the user, so in practice
    /// data only flows from the view model into the labels.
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

    /// <summary>
    /// Each of the four rows takes 25% of the 230-pixel height, about 57.5 pixels. That gives row
    /// tops of 0, 57, 114 and 171, and the last row takes the remaining 59 pixels.
    /// </summary>
    private void InitializeComponent()
    {
      _layout = new TableLayoutPanel();
      _requirement1Icon = new Label();
      _requirement2Icon = new Label();
      _requirement3Icon = new Label();
      _requirement4Icon = new Label();
      _requirement1Info = new Label();
      _requirement2Info = new Label();
      _requirement3Info = new Label();
      _requirement4Info = new Label();
      _layout.SuspendLayout();
      SuspendLayout();
      //
      // _layout
      //
      _layout.ColumnCount = 2;
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64F));
      _layout.ColumnStyles.Add(new ColumnStyle());
      _layout.Controls.Add(_requirement4Info, 1, 3);
      _layout.Controls.Add(_requirement3Info, 1, 2);
      _layout.Controls.Add(_requirement2Info, 1, 1);
      _layout.Controls.Add(_requirement1Icon, 0, 0);
      _layout.Controls.Add(_requirement2Icon, 0, 1);
      _layout.Controls.Add(_requirement3Icon, 0, 2);
      _layout.Controls.Add(_requirement4Icon, 0, 3);
      _layout.Controls.Add(_requirement1Info, 1, 0);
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
      // _requirement1Icon
      //
      _requirement1Icon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement1Icon.Location = new Point(3, 0);
      _requirement1Icon.Name = "_requirement1Icon";
      _requirement1Icon.Size = new Size(58, 57);
      _requirement1Icon.TabIndex = 0;
      //
      // _requirement2Icon
      //
      _requirement2Icon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement2Icon.Location = new Point(3, 57);
      _requirement2Icon.Name = "_requirement2Icon";
      _requirement2Icon.Size = new Size(58, 57);
      _requirement2Icon.TabIndex = 1;
      //
      // _requirement3Icon
      //
      _requirement3Icon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement3Icon.Location = new Point(3, 114);
      _requirement3Icon.Name = "_requirement3Icon";
      _requirement3Icon.Size = new Size(58, 57);
      _requirement3Icon.TabIndex = 2;
      //
      // _requirement4Icon
      //
      _requirement4Icon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement4Icon.Location = new Point(3, 171);
      _requirement4Icon.Name = "_requirement4Icon";
      _requirement4Icon.Size = new Size(58, 59);
      _requirement4Icon.TabIndex = 3;
      //
      // _requirement1Info
      //
      _requirement1Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement1Info.Location = new Point(67, 0);
      _requirement1Info.Name = "_requirement1Info";
      _requirement1Info.Size = new Size(414, 57);
      _requirement1Info.TabIndex = 4;
      _requirement1Info.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _requirement2Info
      //
      _requirement2Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement2Info.Location = new Point(67, 57);
      _requirement2Info.Name = "_requirement2Info";
      _requirement2Info.Size = new Size(414, 57);
      _requirement2Info.TabIndex = 5;
      _requirement2Info.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _requirement3Info
      //
      _requirement3Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement3Info.Location = new Point(67, 114);
      _requirement3Info.Name = "_requirement3Info";
      _requirement3Info.Size = new Size(414, 57);
      _requirement3Info.TabIndex = 6;
      _requirement3Info.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _requirement4Info
      //
      _requirement4Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _requirement4Info.Location = new Point(67, 171);
      _requirement4Info.Name = "_requirement4Info";
      _requirement4Info.Size = new Size(414, 59);
      _requirement4Info.TabIndex = 7;
      _requirement4Info.TextAlign = ContentAlignment.MiddleLeft;
      //
      // RequirementsView
      //
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(_layout);
      Name = "RequirementsView";
      Size = new Size(484, 230);
      _layout.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
