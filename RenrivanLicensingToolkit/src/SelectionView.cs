/*
 * Lists a SelectionViewModel's items as a checkable two-column list, with select-all and
 * deselect-all buttons and a bound summary label below it. When the view model raises ItemsLoaded,
 * the list is rebuilt from ViewModel.Items, and each row keeps its SelectionViewItem in Tag. Every
 * check change, from a click or from the buttons, passes through Selection_ItemCheck. That handler
 * lets ViewModel.ItemCheck decide the final state, so the view model can refuse a change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renrivan.Licensing.Toolkit
{

  /// <summary>
  ///   Wizard view to select items; uses ListView control, intended for
  ///   hosting within a Divelements.WizardFramework.WizardPage.
  /// </summary>
  public class SelectionView : UserControl
  {

    private IContainer components;
    private ListView _selection;
    private ColumnHeader _name;
    private ColumnHeader _description;
    private Label _selectionInfo;
    private Button _selectAll;
    private Button _deselectAll;

    public SelectionViewModel ViewModel { get; private set; }

    public SelectionView()
    {
      InitializeComponent();
      ViewModel = new SelectionViewModel();
      ViewModel.ItemsLoaded += ViewModel_ItemsLoaded;

      _selectionInfo.DataBindings.Add(CreateBinding("Text", "SelectionInfo"));
    }

    private void ViewModel_ItemsLoaded(object sender, EventArgs e)
    {
      // The handler is detached while rows are rebuilt, so setting their initial Checked values is
      // not sent to ViewModel.ItemCheck as a user change.
      _selection.ItemCheck -= Selection_ItemCheck;
      _selection.BeginUpdate();
      _selection.Items.Clear();
      foreach (SelectionViewItem item in ViewModel.Items)
      {
        var listItem = new ListViewItem(new [] { item.Name, item.Description });
        listItem.Tag = item;
        listItem.Checked = item.Activated;
        // An item that is activated but not freed is drawn in gray. For example, Activated true
        // and Freed false gives GrayText, while Freed true or Activated false gives normal
        // ControlText.
        listItem.ForeColor = (item.Activated && !item.Freed) ? SystemColors.GrayText : SystemColors.ControlText;
        _selection.Items.Add(listItem);
      }
      _selection.EndUpdate();
      _selection.ItemCheck += Selection_ItemCheck;
    }

    private void Selection_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      var listItem = _selection.Items[e.Index];
      // The view model gets the item, its current state and the requested state. Its boolean
      // result replaces the new value, so returning false keeps or forces the row unchecked.
      e.NewValue = (ViewModel.ItemCheck((SelectionViewItem) listItem.Tag, e.CurrentValue == CheckState.Checked, e.NewValue == CheckState.Checked)) ? CheckState.Checked : CheckState.Unchecked;
    }

    private Binding CreateBinding(string propertyName, string dataMember)
    {
      return new Binding(propertyName, ViewModel, dataMember)
      {
        ControlUpdateMode = ControlUpdateMode.OnPropertyChanged,
        DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged
      };
    }

    /// <summary>
    /// Each assignment raises ItemCheck, so the view model still approves or refuses every row
    /// individually.
    /// </summary>
    private void SelectAll_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem item in _selection.Items)
        item.Checked = true;
    }

    private void DeselectAll_Click(object sender, EventArgs e)
    {
      foreach (ListViewItem item in _selection.Items)
        item.Checked = false;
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
      _selection = new ListView();
      _name = new ColumnHeader();
      _description = new ColumnHeader();
      _selectionInfo = new Label();
      _selectAll = new Button();
      _deselectAll = new Button();
      SuspendLayout();
      //
      // _selection
      //
      _selection.CheckBoxes = true;
      _selection.Columns.AddRange(new [] { _name, _description });
      _selection.Dock = DockStyle.Fill;
      _selection.FullRowSelect = true;
      _selection.GridLines = true;
      _selection.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      _selection.Location = new Point(0, 0);
      _selection.MultiSelect = false;
      _selection.Name = "_selection";
      _selection.Size = new Size(484, 198);
      _selection.TabIndex = 0;
      _selection.UseCompatibleStateImageBehavior = false;
      _selection.View = View.Details;
      _selection.ItemCheck += Selection_ItemCheck;
      //
      // _name
      //
      _name.Text = "Name";
      _name.Width = 200;
      //
      // _description
      //
      _description.Text = "Description";
      _description.Width = 200;
      //
      // _selectionInfo
      //
      _selectionInfo.Dock = DockStyle.Bottom;
      _selectionInfo.Location = new Point(0, 198);
      _selectionInfo.Name = "_selectionInfo";
      _selectionInfo.Size = new Size(484, 32);
      _selectionInfo.TabIndex = 1;
      _selectionInfo.TextAlign = ContentAlignment.MiddleRight;
      //
      // _selectAll
      //
      _selectAll.Location = new Point(0, 207);
      _selectAll.Name = "_selectAll";
      _selectAll.Size = new Size(75, 23);
      _selectAll.TabIndex = 2;
      _selectAll.Text = "Select all";
      _selectAll.UseVisualStyleBackColor = true;
      _selectAll.Click += SelectAll_Click;
      //
      // _deselectAll
      //
      _deselectAll.Location = new Point(81, 207);
      _deselectAll.Name = "_deselectAll";
      _deselectAll.Size = new Size(75, 23);
      _deselectAll.TabIndex = 3;
      _deselectAll.Text = "Deselect all";
      _deselectAll.UseVisualStyleBackColor = true;
      _deselectAll.Click += DeselectAll_Click;
      //
      // SelectionView
      //
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      Controls.Add(_deselectAll);
      Controls.Add(_selectAll);
      Controls.Add(_selection);
      Controls.Add(_selectionInfo);
      Name = "SelectionView";
      Size = new Size(484, 230);
      ResumeLayout(false);
    }
  }
}
