/*
 * Turns the point colours of a triangle mesh into a point scalar attribute from 0 to 1 and puts
 * out a copy of the mesh with that attribute added. Three settings drive it: the colour function,
 * and the names of the colour and scalar attributes, each with a flag that makes Execute use the
 * type name instead. DeepCopy, WriteConfig and ReadConfig carry these settings. Execute reads the
 * mesh, finds the colours through AttributeFinder, maps each one with Elevation and sets the
 * result on the out port.
 */
using System;
using System.Xml;

using Jaldefen.Mve.Core;
using Jaldefen.Mve.Visualization;
using Jaldefen.Mve.Numerics;

namespace Jaldefen.Bradenor.DisplaceMap
{
	/// <summary>
	///	How a point's colour is turned into its elevation.
	/// </summary>

	public enum ColorFunction
	{
		Gray,
		Red,
		Green,
		Blue
	}

	/// <summary>
	///	Module turns the point colours of an elevation map (triangle mesh) into an elevation scalar attribute.
	/// </summary>

	[ModuleInfo("Jan Example", "Calculates the elevation of each point of a triangle mesh from its colour (lightness or one colour channel) and adds it as a point scalar attribute from 0 to 1.")]
	[PortInfo("Input", "Elevation map: triangle mesh with a point colour attribute.")]
	[PortInfo("Output", "Triangle mesh with the elevation point scalar attribute added.")]
	public class CalculateDisplace : Module
	{
		private ColorFunction colorFunction;
		private string colorAttrName;
		/// <summary>
		/// When true, Execute ignores colorAttrName and looks for an attribute named after the
		/// ColorRGBA type; the stored name is kept, so it comes back into use when the flag is
		/// cleared.
		/// </summary>
		private bool defaultColorAttr;
		private string scalarAttrName;
		private bool defaultScalarAttr;

		/// <summary>
		/// Constructor.
		/// </summary>

		public CalculateDisplace()
		{
			colorFunction = ColorFunction.Gray;
			colorAttrName = typeof(ColorRGBA).Name;
			defaultColorAttr = true;
			scalarAttrName = typeof(Scalar).Name;
			defaultScalarAttr = true;

			// These port names must match the strings that Execute passes to GetInput and
			// SetOutput.
			AddInPort("Input", typeof(TriangleMesh));
			AddOutPort("Output", typeof(TriangleMesh));
		}

		internal ColorFunction SelectedColorFunction
		{
			get { return colorFunction; }
			set { colorFunction = value; }
		}

		internal string GetColorAttrName(out bool useDefault)
		{
			useDefault = defaultColorAttr;
			return colorAttrName;
		}

		internal void SetColorAttrName(string name, bool useDefault)
		{
			colorAttrName = name;
			defaultColorAttr = useDefault;
		}

		internal string GetScalarAttrName(out bool useDefault)
		{
			useDefault = defaultScalarAttr;
			return scalarAttrName;
		}

		internal void SetScalarAttrName(string name, bool useDefault)
		{
			scalarAttrName = name;
			defaultScalarAttr = useDefault;
		}

		/// <summary>
		/// Each setting is copied onto the base copy here; a new field must be added here and in
		/// WriteConfig and ReadConfig, or it is lost on copying and saving.
		/// </summary>
		public override Module DeepCopy()
		{
			CalculateDisplace copy = (CalculateDisplace)(base.DeepCopy());
			copy.SelectedColorFunction = colorFunction;
			copy.SetColorAttrName(colorAttrName, defaultColorAttr);
			copy.SetScalarAttrName(scalarAttrName, defaultScalarAttr);
			return copy;
		}

