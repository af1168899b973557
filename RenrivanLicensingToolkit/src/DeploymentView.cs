/*
 * Shows deployment progress as a progress bar, a status line and a note with a link. The
 * constructor builds the controls, creates the view model and binds control properties to it, so
 * the controls refresh when the model reports a property change. The note is visible only while
 * the model's link text is non-empty. Clicking the note opens that link through the shell.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renrivan.Licensing.Toolkit
{
	public class DeploymentView : UserControl
	{
		private IContainer components;
		private TableLayoutPanel _layout;
		private ProgressBar _progress;
		private Label _progressInfo;
		private LinkLabel _progressNote;


		/// <summary>
		/// Set once in the constructor and kept fixed, because every binding points at this
		/// instance and a replacement model would never reach the controls.
		/// </summary>
		public DeploymentViewModel ViewModel { get; private set; }


		public DeploymentView()
		{
			// Must run first: the bindings below attach to controls that exist only once this has
			// created them.
			InitializeComponent ();

			ViewModel = new DeploymentViewModel ();

			// ProgressBar only accepts a Value between Minimum (0 here) and Maximum, so
			// ProgressValue must stay within 0..ProgressMax; with ProgressMax 100, a ProgressValue
			// of 150 is refused.
			_progress.DataBindings.Add (CreateBinding ("Maximum", "ProgressMax"));
			_progress.DataBindings.Add (CreateBinding ("Value", "ProgressValue"));
			_progressInfo.DataBindings.Add (CreateBinding ("Text", "DeploymentInfo"));

			// Built by hand rather than through CreateBinding because it maps the link string onto
			// the bool Visible property.
			var linkBinding = new Binding ("Visible", ViewModel, "DeploymentNoteLink");
			linkBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			// Never writes back, so showing or hiding the label cannot push a bool into the link
			// property.
			linkBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
			linkBinding.Format += (sender, e) =>
			{
				// Null or "" gives false and hides the note; any other text, such as an address,
				// gives true.
				e.Value = !String.IsNullOrEmpty((String)e.Value);
			};

			_progressNote.DataBindings.Add (linkBinding);
		}


		/// <summary>
		/// Two-way binding: the control follows model change notifications, and the model is
		/// written as soon as the control property changes rather than on validation.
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
		/// Reads the link at click time, so it opens whatever the model holds now; the label is
		/// only visible while that text is non-empty.
		/// </summary>
		private void ProgressNote_LinkClicked (Object sender, LinkLabelLinkClickedEventArgs e)
		{
			var si = new ProcessStartInfo (ViewModel.DeploymentNoteLink);
			si.UseShellExecute = true;

			Process.Start (si);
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
			_progress = new ProgressBar ();
			_progressInfo = new Label ();
			_progressNote = new LinkLabel ();
			_layout.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _layout
			// 
			_layout.ColumnCount = 3;
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 32F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 100F));
			_layout.ColumnStyles.Add (new ColumnStyle (SizeType.Absolute, 32F));
			_layout.Controls.Add (_progress, 1, 1);
			_layout.Controls.Add (_progressInfo, 1, 2);
			_layout.Controls.Add (_progressNote, 1, 3);
			_layout.Dock = DockStyle.Fill;
			_layout.Location = new System.Drawing.Point (0, 0);
			_layout.Name = "_layout";
			_layout.RowCount = 4;
			// Row heights at 230 px: 230 - 32 = 198 is split 50/25/25, giving about 99, 32, 49 and
			// 49, so the bar sits near the vertical centre with the text and note below it.
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 50F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Absolute, 32F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 25F));
			_layout.RowStyles.Add (new RowStyle (SizeType.Percent, 25F));
			_layout.Size = new System.Drawing.Size (484, 230);
			_layout.TabIndex = 0;
			// 
			// _progress
			// 
			_progress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_progress.Location = new System.Drawing.Point (35, 102);
			_progress.Name = "_progress";
			_progress.Size = new System.Drawing.Size (414, 26);
			_progress.TabIndex = 0;
			// 
			// _progressInfo
			// 
			_progressInfo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			_progressInfo.Location = new System.Drawing.Point (35, 131);
			_progressInfo.Name = "_progressInfo";
			_progressInfo.Size = new System.Drawing.Size (414, 49);
			_progressInfo.TabIndex = 1;
			_progressInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _progressNote
			// 
			_progressNote.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			// Only 22 characters starting at index 79 of Text are clickable; changing Text means
			// moving this range with it.
			_progressNote.LinkArea = new System.Windows.Forms.LinkArea (79, 22);
			_progressNote.Location = new System.Drawing.Point (35, 180);
			_progressNote.Name = "_progressNote";
			_progressNote.Size = new System.Drawing.Size (414, 50);
			_progressNote.TabIndex = 2;
			_progressNote.TabStop = true;
			_progressNote.Text = "NOTE: if the process seems to need an unusual amount of time, please check via Central Administration what\'s happening...";
			_progressNote.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			_progressNote.UseCompatibleTextRendering = true;
			_progressNote.LinkClicked += new LinkLabelLinkClickedEventHandler(ProgressNote_LinkClicked);
			// 
			// DeploymentView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add (_layout);
			this.Name = "DeploymentView";
			this.Size = new System.Drawing.Size (484, 230);
			_layout.ResumeLayout (false);
			this.ResumeLayout (false);
		}

		#endregion
	}
}
