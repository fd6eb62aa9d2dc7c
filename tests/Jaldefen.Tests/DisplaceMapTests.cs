/*
 * Exercises the displace-map modules through the calls a host makes: each test builds a small mesh
 * or grid, sets inputs and runs the module with Helpers.Run, then checks the output data object or
 * the printed text. Setup dialogs are driven by changing their private controls through Field and
 * then calling OnOkClick; the Run that follows passes no inputs and expects the module to have
 * kept the earlier one. "Jobs" tests cover what each module produces, and "Rules" tests cover
 * parse errors, config round trips and edge cases. The renderer test polls for a window opened on
 * another thread, which relies on the assembly-wide switch that turns off parallel tests.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jaldefen.Bradenor.DisplaceMap;
using Jaldefen.Bradenor.DisplaceMap.Testing;
using Jaldefen.Mve.Core;
using Jaldefen.Mve.Numerics;
using Jaldefen.Mve.Visualization;
using Microsoft.DirectX.Direct3D;
using Xunit;
using static Jaldefen.Tests.Helpers;

namespace Jaldefen.Tests
{
	public class DisplaceMapTests
	{
		/// <summary>
		/// The second triangle lists the first one's corners in reverse order, and (0,1,1) is the
		/// only point with a nonzero z, which the planar and vertex checks below look for.
		/// </summary>
		const string Points = "<points>0 0 0, 1 0 0, 0 1 1</points><triangles>0 1 2, 2 1 0</triangles>";

		/// <summary>A mesh of three points and two triangles, with the colours as a point attribute of that name.</summary>
		static TriangleMesh Mesh(string colorName, params ColorRGBA[] colors)
		{
			// Read wraps this text in a <data> element before ReadData parses it.
			TriangleMesh mesh = (TriangleMesh)Read(new TriangleMesh(), Points);
			// Mesh(null) binds null to the name and leaves the colour list empty, so the mesh gets
			// no point attribute at all, which the no-colour tests need.
			if (colors.Length > 0)
			{
				// The array is typed as ColorRGBA, so storing any other type throws from
				// Array.SetValue.
				UniformDataArray array = new UniformDataArray(typeof(ColorRGBA), colors.Length);
				for (int i = 0; i < colors.Length; i++)
					array[i] = colors[i];
				mesh.AddPointAttrs(colorName, array);
			}
			return mesh;
		}

		/// <summary>
		/// Expects every element of the attribute to be a Scalar; the cast throws otherwise.
		/// </summary>
		static double[] Values(TriangleMesh mesh, string name)
		{
			UniformDataArray array = mesh.GetPointAttrs(name);
			return Enumerable.Range(0, array.Count).Select(i => ((Scalar)array[i]).Value).ToArray();
		}

		/// <summary>
		/// Subclassed only to reach the protected OnKeyDown and OnMouseMove; the empty vertex and
		/// index lists leave nothing to draw.
		/// </summary>
		class TestWindow : RendererWindow
		{
			public TestWindow() : base(new CustomVertex.PositionColored[0], new int[0]) { }
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
			public void Mouse(MouseButtons button, int x, int y) { OnMouseMove(new MouseEventArgs(button, 0, x, y, 0)); }
		}

		// Jobs

		[Fact]
		public void CalculateDisplaceGivesLightnessAndItsSetupChangesChannelAndName()
		{
			CalculateDisplace displace = new CalculateDisplace();
			TriangleMesh mesh = Mesh("ColorRGBA", new ColorRGBA(255, 0, 0), new ColorRGBA(0, 102, 255), new ColorRGBA(51, 51, 51));
			TriangleMesh output = (TriangleMesh)Run(displace, "Output", "Input", mesh);
			// The default function is lightness, (max + min) / 2 / 255: (255,0,0) gives 255/2/255
			// = 0.5, (0,102,255) gives the same 0.5, and (51,51,51) gives 51/255 = 0.2.
			Assert.Equal(new[] { 0.5, 0.5, 0.2 }, Values(output, "Scalar"));
			Assert.Equal(new[] { "ColorRGBA", "Scalar" }, output.GetPointAttrsIds());
			Assert.Equal(2, output.GetNTriangles());
			// The input mesh must keep only its own attribute, so the scalars go on a separate
			// output mesh.
			Assert.Equal(new[] { "ColorRGBA" }, mesh.GetPointAttrsIds());

			CalculateDisplaceSetup setup = (CalculateDisplaceSetup)displace.InvokeSetup();
			// With the green channel the same colours give 0/255 = 0, 102/255 = 0.4 and 51/255 =
			// 0.2; clearing the checkbox lets the typed name "Height" take effect.
			Field<RadioButton>(setup, "radioButtonGreen").Checked = true;
			Field<CheckBox>(setup, "checkBoxScalarAttr").Checked = false;
			Field<TextBox>(setup, "textBoxScalarAttr").Text = "Height";
			Assert.True(setup.OnOkClick());
			output = (TriangleMesh)Run(displace, "Output");
			Assert.Equal(new[] { 0.0, 0.4, 0.2 }, Values(output, "Height"));
		}

		[Fact]
		public void ParserReadsValues()
		{
			// BoolValue accepts both "True" and "false", so case does not matter.
			Assert.True(Parser.BoolValue("True", "m"));
			Assert.False(Parser.BoolValue("false", "m"));
			Assert.Equal(-2.5, Parser.DoubleValue("-2.5", "m"));
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// German culture uses a comma as the decimal separator; DoubleValue must still read
			// "-2.5", so it cannot follow the current culture, and the finally block restores the
			// culture for the tests that run after this one.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try { Assert.Equal(-2.5, Parser.DoubleValue("-2.5", "m")); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
		}

		[Fact]
		public void RegGrid2DSourceMakesTheGridItsSetupSets()
		{
			RegGrid2DSource source = new RegGrid2DSource();
			// The cell attribute name carries spaces that are expected to be trimmed to "Colour";
			// point attributes are one larger on each axis, so 3 by 2 cells give 4 by 3 points.
			source.ReadConfig(Config("<size width='3' height='2'/><cellAttribute assign='True'> Colour </cellAttribute><pointAttribute assign='True'>Height</pointAttribute>"));
			RegGrid2D grid = (RegGrid2D)Run(source, "Output");
			Assert.Equal(3, grid.Width);
			Assert.Equal(2, grid.Height);
			Assert.Equal(new[] { "Colour" }, grid.GetCellAttrIds().ToArray());
			Assert.Equal(4, grid.GetPointAttrs("Height").Width);
			Assert.Equal(3, grid.GetPointAttrs("Height").Height);

			RegGrid2DSourceSetup setup = (RegGrid2DSourceSetup)source.InvokeSetup();
			// Width 4 makes a 5 by 3 point array, so [4, 2] below is its last point; clearing the
			// cell checkbox must remove the cell attribute entirely.
			Field<NumericUpDown>(setup, "numUpDnWidth").Value = 4;
			Field<CheckBox>(setup, "checkBoxCellColor").Checked = false;
			Field<CheckBox>(setup, "checkBoxPointColor").Checked = true;
			Assert.True(setup.OnOkClick());
			grid = (RegGrid2D)Run(source, "Output");
			Assert.Equal(4, grid.Width);
			Assert.Empty(grid.GetCellAttrIds());
			Assert.IsType<ColorRGBA>(grid.GetPointAttrs("ColorRGBA")[4, 2]);

			// Each InvokeSetup must build its dialog from the config read most recently, not from
			// the earlier one.
			source.ReadConfig(Config("<size width='25' height='2'/>"));
			Assert.Equal(25, Field<NumericUpDown>(source.InvokeSetup(), "numUpDnWidth").Value);
		}

		[Fact]
		public void RegGrid2DWatchPrintsTheGrid()
		{
			RegGrid2D grid = new RegGrid2D(2, 1);
			UniformDataArray2D cells = new UniformDataArray2D(typeof(Scalar), 2, 1);
			cells[0, 0] = new Scalar(0.25);
			cells[1, 0] = new Scalar(0.75);
			grid.AddCellAttrs("Height", cells);
			// A null out port makes Run return null, as the watch is only checked through what it
			// prints.
			string printed = Printed(() => Run(new RegGrid2DWatch(), null, "Input", grid));
			Assert.Contains(grid.ToString(), printed);
			Assert.Contains("Cell attributes", printed);
			Assert.Contains("0.75", printed);

			// A grid 11 cells wide is expected to get a "too big" note instead of a listing.
			printed = Printed(() => Run(new RegGrid2DWatch(), null, "Input", new RegGrid2D(11, 1)));
			Assert.Contains("too big", printed);
		}

		[Fact]
		public void TriMeshAttrAdderAddsAttributesAndItsSetupMakesTheMeshPlanar()
		{
			TriMeshAttrAdder adder = new TriMeshAttrAdder();
			// The adder must add a colour per point and scalars that each lie in 0..1.
			TriangleMesh output = (TriangleMesh)Run(adder, "Output", "Input", Mesh(null));
			Assert.Equal(new[] { "ColorRGBA", "Scalar" }, output.GetPointAttrsIds());
			Assert.Equal(3, output.GetPointAttrs("ColorRGBA").Count);
			Assert.All(Values(output, "Scalar"), v => Assert.InRange(v, 0, 1));

			TriMeshAttrAdderSetup setup = (TriMeshAttrAdderSetup)adder.InvokeSetup();
			// Planar output drops z, so point 2, (0,1,1), becomes (0,1); the DeepCopy run checks
			// that the copy carries this setting.
			Field<CheckBox>(setup, "checkBoxPlanar").Checked = true;
			Field<CheckBox>(setup, "checkBoxScalar").Checked = false;
			Assert.True(setup.OnOkClick());
			output = (TriangleMesh)Run(adder, "Output");
			Assert.Equal(new[] { "ColorRGBA" }, output.GetPointAttrsIds());
			Assert.Equal(new Point2D(0, 1), output.Points[2]);
			Assert.Equal(2, output.GetNTriangles());
			output = (TriangleMesh)Run(adder.DeepCopy(), "Output", "Input", Mesh(null));
			Assert.Equal(new Point2D(0, 1), output.Points[2]);
		}

		[Fact]
		public void TriMeshWatchPrintsTheMesh()
		{
			TriangleMesh mesh = Mesh("Colour", new ColorRGBA(1, 2, 3), new ColorRGBA(4, 5, 6), new ColorRGBA(7, 8, 9));
			string printed = Printed(() => Run(new TriMeshWatch(), null, "Input", mesh));
			Assert.Contains(mesh.ToString(), printed);
			// Each point and triangle is expected on a line of its index, a tab and its text.
			Assert.Contains("2\t" + new Point3D(0, 1, 1), printed);
			Assert.Contains("1\t" + new Triangle(2, 1, 0), printed);
			Assert.Contains("\tColour", printed);
			Assert.Contains(new ColorRGBA(7, 8, 9).ToString(), printed);
		}

		[Fact]
		public void TriMeshRendererOpensItsWindowOnTheMeshAndEscapeClosesIt()
		{
			TriMeshRenderer renderer = new TriMeshRenderer();
			Run(renderer, null, "InputMesh", Mesh("ColorRGBA", new ColorRGBA(255, 0, 0), new ColorRGBA(0, 255, 0), new ColorRGBA(0, 0, 255)));
			// The indices are the triangles' corners in order: (0,1,2) then (2,1,0).
			Assert.Equal(new[] { 0, 1, 2, 2, 1, 0 }, Field<int[]>(renderer, "indices"));
			// WaitForWindow polls the open forms every 100 ms, up to 100 times, for one whose
			// handle exists.
			RendererWindow window = WaitForWindow<RendererWindow>();
			// The window lives on its own thread, so the key handler is run through Invoke; Escape
			// must close it.
			window.Invoke((MethodInvoker)delegate { Call(window, "RendererWindow_KeyDown", window, new KeyEventArgs(Keys.Escape)); });
			WaitForClosed(window);
		}

		// Rules

		[Fact]
		public void ParserMessagesNameTheModuleAndTheValue()
		{
			string empty = Assert.Throws<MveException>(() => Parser.BoolValue("", "m")).Message;
			// Messages begin with the module name, a colon and a newline, and quote the value that
			// failed.
			Assert.StartsWith("m:\nParsing error", empty);
			Assert.Contains("Empty string is not a logical value", empty);
			Assert.Contains("\"yes\" does not represent a logical value", Assert.Throws<MveException>(() => Parser.BoolValue("yes", "m")).Message);
			Assert.Contains("Empty string is not a floating point number", Assert.Throws<MveException>(() => Parser.DoubleValue("", "m")).Message);
			Assert.Contains("\"x1\" does not represent a floating point number", Assert.Throws<MveException>(() => Parser.DoubleValue("x1", "m")).Message);
		}

		[Fact]
		public void ConfigsReadBackWhatTheyWrite()
		{
			// Each module sets values away from its defaults, including a name flagged false, so
			// the round trip shows the new module read them all.
			RegGrid2DSource source = new RegGrid2DSource();
			source.Width = 7;
			source.SetCellColorName("Colour", false);
			source.SetPointScalarName("Height", true);
			AssertConfigRoundTrip(source, new RegGrid2DSource());

			TriMeshAttrAdder adder = new TriMeshAttrAdder();
			adder.MakePlanar = true;
			adder.SetPointColorName("Colour", false);
			AssertConfigRoundTrip(adder, new TriMeshAttrAdder());

			CalculateDisplace displace = new CalculateDisplace();
			displace.SelectedColorFunction = ColorFunction.Blue;
			displace.SetColorAttrName("Colour", false);
			displace.SetScalarAttrName("Height", false);
			AssertConfigRoundTrip(displace, new CalculateDisplace());
		}

		[Fact]
		public void CalculateDisplaceConfigWithAWrongFlagFails()
		{
			CalculateDisplace displace = new CalculateDisplace();
			displace.Name = "displace";
			// "maybe" is not a logical value, so ReadConfig must fail and name both the module and
			// the value.
			MveException e = Assert.Throws<MveException>(() => displace.ReadConfig(Config("<colorAttribute useDefault='maybe'>X</colorAttribute>")));
			Assert.StartsWith("displace:", e.Message);
			Assert.Contains("\"maybe\"", e.Message);
		}

		[Theory]
		[InlineData(ColorFunction.Gray, 125)]
		[InlineData(ColorFunction.Red, 200)]
		[InlineData(ColorFunction.Green, 100)]
		[InlineData(ColorFunction.Blue, 50)]
		public void CalculateDisplaceColorFunctions(ColorFunction function, double level)
		{
			CalculateDisplace displace = new CalculateDisplace();
			displace.SelectedColorFunction = function;
			ColorRGBA color = new ColorRGBA(200, 100, 50);
			TriangleMesh output = (TriangleMesh)Run(displace, "Output", "Input", Mesh("ColorRGBA", color, color, color));
			// For (200,100,50) gray is (200 + 50) / 2 = 125 and each channel is its own value; all
			// three points share the colour, so the first one is enough, and 12 is the number of
			// decimal places compared.
			Assert.Equal(level / 255, Values(output, "Scalar")[0], 12);
		}

		[Fact]
		public void CalculateDisplaceFindsTheColoursUnderAnotherName()
		{
			TriangleMesh mesh = Mesh("Colours", new ColorRGBA(0, 0, 0), new ColorRGBA(255, 255, 255), new ColorRGBA(0, 0, 0));
			// A Scalar array under the name "ColorRGBA" must be passed over in favour of the
			// ColorRGBA-typed "Colours", whose black and white give 0 and 1.
			UniformDataArray decoy = new UniformDataArray(typeof(Scalar), 3);
			mesh.AddPointAttrs("ColorRGBA", decoy);
			CalculateDisplace displace = new CalculateDisplace();
			Assert.Equal(new[] { 0.0, 1.0, 0.0 }, Values((TriangleMesh)Run(displace, "Output", "Input", mesh), "Scalar"));

			// "Mine" is added after the first Run and the second Run sets no input, so the module
			// is expected to read the mesh it was given, not a copy; red gives 255/2/255 = 0.5.
			mesh.AddPointAttrs("Mine", Mesh("x", new ColorRGBA(255, 0, 0), new ColorRGBA(255, 0, 0), new ColorRGBA(255, 0, 0)).GetPointAttrs("x"));
			displace.SetColorAttrName("Mine", false);
			Assert.Equal(new[] { 0.5, 0.5, 0.5 }, Values((TriangleMesh)Run(displace, "Output"), "Scalar"));
		}

		[Fact]
		public void CalculateDisplaceWithoutColoursFailsNamingTheModule()
		{
			CalculateDisplace displace = new CalculateDisplace();
			displace.Name = "displace";
			// Mesh(null) has no colour attribute; the error must name the module and the type it
			// looked for.
			MveException e = Assert.Throws<MveException>(() => Run(displace, "Output", "Input", Mesh(null)));
			Assert.StartsWith("displace:", e.Message);
			Assert.Contains("ColorRGBA", e.Message);
		}

		[Fact]
		public void ConvertMeshGivesVerticesAndIndices()
		{
			TriMeshRenderer renderer = new TriMeshRenderer();
			TriangleMesh mesh = Mesh(null);
			// The arrays ConvertMesh writes into are sized here: one vertex per point and three
			// indices per triangle.
			SetField(renderer, "vertices", new CustomVertex.PositionColored[3]);
			SetField(renderer, "indices", new int[6]);
			// With no colour array every vertex is expected to be white.
			Call(renderer, "ConvertMesh", mesh, null);
			CustomVertex.PositionColored[] vertices = Field<CustomVertex.PositionColored[]>(renderer, "vertices");
			Assert.All(vertices, v => Assert.Equal(System.Drawing.Color.White.ToArgb(), v.Color));
			Assert.Equal(new[] { 0f, 1f, 1f }, new[] { vertices[2].X, vertices[2].Y, vertices[2].Z });
			Assert.Equal(new[] { 0, 1, 2, 2, 1, 0 }, Field<int[]>(renderer, "indices"));

			// Points (i, -i) are 2D, so z must become 0.
			UniformDataArray points = new UniformDataArray(typeof(Point2D), 3);
			for (int i = 0; i < 3; i++)
				points[i] = new Point2D(i, -i);
			mesh.Points = points;
			ColorRGBA c = new ColorRGBA(10, 20, 30);
			Call(renderer, "ConvertMesh", mesh, Mesh("c", c, c, c).GetPointAttrs("c"));
			// vertices was fetched before this call, so ConvertMesh is expected to write into the
			// same array; colours gain alpha 255.
			Assert.Equal(System.Drawing.Color.FromArgb(255, 10, 20, 30).ToArgb(), vertices[1].Color);
			Assert.Equal(new[] { 2f, -2f, 0f }, new[] { vertices[2].X, vertices[2].Y, vertices[2].Z });
		}

		[Fact]
		public void RendererWindowKeysAndMouse()
		{
			using (TestWindow window = new TestWindow())
			{
				// Each W toggles wireframe.
				window.Key(Keys.W);
				Assert.True(Field<bool>(window, "wireframe"));
				window.Key(Keys.W);
				Assert.False(Field<bool>(window, "wireframe"));

				float distance = Field<float>(window, "distance");
				// A move with no button sets the starting position; a 60-pixel downward right drag
				// must add exactly 1 to the distance, and a left drag must leave it unchanged.
				window.Mouse(MouseButtons.None, 10, 10);
				window.Mouse(MouseButtons.Right, 10, 70);
				Assert.Equal(distance + 1, Field<float>(window, "distance"), 4);
				window.Mouse(MouseButtons.Left, 40, 70);
				Assert.Equal(distance + 1, Field<float>(window, "distance"), 4);
			}
		}
	}
}
