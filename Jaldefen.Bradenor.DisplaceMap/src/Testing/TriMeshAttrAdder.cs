/*
 * Copies an input triangle mesh into a new mesh and can add randomly generated per-point
 * attributes to it. Execute carries over the points, the point attributes, the triangle cells and
 * the cell attributes. If planar output is on, it then swaps the points for 2D points, and then
 * adds a random color array and a random scalar array, each one optional. The settings are stored
 * as XML through WriteConfig and ReadConfig, and DeepCopy copies them too. The setup form loads
 * them when it is built and writes them back only in OnOkClick.
 */
using System;

using Jaldefen.Mve.Core;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

using Jaldefen.Mve.Visualization;
using Jaldefen.Mve.Numerics;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	/// <summary>
	/// Module attaches point color and point scalar attributes to the triangular mesh.
	/// </summary>
	[ModuleInfo("Jan Example", "Adds point color and point scalar attributes to triangle mesh. For testing purposes only.")]
	[PortInfo("Input", "Input triangle mesh.")]
	[PortInfo("Output", "Output triangle mesh with attributes added.")]
	public class TriMeshAttrAdder : Module
	{
		/// <summary>
		/// Each attribute switch pairs with its name field; the name becomes the point attribute
		/// key used in Execute.
		/// </summary>
		private bool assignPointColor;
		private bool assignPointScalar;
		private string pointColorName;
		private string pointScalarName;
		private bool makeMeshPlanar;

		/// <summary>
		/// One generator per module instance, so each Execute run draws new values.
		/// </summary>
		private Random rnd;

		public TriMeshAttrAdder()
		{
			assignPointColor = true;
			assignPointScalar = true;
			pointColorName = typeof(ColorRGBA).Name;
			pointScalarName = typeof(Scalar).Name;
			makeMeshPlanar = false;
			rnd = new Random();

			AddInPort("Input", typeof(TriangleMesh));
			AddOutPort("Output", typeof(TriangleMesh));
		}

		internal string GetPointColorName(out bool assign)
		{
			assign = assignPointColor;
			return pointColorName;
		}

		internal void SetPointColorName(string name, bool assign)
		{
			assignPointColor = assign;
			pointColorName = name;
		}

		internal string GetPointScalarName(out bool assign)
		{
			assign = assignPointScalar;
			return pointScalarName;
		}

		internal void SetPointScalarName(string name, bool assign)
		{
			assignPointScalar = assign;
			pointScalarName = name;
		}

		internal bool MakePlanar
		{
			get { return makeMeshPlanar; }
			set { makeMeshPlanar = value; }
		}

		/// <summary>
		/// The base copy is followed by explicit copies of the settings so the copy runs with the
		/// same configuration.
		/// </summary>
		public override Module DeepCopy()
		{
			TriMeshAttrAdder copy = (TriMeshAttrAdder)(base.DeepCopy());
			copy.SetPointColorName(pointColorName, assignPointColor);
			copy.SetPointScalarName(pointScalarName, assignPointScalar);
			copy.MakePlanar = makeMeshPlanar;
			return copy;
		}

		/// <summary>
		/// Each setting becomes a child element, with bools written as "True" or "False" so that
		/// bool.Parse in ReadConfig reads them back.
		/// </summary>
		public override void WriteConfig(XmlElement config)
		{
			XmlElement e;

			e = config.OwnerDocument.CreateElement("pointColor");
			e.SetAttribute("assign", assignPointColor.ToString());
			e.InnerText = pointColorName;
			config.AppendChild(e);

			e = config.OwnerDocument.CreateElement("pointScalar");
			e.SetAttribute("assign", assignPointScalar.ToString());
			e.InnerText = pointScalarName;
			config.AppendChild(e);

			e = config.OwnerDocument.CreateElement("makePlanar");
			e.InnerText = makeMeshPlanar.ToString();
			config.AppendChild(e);
		}

		/// <summary>
		/// Unknown child elements are ignored, and any setting whose element is absent keeps its
		/// current value.
		/// </summary>
		public override void ReadConfig(XmlElement config)
		{
			foreach(XmlElement e in config.ChildNodes)
			{
				switch(e.Name)
				{
					case "pointColor":
						assignPointColor = bool.Parse(e.GetAttribute("assign"));
						pointColorName = e.InnerText.Trim();
						break;

					case "pointScalar":
						assignPointScalar = bool.Parse(e.GetAttribute("assign"));
						pointScalarName = e.InnerText.Trim();
						break;

					case "makePlanar":
						makeMeshPlanar = bool.Parse(e.InnerText.Trim());
						break;
				}
			}
		}

		public override ModuleSetup InvokeSetup()
		{
			return new TriMeshAttrAdderSetup(this);
		}

		/// <summary>
		/// Only cells and cell attributes stored under the Triangle type name are carried over.
		/// </summary>
		public override void Execute()
		{
			// get the input mesh
			TriangleMesh inMesh = (TriangleMesh)(GetInput("Input"));
			TriangleMesh outMesh = new TriangleMesh();
			string cellTypeName = typeof(Triangle).Name;

			// copy mesh topology
			outMesh.Points = inMesh.Points;
			foreach(string pointAttribName in inMesh.GetPointAttrsIds())
				outMesh.AddPointAttrs(pointAttribName, inMesh.GetPointAttrs(pointAttribName));
			outMesh.AddCells(cellTypeName, inMesh.GetCells(cellTypeName));
			foreach(string cellAttribName in inMesh.GetCellAttrsIds(cellTypeName))
				outMesh.AddCellAttrs(cellTypeName, cellAttribName, inMesh.GetCellAttrs(cellTypeName, cellAttribName));

			// convert mesh from 3D to 2D?
			if(makeMeshPlanar)
			{
				// Point i of the 2D array comes from point i of the input, with Z dropped; for
				// example, (1, 2, 5) becomes (1, 2). This keeps every cell index and point
				// attribute aligned. Every input point must be a Point3D for the cast to succeed.
				UniformDataArray points2D = new UniformDataArray(typeof(Point2D), inMesh.Points.Count);
				for(int i = 0; i < points2D.Count; i++)
				{
					Point3D point = (Point3D)(inMesh.Points[i]);
					points2D[i] = new Point2D(point.X, point.Y);
				}
				outMesh.Points = points2D;
			}

			// assign colours to points
			if(assignPointColor)
			{
				// The count comes from the output points, so it matches the point count whether or
				// not planar conversion ran.
				UniformDataArray colors = new UniformDataArray(typeof(ColorRGBA), outMesh.Points.Count);
				for(int i = 0; i < colors.Count; i++)
				{
					// Next(256) returns 0 to 255 for each channel.
					int r = rnd.Next(256);
					int g = rnd.Next(256);
					int b = rnd.Next(256);
					colors[i] = new ColorRGBA(r, g, b);
				}
				outMesh.AddPointAttrs(pointColorName, colors);
			}

			// assign scalar attribute to points
			if(assignPointScalar)
			{
				UniformDataArray scalars = new UniformDataArray(typeof(Scalar), outMesh.Points.Count);
				for(int i = 0; i < scalars.Count; i++)
					scalars[i] = new Scalar(rnd.NextDouble());
				outMesh.AddPointAttrs(pointScalarName, scalars);
			}

			// setup data object at the output
			SetOutput("Output", outMesh);
		}
	}

	/// <summary>
	/// Setup form for the triangle mesh attribute adder.
	/// </summary>
	public class TriMeshAttrAdderSetup : ModuleSetup
	{
		private CheckBox checkBoxScalar;
		private TextBox textBoxScalar;
		private Label label2;
		private CheckBox checkBoxColor;
		private TextBox textBoxColor;
		private Label label1;
		private TriMeshAttrAdder parentModule;
		private CheckBox checkBoxPlanar;

		/// <summary>
		/// Builds the controls before filling them from the module's current settings, with one
		/// assign variable reused for both attribute getters.
		/// </summary>
		public TriMeshAttrAdderSetup(TriMeshAttrAdder parentModule)
		{
			InitializeComponent();
			this.parentModule = parentModule;
			checkBoxPlanar.Checked = parentModule.MakePlanar;
			bool assign;
			textBoxColor.Text = parentModule.GetPointColorName(out assign);
			checkBoxColor.Checked = assign;
			textBoxScalar.Text = parentModule.GetPointScalarName(out assign);
			checkBoxScalar.Checked = assign;
		}

		private void InitializeComponent()
		{
			this.checkBoxScalar = new System.Windows.Forms.CheckBox();
			this.textBoxScalar = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxColor = new System.Windows.Forms.CheckBox();
			this.textBoxColor = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxPlanar = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxScalar
			// 
			this.checkBoxScalar.Location = new System.Drawing.Point(120, 120);
			this.checkBoxScalar.Name = "checkBoxScalar";
			this.checkBoxScalar.Size = new System.Drawing.Size(64, 24);
			this.checkBoxScalar.TabIndex = 15;
			this.checkBoxScalar.Text = "Assign";
			// 
			// textBoxScalar
			// 
			this.textBoxScalar.Location = new System.Drawing.Point(8, 120);
			this.textBoxScalar.Name = "textBoxScalar";
			this.textBoxScalar.TabIndex = 14;
			this.textBoxScalar.Text = "textBox2";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 13;
			this.label2.Text = "Point scalar attribute";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// checkBoxColor
			// 
			this.checkBoxColor.Location = new System.Drawing.Point(120, 64);
			this.checkBoxColor.Name = "checkBoxColor";
			this.checkBoxColor.Size = new System.Drawing.Size(64, 24);
			this.checkBoxColor.TabIndex = 12;
			this.checkBoxColor.Text = "Assign";
			// 
			// textBoxColor
			// 
			this.textBoxColor.Location = new System.Drawing.Point(8, 64);
			this.textBoxColor.Name = "textBoxColor";
			this.textBoxColor.TabIndex = 11;
			this.textBoxColor.Text = "textBox1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "Point color attribute";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// checkBoxPlanar
			// 
			this.checkBoxPlanar.Location = new System.Drawing.Point(8, 8);
			this.checkBoxPlanar.Name = "checkBoxPlanar";
			this.checkBoxPlanar.Size = new System.Drawing.Size(144, 24);
			this.checkBoxPlanar.TabIndex = 16;
			this.checkBoxPlanar.Text = "Convert 3D mesh to 2D";
			// 
			// TriMeshAttrAdderSetup
			// 
			this.Controls.Add(this.checkBoxPlanar);
			this.Controls.Add(this.checkBoxScalar);
			this.Controls.Add(this.textBoxScalar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.checkBoxColor);
			this.Controls.Add(this.textBoxColor);
			this.Controls.Add(this.label1);
			this.Name = "TriMeshAttrAdderSetup";
			this.Size = new System.Drawing.Size(192, 152);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Writes all three settings back to the module and returns true.
		/// </summary>
		public override bool OnOkClick()
		{
			parentModule.MakePlanar = checkBoxPlanar.Checked;
			parentModule.SetPointColorName(textBoxColor.Text, checkBoxColor.Checked);
			parentModule.SetPointScalarName(textBoxScalar.Text, checkBoxScalar.Checked);
			return true;
		}
	}
}
