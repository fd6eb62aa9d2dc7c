/*
 * Produces a test regular 2D grid and sends it out on the "Output" port, with random colors and
 * scalars in whichever cell and point attributes are enabled. The module state is the size, four
 * assign flags and four attribute names. The constructor sets defaults, RegGrid2DSourceSetup reads
 * and writes the state through the internal accessors, WriteConfig and ReadConfig store it as XML
 * child elements, and DeepCopy carries it into a copy. Execute reads the state each time it runs
 * and builds a fresh grid, so settings changed between runs take effect on the next run.
 */
using System;
using System.Xml;
using Jaldefen.Mve.Core;
using Jaldefen.Mve.Visualization;
using Jaldefen.Mve.Numerics;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{	
	[ModuleInfo("Jan Novak", "Source of regular 2D grid. For testing purposes only.")]
	[PortInfo("Output", "Regular 2D grid.")]
	public class RegGrid2DSource : Module
	{
		// Grid size.
		private int width, height;
		
		// Attributes to assign.
		private bool assignCellColor, assignCellScalar, assignPointColor, assignPointScalar;
		
		// Names of the attributes.
		private string cellColorName, cellScalarName, pointColorName, pointScalarName;
		
		// Random array generator.
		private Random rnd;
		
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RegGrid2DSource() : base()
		{
			// One generator serves every Execute call, so a repeated run continues its sequence
			// and draws new values.
			rnd = new Random();
			
			// The default grid is 5 by 3 cells, which gives 15 cell values and 6 by 4 = 24 point
			// values per attribute.
			width = 5;
			height = 3;
			
			assignCellColor = true;
			cellColorName = typeof(ColorRGBA).Name;
			
			assignCellScalar = false;
			cellScalarName = typeof(Scalar).Name;
			
			assignPointColor = false;
			pointColorName = typeof(ColorRGBA).Name;
			
			assignPointScalar = true;
			pointScalarName = typeof(Scalar).Name;
			
			// Execute publishes its grid under this same port name, so the two strings must match.
			AddOutPort("Output", typeof(RegGrid2D));
		}
		
		
		// Accessible methods.
		
		internal int Width
		{
			get { return width; }
			set { width = value; }
		}
		
		internal int Height
		{
			get { return height; }
			set { height = value; }
		}
		
		/// <summary>
		/// Returns the name and, through assign, whether Execute will generate this attribute; the
		/// setup control uses the pair to fill a text box and a check box.
		/// </summary>
		internal string GetCellColorName(out bool assign)
		{
			assign = assignCellColor;
			
			return cellColorName;
		}
		
		/// <summary>
		/// The name and flag are set together, and the name is stored as given, whether it is empty
		/// or repeats another attribute's name.
		/// </summary>
		internal void SetCellColorName(string name, bool assign)
		{
			cellColorName = name;
			assignCellColor = assign;
		}
		
		internal string GetCellScalarName(out bool assign)
		{
			assign = assignCellScalar;
			
			return cellScalarName;
		}
		
		internal void SetCellScalarName(string name, bool assign)
		{
			cellScalarName = name;
			assignCellScalar = assign;
		}
		
		internal string GetPointColorName(out bool assign)
		{
			assign = assignPointColor;
			
			return pointColorName;
		}
		
		internal void SetPointColorName(string name, bool assign)
		{
			pointColorName = name;
			assignPointColor = assign;
		}
		
		internal string GetPointScalarName(out bool assign)
		{
			assign = assignPointScalar;
			
			return pointScalarName;
		}
		
		internal void SetPointScalarName(string name, bool assign)
		{
			pointScalarName = name;
			assignPointScalar = assign;
		}
		
		
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override Module DeepCopy()
		{
			// The base copy is cast back to this type and then receives the size, names and flags
			// through the same setters the setup control uses.
			RegGrid2DSource copy = (RegGrid2DSource)base.DeepCopy();
			
			copy.Width = width;
			copy.Height = height;
			
			copy.SetCellColorName(cellColorName, assignCellColor);
			copy.SetCellScalarName(cellScalarName, assignCellScalar);
			copy.SetPointColorName(pointColorName, assignPointColor);
			copy.SetPointScalarName(pointScalarName, assignPointScalar);
			
			return copy;
		}
		
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void WriteConfig(XmlElement config)
		{
			// Add grid size.
			XmlElement size = config.OwnerDocument.CreateElement("size");
			// The size goes into attributes of one element. Each attribute setting gets its own
			// element, with the flag in "assign" and the name as inner text.
			size.SetAttribute("width", width.ToString());
			size.SetAttribute("height", height.ToString());
			config.AppendChild(size);
			
			// Add cell color.
			XmlElement cellColor = config.OwnerDocument.CreateElement("cellAttribute");
			// These element names must match the case labels in ReadConfig; the cell color is
			// stored as "cellAttribute" and the point scalar as "pointAttribute".
			cellColor.SetAttribute("assign", assignCellColor.ToString());
			cellColor.InnerText = cellColorName;
			config.AppendChild(cellColor);
			
			// Add cell scalar.
			XmlElement cellScalar = config.OwnerDocument.CreateElement("cellScalarAttribute");
			cellScalar.SetAttribute("assign", assignCellScalar.ToString());
			cellScalar.InnerText = cellScalarName;
			config.AppendChild(cellScalar);
			
			// Add point color.
			XmlElement pointColor = config.OwnerDocument.CreateElement("pointColorAttribute");
			pointColor.SetAttribute("assign", assignPointColor.ToString());
			pointColor.InnerText = pointColorName;
			config.AppendChild(pointColor);
			
			// Add point scalar.
			XmlElement pointScalar = config.OwnerDocument.CreateElement("pointAttribute");
			pointScalar.SetAttribute("assign", assignPointScalar.ToString());
			pointScalar.InnerText = pointScalarName;
			config.AppendChild(pointScalar);
		}
		
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void ReadConfig(XmlElement config)
		{
			// Each known child element overwrites its settings. Unknown names are skipped, and a
			// missing element leaves the current values in place.
			foreach (XmlElement element in config.ChildNodes) {
				switch (element.Name) {
					case "size":
						// Int32.Parse throws on a missing or non-numeric attribute, so elements
						// before it stay applied and later ones are not read.
						width = Int32.Parse(element.GetAttribute("width"));
						height = Int32.Parse(element.GetAttribute("height"));
						break;
					case "cellAttribute":
						// Boolean.Parse ignores case and accepts the "True" and "False" text that
						// WriteConfig writes.
						assignCellColor = Boolean.Parse(element.GetAttribute("assign"));
						// Trim strips whitespace around the name, which indented XML can carry.
						cellColorName = element.InnerText.Trim();
						break;
					case "cellScalarAttribute":
						assignCellScalar = Boolean.Parse(element.GetAttribute("assign"));
						cellScalarName = element.InnerText.Trim();
						break;
					case "pointColorAttribute":
						assignPointColor = Boolean.Parse(element.GetAttribute("assign"));
						pointColorName = element.InnerText.Trim();
						break;
					case "pointAttribute":
						assignPointScalar = Boolean.Parse(element.GetAttribute("assign"));
						pointScalarName = element.InnerText.Trim();
						break;
				}
			}
		}
		
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override ModuleSetup InvokeSetup()
		{
		    // The setup control receives this module and writes accepted values straight into it.
		    return new RegGrid2DSourceSetup(this);
		}
		
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override void Execute()
		{
			// There are width × height cells, while point arrays have one more entry in each
			// direction, (width+1) × (height+1), and the point loops below use those larger
			// bounds.
			RegGrid2D grid = new RegGrid2D(width, height);
			
			// Create and assign cell color attribute.
			if (assignCellColor) {
				UniformDataArray2D cellColors = new UniformDataArray2D(typeof(ColorRGBA), width, height);
				
				for (int y = 0; y < height; y++) {
					for (int x = 0; x < width; x++) {
						// Next(256) yields 0 to 255 for each channel.
						int r = rnd.Next(256);
						int g = rnd.Next(256);
						int b = rnd.Next(256);
						
						cellColors[x,y] = new ColorRGBA(r, g, b);
					}
				}
				
				grid.AddCellAttrs(cellColorName, cellColors);
			}
			
			// Create and assign cell scalar attribute.
			if (assignCellScalar) {
				UniformDataArray2D cellScalars = new UniformDataArray2D(typeof(Scalar), width, height);
				
				for (int y = 0; y < height; y++) {
					for (int x = 0; x < width; x++) {
						// NextDouble yields values from 0 up to, but not including, 1.
						cellScalars[x,y] = new Scalar(rnd.NextDouble());
					}
				}
				
				grid.AddCellAttrs(cellScalarName, cellScalars);
			}
			
			// Create and assign point color attribute.
			if (assignPointColor) {
				// For the default 5 by 3 grid this array is 6 by 4.
				UniformDataArray2D pointColors = new UniformDataArray2D(typeof(ColorRGBA), width+1, height+1);
				
				for (int y = 0; y < height+1; y++) {
					for (int x = 0; x < width+1; x++) {
						int r = rnd.Next(256);
						int g = rnd.Next(256);
						int b = rnd.Next(256);
						
						pointColors[x,y] = new ColorRGBA(r, g, b);
					}
				}
				
				grid.AddPointAttrs(pointColorName, pointColors);
			}
			
			// Create and assign point scalar attribute.
			if (assignPointScalar) {
				UniformDataArray2D pointScalars = new UniformDataArray2D(typeof(Scalar), width+1, height+1);
				
				for (int y = 0; y < height+1; y++) {
					for (int x = 0; x < width+1; x++) {
						pointScalars[x,y] = new Scalar(rnd.NextDouble());
					}
				}
				
				grid.AddPointAttrs(pointScalarName, pointScalars);
			}
			
		    // The grid is sent only after every chosen attribute is attached.
		    SetOutput("Output", grid);
		}
	}
}
