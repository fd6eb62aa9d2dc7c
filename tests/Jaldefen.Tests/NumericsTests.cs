/*
 * Tests the numeric modules and data objects: modules run through Helpers.Run, data objects read
 * and write their text, and the vector graph panel is drawn into an in-memory bitmap whose pixels
 * of given colours are counted. Render calls the panel's private RenderVector on a white bitmap
 * the size of the panel's client area, and Count matches exact ARGB values, so only pixels drawn
 * in exactly that colour count. One test opens the panel through a module and closes it on the
 * panel's own thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaldefen.Mve.Core;
using Jaldefen.Mve.Numerics;
using Xunit;
using static Jaldefen.Tests.Helpers;

namespace Jaldefen.Tests
{
	public class NumericsTests
	{
		static Bitmap Render(VectorRendererPanel panel)
		{
			Bitmap bitmap = new Bitmap(panel.ClientSize.Width, panel.ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				Call(panel, "RenderVector", g);
			}
			return bitmap;
		}

		// Jobs

		[Fact]
		public void ScalarSourceGivesItsNumberAndItsSetupSwitchesToRandom()
		{
			ScalarSource source = new ScalarSource();
			// Config is the bare number text inside the module element.
			source.ReadConfig(Config("2.5"));
			Assert.Equal(2.5, ((Scalar)Run(source, "output")).Value);

			NumberSourceSetup setup = (NumberSourceSetup)source.InvokeSetup();
			// A text that is no number makes OnOkClick return false and leaves the number
			// unchanged.
			Field<TextBox>(setup, "textBox1").Text = "abc";
			Assert.False(setup.OnOkClick());
			Assert.Equal(2.5, source.number);
			Field<TextBox>(setup, "textBox1").Text = "2.5";
			// Switching to random makes the config text "random" and each output a value in 0..1.
			Field<CheckBox>(setup, "checkBox").Checked = true;
			Assert.True(setup.OnOkClick());
			Assert.Equal("random", WriteConfig(source).InnerText);
			double value = ((Scalar)Run(source, "output")).Value;
			Assert.InRange(value, 0, 1);
			Assert.NotEqual(2.5, value);
		}

		[Fact]
		public void ArithmeticModules()
		{
			Assert.Equal(7.0, ((Scalar)Run(new Summation(), "c", "a", new Scalar(3), "b", new Scalar(4))).Value);
			Assert.Equal(-1.0, ((Scalar)Run(new Subtraction(), "c", "a", new Scalar(3), "b", new Scalar(4))).Value);
			Assert.Equal(0.75, ((Scalar)Run(new Division(), "c", "a", new Scalar(3), "b", new Scalar(4))).Value);
			// (6,-8) has norm sqrt(36 + 64) = 10.
			Vector2D scaled = (Vector2D)Run(new Multiplication(), "result", "scalar", new Scalar(2), "vector", new Vector2D(3, -4));
			Assert.Equal(new Vector2D(6, -8), scaled);
			Assert.Equal(10.0, ((Scalar)Run(new VectorNorm(), "scalar", "vector", scaled)).Value);
		}

		[Fact]
		public void VectorRendererShowsTheGraphInItsWindow()
		{
			VectorRenderer renderer = new VectorRenderer();
			// The panel belongs to the thread the module opened it on, so it is closed through
			// Invoke, inside finally so that no panel is left open for later tests.
			Run(renderer, null, "Input", new VectorND(1, 4, 2));
			VectorRendererPanel panel = WaitForWindow<VectorRendererPanel>();
			try
			{
				Bitmap graph = Render(panel);
				Assert.NotEqual(0, Count(graph, Color.Blue));
				Assert.NotEqual(0, Count(graph, Color.Red));
			}
			finally
			{
				panel.Invoke((MethodInvoker)panel.Close);
			}
			WaitForClosed(panel);
		}

		[Fact]
		public void VectorRendererShowsTheErrorTextForOneComponent()
		{
			// A single component is expected to give no blue line, while red pixels are still
			// drawn.
			Bitmap graph = Render(new VectorRendererPanel(new VectorND(5)));
			Assert.Equal(0, Count(graph, Color.Blue));
			Assert.NotEqual(0, Count(graph, Color.Red));
		}

		[Fact]
		public void SettingsDialogOkRedrawsTheGraphWithTheNewSettings()
		{
			VectorRendererPanel panel = new VectorRendererPanel(new Vector3D(1, 3, 2));
			int black = Count(Render(panel), Color.Black);
			VectorRendererSettings settings = new VectorRendererSettings(panel);
			// The dialog starts from the panel's settings: 10 Y segments and a blue line.
			Assert.Equal(10, settings.numericYSegments.Value);
			Assert.Equal(Color.Blue, settings.buttonLineColor.BackColor);

			settings.checkBoxYGrid.Checked = true;
			settings.numericYSegments.Value = 5;
			settings.buttonLineColor.BackColor = Color.Green;
			// OK must copy the settings to the panel; the redraw then has a green line, no blue
			// one and more black pixels from the Y grid.
			settings.buttonOk_Click(settings.buttonOk, EventArgs.Empty);

			Assert.Equal(DialogResult.OK, settings.DialogResult);
			Assert.True(panel.showYGrid);
			Assert.Equal(5, panel.y_segment_count);
			Bitmap graph = Render(panel);
			Assert.Equal(0, Count(graph, Color.Blue));
			Assert.NotEqual(0, Count(graph, Color.Green));
			Assert.True(Count(graph, Color.Black) > black);
		}

		[Fact]
		public void DataObjectsReadAndWriteTheirText()
		{
			// Spaces around the number are expected to be ignored.
			Assert.Equal(-0.5, ((Scalar)Read(new Scalar(), " -0.5 ")).Value);
			Assert.Equal("2.25", Write(new Scalar(2.25)));
			VectorND v = (VectorND)Read(new VectorND(), "1 2.5 3");
			Assert.Equal(new double[] { 1, 2.5, 3 }, v.Values);
			Assert.Equal("1 2.5 3", Write(v));
			v[1] = 7;
			Assert.Equal(7, v[1]);
		}

		// Rules

		[Fact]
		public void ScalarSourceConfigAndDeepCopy()
		{
			ScalarSource source = new ScalarSource();
			source.ReadConfig(Config("-1.5"));
			Assert.Equal("-1.5", WriteConfig(source).InnerText);
			ScalarSource copy = (ScalarSource)source.DeepCopy();
			Assert.Equal(-1.5, ((Scalar)Run(copy, "output")).Value);
			// A number config gives the copy no random generator.
			Assert.Null(copy.random);

			// "Random" with a capital R is read too; the number stays -1.5, and the copy gets its
			// own generator instance.
			source.ReadConfig(Config("Random"));
			copy = (ScalarSource)source.DeepCopy();
			Assert.NotNull(copy.random);
			Assert.NotSame(source.random, copy.random);
			Assert.Equal(-1.5, copy.number);
		}

		[Fact]
		public void DivisionByZeroGivesInfinityOrNaN()
		{
			// Division follows IEEE rules: ±1/0 is ±infinity and 0/0 is NaN.
			Assert.Equal(double.PositiveInfinity, ((Scalar)Run(new Division(), "c", "a", new Scalar(1), "b", new Scalar(0))).Value);
			Assert.Equal(double.NegativeInfinity, ((Scalar)Run(new Division(), "c", "a", new Scalar(-1), "b", new Scalar(0))).Value);
			Assert.True(double.IsNaN(((Scalar)Run(new Division(), "c", "a", new Scalar(0), "b", new Scalar(0))).Value));
		}

		[Fact]
		public void VectorNDIndexOutOfRangeNamesTheRange()
		{
			VectorND v = new VectorND(1, 2, 3);
			// For three items the message states the inclusive range <0, 2>, for reads and writes
			// alike.
			Assert.Contains("index 3 is out of range <0, 2>", Assert.Throws<MveException>(() => v[3]).Message);
			Assert.Contains("index -1 is out of range <0, 2>", Assert.Throws<MveException>(() => v[-1] = 0).Message);
		}

		[Fact]
		public void VectorNDCopyIsIndependent()
		{
			VectorND v = new VectorND(1, 2);
			VectorND copy = (VectorND)v.DeepCopy();
			// Changing the original after DeepCopy must leave the copy at 1.
			v[0] = 9;
			Assert.Equal(1, copy[0]);
		}

		[Fact]
		public void Vector2DAnd3DTextReadsBack()
		{
			Vector2D v2 = new Vector2D(1.5, -2);
			Assert.Equal("1.5 -2", Write(v2));
			Assert.Equal(v2, (Vector2D)Read(new Vector2D(), Write(v2)));
			// 1e6 checks that a large value survives the write and read.
			Vector3D v3 = new Vector3D(0.25, -1, 1e6);
			Assert.Equal(v3, (Vector3D)Read(new Vector3D(), Write(v3)));
			Assert.Equal(-1, v3[1]);
			Assert.Equal(1e6, v3[2]);
		}

		[Fact]
		public void VectorConversions()
		{
			Vector2D v2 = new Vector2D(1, 2);
			Assert.Equal(new Vector3D(1, 2, 0), (Vector3D)v2);
			Assert.Equal(new double[] { 1, 2 }, ((VectorND)v2).Values);
			Vector3D v3 = new Vector3D(1, 2, 3);
			Assert.Equal(v2, (Vector2D)v3);
			Assert.Equal(new double[] { 1, 2, 3 }, ((VectorND)v3).Values);
			// Narrowing keeps the leading components and widening fills the missing ones with 0.
			Assert.Equal(new Vector2D(4, 0), (Vector2D)new VectorND(4));
			Assert.Equal(new Vector2D(4, 5), (Vector2D)new VectorND(4, 5, 6));
			Assert.Equal(new Vector3D(4, 0, 0), (Vector3D)new VectorND(4));
			Assert.Equal(new Vector3D(4, 5, 0), (Vector3D)new VectorND(4, 5));
			Assert.Equal(new Vector3D(4, 5, 6), (Vector3D)new VectorND(4, 5, 6, 7));
		}
	}
}