		public override void WriteConfig(XmlElement config)
		{
			XmlElement e;

			e = config.OwnerDocument.CreateElement("colorFunction");
			// The enum member's name is written and ReadConfig parses it back with Enum.Parse, so
			// renaming a ColorFunction member makes older configs throw on reading.
			e.InnerText = colorFunction.ToString();
			config.AppendChild(e);

			e = config.OwnerDocument.CreateElement("colorAttribute");
			e.SetAttribute("useDefault", defaultColorAttr.ToString());
			e.InnerText = colorAttrName;
			config.AppendChild(e);

			e = config.OwnerDocument.CreateElement("scalarAttribute");
			e.SetAttribute("useDefault", defaultScalarAttr.ToString());
			e.InnerText = scalarAttrName;
			config.AppendChild(e);
		}

		public override void ReadConfig(XmlElement config)
		{
			// Child elements with other names are skipped, and a setting whose element is missing
			// keeps its current value, which on a new module is the constructor's default.
			foreach (XmlElement e in config.ChildNodes)
			{
				switch (e.Name)
				{
					case "colorFunction":
						colorFunction = (ColorFunction)Enum.Parse(typeof(ColorFunction), e.InnerText.Trim());
						break;

					case "colorAttribute":
						defaultColorAttr = Parser.BoolValue(e.GetAttribute("useDefault"), Name);
						colorAttrName = e.InnerText.Trim();
						break;

					case "scalarAttribute":
						defaultScalarAttr = Parser.BoolValue(e.GetAttribute("useDefault"), Name);
						scalarAttrName = e.InnerText.Trim();
						break;
				}
			}
		}

		public override ModuleSetup InvokeSetup()
		{
			return new CalculateDisplaceSetup(this);
		}

		/// <summary>
		/// Elevation from 0 to 1 of one colour: its lightness or one of its channels.
		/// </summary>

		private double Elevation(ColorRGBA color)
		{
			// Example: for red 255, green 128 and blue 0, Red gives 255 / 255 = 1, Green gives 128
			// / 255, about 0.5, and Gray gives (max 255 + min 0) / 2 / 255 = 0.5.
			switch (colorFunction)
			{
				case ColorFunction.Red:   return color.Red / 255.0;
				case ColorFunction.Green: return color.Green / 255.0;
				case ColorFunction.Blue:  return color.Blue / 255.0;
				// Gray, and any value not named above, uses lightness: the mean of the largest and
				// smallest channel, so equal channels c give c / 255.
				default:
					double max = Math.Max(color.Red, Math.Max(color.Green, color.Blue));
					double min = Math.Min(color.Red, Math.Min(color.Green, color.Blue));
					return (max + min) / 2 / 255.0;
			}
		}

		public override void Execute()
		{
			TriangleMesh inMesh = (TriangleMesh)(GetInput("Input"));
			// With the default flag set, the stored name is ignored; in either case
			// FindPointAttrib falls back to the first ColorRGBA attribute when none has this name
			// and type.
			string colorName = defaultColorAttr ? typeof(ColorRGBA).Name : colorAttrName;
			string scalarName = defaultScalarAttr ? typeof(Scalar).Name : scalarAttrName;

			// find the elevation map colours
			string foundName;
			UniformDataArray colors = AttributeFinder.FindPointAttrib(inMesh, colorName, typeof(ColorRGBA), out foundName);
			if (colors == null)
				throw new MveException(Name + ":\nThe input mesh has no point attribute of type " + typeof(ColorRGBA).Name + ".");

			// output mesh: the input's points, cells and attributes plus the elevation
			TriangleMesh outMesh = (TriangleMesh)inMesh.DeepCopy();
			// There is one scalar per colour at the same index, so point i's elevation comes from
			// colour i.
			UniformDataArray elevation = new UniformDataArray(typeof(Scalar), colors.Count);
			for (int i = 0; i < colors.Count; i++)
				elevation[i] = new Scalar(Elevation((ColorRGBA)colors[i]));
			// The attribute is added to the copy returned by DeepCopy, not to inMesh.
			outMesh.AddPointAttrs(scalarName, elevation);

			SetOutput("Output", outMesh);
		}
	}
}
