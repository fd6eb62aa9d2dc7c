/*
 * Small panel that edits a ScalarSource through a Random check box and a text box for the fixed
 * number, loaded from the module's fields on construction and written back when OK is clicked.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// Setup panel of the ScalarSource module.
	/// </summary>
	public class NumberSourceSetup : ModuleSetup
	{
		private System.Windows.Forms.CheckBox checkBox;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox1;


		//-------------------------------------
		ScalarSource scalarSource;
		public NumberSourceSetup(ScalarSource scalarSource)
		{
			InitializeComponent();

			this.scalarSource = scalarSource;

			// The controls must exist first; setting Checked to true raises CheckedChanged, which
			// disables the text box while random mode is on.
			checkBox.Checked = (scalarSource.random != null);
			textBox1.Text = scalarSource.number.ToString(Globals.nfi);
		}

		//-------------------------------------
		/// <summary>
		/// Initialize the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.checkBox = new System.Windows.Forms.CheckBox();
			this.textBox1 = new System.Windows.Forms.TextBox();

			this.SuspendLayout();

			this.label.Location = new System.Drawing.Point(4, 28);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(112, 16);
			this.label.TabIndex = 1;
			this.label.Text = "Value";

			this.checkBox.Location = new System.Drawing.Point(4, 4);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new System.Drawing.Size(112, 16);
			this.checkBox.TabIndex = 2;
			this.checkBox.Text = "Random";
			this.checkBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			
			this.textBox1.Location = new System.Drawing.Point(8, 44);
			this.textBox1.Name = "textBox1";
			this.textBox1.TabIndex = 3;
			this.textBox1.Text = "textBox1";
			
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.checkBox);
			this.Controls.Add(this.label);
			this.Name = "NumberSourceSetup";
			this.Size = new System.Drawing.Size(120, 68);
			this.ResumeLayout(false);
			
		}

		//-------------------------------------
		public override bool OnOkClick()
		{
            // The text is parsed even in random mode, using the same number format as the module's
            // XML config; text that is not a number is rejected before anything in the module changes.
            double number;
            if (!Double.TryParse(textBox1.Text, NumberStyles.Float | NumberStyles.AllowThousands, Globals.nfi, out number))
                return false;

            if (checkBox.Checked)
                scalarSource.random = new Random();
            else
                scalarSource.random = null;

            scalarSource.number = number;

            return true;
		}

		//-------------------------------------
		private void checkBox_CheckedChanged(object sender, System.EventArgs evn)
		{
			textBox1.Enabled = !checkBox.Checked;
		}
	}
}
