/*
 * Dialog that edits the graph settings of a VectorRendererPanel. The controls are filled from the
 * panel's settings fields; OK writes them back and refreshes the panel, so the graph redraws with
 * them, while Cancel changes nothing. The two colours are chosen with a ColorDialog and shown as
 * the colour of their buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// Nastaveni grafu okna VectorRendererPanel.
	/// </summary>
	public class VectorRendererSettings : System.Windows.Forms.Form
	{
		private VectorRendererPanel panel;		// okno, jehoz nastaveni se upravuje

		private System.Windows.Forms.Label labelMarkSize;
		private System.Windows.Forms.Label labelYSegments;
		private System.Windows.Forms.Label labelLineWidth;
		private System.Windows.Forms.Label labelMarkLineWidth;
		internal System.Windows.Forms.NumericUpDown numericMarkSize;
		internal System.Windows.Forms.NumericUpDown numericYSegments;
		internal System.Windows.Forms.NumericUpDown numericLineWidth;
		internal System.Windows.Forms.NumericUpDown numericMarkLineWidth;
		internal System.Windows.Forms.CheckBox checkBoxXGrid;
		internal System.Windows.Forms.CheckBox checkBoxYGrid;
		internal System.Windows.Forms.CheckBox checkBoxXLegend;
		internal System.Windows.Forms.CheckBox checkBoxYLegend;
		internal System.Windows.Forms.CheckBox checkBoxMarks;
		internal System.Windows.Forms.Button buttonLineColor;
		internal System.Windows.Forms.Button buttonMarksColor;
		internal System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;

		//-----------------------------------------------------------------
		/// <summary>
		/// Konstruktor, naplni ovladaci prvky z nastaveni okna.
		/// </summary>
		public VectorRendererSettings(VectorRendererPanel panel)
		{
			// InitializeComponent creates the controls, so it must run before they are filled from
			// the panel.
			InitializeComponent();

			this.panel = panel;

			// Setting NumericUpDown.Value outside Minimum and Maximum throws
			// ArgumentOutOfRangeException, so the panel's values must lie in the ranges set in
			// InitializeComponent: mark size 0 to 50, Y segments 1 to 100, and both widths 1 to
			// 20.
			numericMarkSize.Value = (decimal)panel.graph_mark_size;
			numericYSegments.Value = panel.y_segment_count;
			numericLineWidth.Value = panel.graphLineWidth;
			numericMarkLineWidth.Value = panel.graphMarkLineWidth;
			checkBoxXGrid.Checked = panel.showXGrid;
			checkBoxYGrid.Checked = panel.showYGrid;
			checkBoxXLegend.Checked = panel.showXAxesLegend;
			checkBoxYLegend.Checked = panel.showYAxesLegend;
			checkBoxMarks.Checked = panel.showGraphMarks;
			// The chosen colours are held only in the buttons' BackColor until OK copies them to
			// the panel.
			buttonLineColor.BackColor = panel.graphLineColor;
			buttonMarksColor.BackColor = panel.marksLineColor;
		}

		//-----------------------------------------------------------------
		/// <summary>
		/// Initialize the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelMarkSize = new System.Windows.Forms.Label();
			this.labelYSegments = new System.Windows.Forms.Label();
			this.labelLineWidth = new System.Windows.Forms.Label();
			this.labelMarkLineWidth = new System.Windows.Forms.Label();
			this.numericMarkSize = new System.Windows.Forms.NumericUpDown();
			this.numericYSegments = new System.Windows.Forms.NumericUpDown();
			this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
			this.numericMarkLineWidth = new System.Windows.Forms.NumericUpDown();
			this.checkBoxXGrid = new System.Windows.Forms.CheckBox();
			this.checkBoxYGrid = new System.Windows.Forms.CheckBox();
			this.checkBoxXLegend = new System.Windows.Forms.CheckBox();
			this.checkBoxYLegend = new System.Windows.Forms.CheckBox();
			this.checkBoxMarks = new System.Windows.Forms.CheckBox();
			this.buttonLineColor = new System.Windows.Forms.Button();
			this.buttonMarksColor = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.labelMarkSize.Location = new System.Drawing.Point(8, 8);
			this.labelMarkSize.Size = new System.Drawing.Size(120, 20);
			this.labelMarkSize.Text = "Graph mark size";
			this.numericMarkSize.Location = new System.Drawing.Point(136, 8);
			this.numericMarkSize.Size = new System.Drawing.Size(56, 20);
			this.numericMarkSize.Maximum = 50;

			this.labelYSegments.Location = new System.Drawing.Point(8, 32);
			this.labelYSegments.Size = new System.Drawing.Size(120, 20);
			this.labelYSegments.Text = "Y segment count";
			this.numericYSegments.Location = new System.Drawing.Point(136, 32);
			this.numericYSegments.Size = new System.Drawing.Size(56, 20);
			this.numericYSegments.Minimum = 1;
			this.numericYSegments.Maximum = 100;

			this.labelLineWidth.Location = new System.Drawing.Point(8, 56);
			this.labelLineWidth.Size = new System.Drawing.Size(120, 20);
			this.labelLineWidth.Text = "Graph line width";
			this.numericLineWidth.Location = new System.Drawing.Point(136, 56);
			this.numericLineWidth.Size = new System.Drawing.Size(56, 20);
			this.numericLineWidth.Minimum = 1;
			this.numericLineWidth.Maximum = 20;

			this.labelMarkLineWidth.Location = new System.Drawing.Point(8, 80);
			this.labelMarkLineWidth.Size = new System.Drawing.Size(120, 20);
			this.labelMarkLineWidth.Text = "Mark line width";
			this.numericMarkLineWidth.Location = new System.Drawing.Point(136, 80);
			this.numericMarkLineWidth.Size = new System.Drawing.Size(56, 20);
			this.numericMarkLineWidth.Minimum = 1;
			this.numericMarkLineWidth.Maximum = 20;

			this.checkBoxXGrid.Location = new System.Drawing.Point(8, 108);
			this.checkBoxXGrid.Size = new System.Drawing.Size(184, 20);
			this.checkBoxXGrid.Text = "Show X grid";
			this.checkBoxYGrid.Location = new System.Drawing.Point(8, 128);
			this.checkBoxYGrid.Size = new System.Drawing.Size(184, 20);
			this.checkBoxYGrid.Text = "Show Y grid";
			this.checkBoxXLegend.Location = new System.Drawing.Point(8, 148);
			this.checkBoxXLegend.Size = new System.Drawing.Size(184, 20);
			this.checkBoxXLegend.Text = "Show X axis legend";
			this.checkBoxYLegend.Location = new System.Drawing.Point(8, 168);
			this.checkBoxYLegend.Size = new System.Drawing.Size(184, 20);
			this.checkBoxYLegend.Text = "Show Y axis legend";
			this.checkBoxMarks.Location = new System.Drawing.Point(8, 188);
			this.checkBoxMarks.Size = new System.Drawing.Size(184, 20);
			this.checkBoxMarks.Text = "Show graph marks";

			this.buttonLineColor.Location = new System.Drawing.Point(8, 216);
			this.buttonLineColor.Size = new System.Drawing.Size(88, 24);
			this.buttonLineColor.Text = "Line color";
			this.buttonLineColor.Click += new System.EventHandler(this.buttonColor_Click);
			this.buttonMarksColor.Location = new System.Drawing.Point(104, 216);
			this.buttonMarksColor.Size = new System.Drawing.Size(88, 24);
			this.buttonMarksColor.Text = "Marks color";
			this.buttonMarksColor.Click += new System.EventHandler(this.buttonColor_Click);

			this.buttonOk.Location = new System.Drawing.Point(8, 252);
			this.buttonOk.Size = new System.Drawing.Size(88, 24);
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(104, 252);
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.Text = "Cancel";

			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(200, 284);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.labelMarkSize, this.numericMarkSize, this.labelYSegments, this.numericYSegments,
				this.labelLineWidth, this.numericLineWidth, this.labelMarkLineWidth, this.numericMarkLineWidth,
				this.checkBoxXGrid, this.checkBoxYGrid, this.checkBoxXLegend, this.checkBoxYLegend, this.checkBoxMarks,
				this.buttonLineColor, this.buttonMarksColor, this.buttonOk, this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VectorRendererSettings";
			this.Text = "VectorRenderer Settings";
			this.ResumeLayout(false);
		}

		//-----------------------------------------------------------------
		private void buttonColor_Click(object sender, System.EventArgs e)
		{
			// Both colour buttons share this handler, and sender tells which one was clicked. The
			// dialog opens on that button's current colour, which stays unchanged unless the user
			// confirms with OK.
			Button button = (Button)sender;
			ColorDialog dialog = new ColorDialog();
			dialog.Color = button.BackColor;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				button.BackColor = dialog.Color;
			// A new ColorDialog is made on each click, so it is disposed here.
			dialog.Dispose();
		}

		//-----------------------------------------------------------------
		/// <summary>
		/// Zapise nastaveni do okna a graf znovu vykresli.
		/// </summary>
		internal void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The (int) casts truncate toward zero any fraction held in a control's decimal Value.
			panel.graph_mark_size = (float)numericMarkSize.Value;
			panel.y_segment_count = (int)numericYSegments.Value;
			panel.graphLineWidth = (int)numericLineWidth.Value;
			panel.graphMarkLineWidth = (int)numericMarkLineWidth.Value;
			panel.showXGrid = checkBoxXGrid.Checked;
			panel.showYGrid = checkBoxYGrid.Checked;
			panel.showXAxesLegend = checkBoxXLegend.Checked;
			panel.showYAxesLegend = checkBoxYLegend.Checked;
			panel.showGraphMarks = checkBoxMarks.Checked;
			panel.graphLineColor = buttonLineColor.BackColor;
			panel.marksLineColor = buttonMarksColor.BackColor;

			// Refresh makes the panel redraw with the new settings at once.
			panel.Refresh();
			// buttonOk has no DialogResult of its own, so the form closes only here, after the
			// values are written; Cancel closes through its DialogResult and writes nothing.
			this.DialogResult = DialogResult.OK;
		}
	}
}
