/*
 * A WinForms panel for editing a CalculateDisplace module's settings: which colour channel
 * (lightness, red, green or blue) feeds the elevation map, and the names of the colour and scalar
 * attributes, each with a use-default flag. The constructor copies the module's current values
 * into the controls, and OnOkClick writes them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaldefen.Mve.Core;

namespace Jaldefen.Bradenor.DisplaceMap
{
	/// <summary>
	///		Module parameter dialog.
	/// </summary>

	public class CalculateDisplaceSetup : Jaldefen.Mve.Core.ModuleSetup
	{
		private System.Windows.Forms.RadioButton radioButtonGray;
		private System.Windows.Forms.RadioButton radioButtonRed;
		private System.Windows.Forms.RadioButton radioButtonGreen;
		private System.Windows.Forms.RadioButton radioButtonBlue;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxColorAttr;
		private System.Windows.Forms.CheckBox checkBoxColorAttr;
		private System.Windows.Forms.TextBox textBoxScalarAttr;
		private System.Windows.Forms.CheckBox checkBoxScalarAttr;
		/// <summary>
		/// The module whose settings this panel reads at construction and writes in OnOkClick.
		/// </summary>
		CalculateDisplace parentModule;

		/// <summary>
		/// Constructor.
		/// </summary>

		public CalculateDisplaceSetup(CalculateDisplace parentModule)
		{
			// Must run first, since the controls assigned below and the CheckedChanged wiring are
			// created here.
			InitializeComponent();

			this.parentModule = parentModule;

			// Select selected color channel (lightness, red, green, blue) radio button.
			switch (parentModule.SelectedColorFunction)
			{
				case ColorFunction.Gray: radioButtonGray.Checked = true;  break;
				case ColorFunction.Red:  radioButtonRed.Checked  = true;  break;
				case ColorFunction.Green: radioButtonGreen.Checked = true; break;
				case ColorFunction.Blue: radioButtonBlue.Checked = true;  break;
			}

			// Attribute names (elevation map color, output elevation)
			bool defaultColorAttr;
			// Setting the checkbox after the text fires checkBox_CheckedChanged when it becomes
			// true, disabling the text box to match.
			textBoxColorAttr.Text = parentModule.GetColorAttrName(out defaultColorAttr);
			checkBoxColorAttr.Checked = defaultColorAttr;

			bool defaultScalarAttr;
			textBoxScalarAttr.Text = parentModule.GetScalarAttrName(out defaultScalarAttr);
			checkBoxScalarAttr.Checked = defaultScalarAttr;
		}

		/// <summary>
		/// Initializes GUI => auto generated method from MSV editor
		/// </summary>

		private void InitializeComponent()
		{
			this.radioButtonGray = new System.Windows.Forms.RadioButton();
			this.radioButtonRed = new System.Windows.Forms.RadioButton();
			this.radioButtonGreen = new System.Windows.Forms.RadioButton();
			this.radioButtonBlue = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxScalarAttr = new System.Windows.Forms.CheckBox();
			this.textBoxScalarAttr = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxColorAttr = new System.Windows.Forms.CheckBox();
			this.textBoxColorAttr = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonGray
			// 
			this.radioButtonGray.Location = new System.Drawing.Point(16, 24);
			this.radioButtonGray.Name = "radioButtonGray";
			this.radioButtonGray.Size = new System.Drawing.Size(72, 24);
			this.radioButtonGray.TabIndex = 1;
			this.radioButtonGray.Text = "Lightness";
			// 
			// radioButtonRed
			// 
			this.radioButtonRed.Location = new System.Drawing.Point(16, 48);
			this.radioButtonRed.Name = "radioButtonRed";
			this.radioButtonRed.Size = new System.Drawing.Size(112, 24);
			this.radioButtonRed.TabIndex = 2;
			this.radioButtonRed.Text = "Red channel only";
			// 
			// radioButtonGreen
			// 
			this.radioButtonGreen.Location = new System.Drawing.Point(16, 72);
			this.radioButtonGreen.Name = "radioButtonGreen";
			this.radioButtonGreen.Size = new System.Drawing.Size(120, 24);
			this.radioButtonGreen.TabIndex = 3;
			this.radioButtonGreen.Text = "Green channel only";
			// 
			// radioButtonBlue
			// 
			this.radioButtonBlue.Location = new System.Drawing.Point(16, 96);
			this.radioButtonBlue.Name = "radioButtonBlue";
			this.radioButtonBlue.Size = new System.Drawing.Size(112, 24);
			this.radioButtonBlue.TabIndex = 4;
			this.radioButtonBlue.Text = "Blue channel only";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonRed);
			this.groupBox1.Controls.Add(this.radioButtonGreen);
			this.groupBox1.Controls.Add(this.radioButtonBlue);
			this.groupBox1.Controls.Add(this.radioButtonGray);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 128);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Elevation map color processing";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxScalarAttr);
			this.groupBox2.Controls.Add(this.textBoxScalarAttr);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.checkBoxColorAttr);
			this.groupBox2.Controls.Add(this.textBoxColorAttr);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(200, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 128);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Attribute names";
			// 
			// checkBoxScalarAttr
			// 
			this.checkBoxScalarAttr.Location = new System.Drawing.Point(112, 96);
			this.checkBoxScalarAttr.Name = "checkBoxScalarAttr";
			this.checkBoxScalarAttr.Size = new System.Drawing.Size(80, 24);
			this.checkBoxScalarAttr.TabIndex = 5;
			this.checkBoxScalarAttr.Text = "Use default";
			this.checkBoxScalarAttr.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBoxScalarAttr
			// 
			this.textBoxScalarAttr.Location = new System.Drawing.Point(8, 96);
			this.textBoxScalarAttr.Name = "textBoxScalarAttr";
			this.textBoxScalarAttr.Size = new System.Drawing.Size(96, 20);
			this.textBoxScalarAttr.TabIndex = 4;
			this.textBoxScalarAttr.Text = "textBox2";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Output elevation scalar attribute";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxColorAttr
			// 
			this.checkBoxColorAttr.Location = new System.Drawing.Point(112, 40);
			this.checkBoxColorAttr.Name = "checkBoxColorAttr";
			this.checkBoxColorAttr.Size = new System.Drawing.Size(80, 24);
			this.checkBoxColorAttr.TabIndex = 2;
			this.checkBoxColorAttr.Text = "Use default";
			this.checkBoxColorAttr.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBoxColorAttr
			// 
			this.textBoxColorAttr.Location = new System.Drawing.Point(8, 40);
			this.textBoxColorAttr.Name = "textBoxColorAttr";
			this.textBoxColorAttr.Size = new System.Drawing.Size(96, 20);
			this.textBoxColorAttr.TabIndex = 1;
			this.textBoxColorAttr.Text = "textBox1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Elevation map color attribute";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CalculateDisplaceSetup
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "CalculateDisplaceSetup";
			this.Size = new System.Drawing.Size(408, 144);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		///		Parameter dialog's agreement. Stores the selected color channel and attribute names in the module.
		/// </summary>
		/// <returns>Always true.</returns>

		public override bool OnOkClick()
		{
			// If no button is checked, for example because the module's value matched none of the
			// four cases above, the final else stores Blue.
			if (radioButtonGray.Checked)       parentModule.SelectedColorFunction = ColorFunction.Gray;
			else if (radioButtonRed.Checked)   parentModule.SelectedColorFunction = ColorFunction.Red;
			else if (radioButtonGreen.Checked) parentModule.SelectedColorFunction = ColorFunction.Green;
			else                               parentModule.SelectedColorFunction = ColorFunction.Blue;
            
			// Attribute names
			parentModule.SetColorAttrName(textBoxColorAttr.Text, checkBoxColorAttr.Checked);
			parentModule.SetScalarAttrName(textBoxScalarAttr.Text, checkBoxScalarAttr.Checked);

			return true;
		}

		/// <summary>
		/// Shared by both checkboxes; it ignores the sender and refreshes both text boxes, so a box
		/// is editable only while its default flag is off.
		/// </summary>
		private void checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxColorAttr.Enabled = !checkBoxColorAttr.Checked;
			textBoxScalarAttr.Enabled = !checkBoxScalarAttr.Checked;
		}
	}
}
