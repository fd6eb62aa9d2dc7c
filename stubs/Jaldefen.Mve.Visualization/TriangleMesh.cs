/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Visualization): a mesh of points and cells,
 * cells kept by cell type name (typeof(Triangle).Name for triangles), with point attributes and
 * per cell type attributes by name, in the order they were added. Its XML text holds the points
 * ("x y z" or "x y", separated by commas) and the triangles ("a b c", separated by commas):
 * <points>0 0 0, 1 0 0, 0 1 0</points><triangles>0 1 2</triangles>
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Visualization
{
	public class TriangleMesh : DataObject
	{
		private static readonly string TriangleName = typeof(Triangle).Name;

		private UniformDataArray points = new UniformDataArray(typeof(Point3D), 0);
		private OrderedDictionary pointAttrs = new OrderedDictionary();
		private Dictionary<string, UniformDataArray> cells = new Dictionary<string, UniformDataArray>();
		private Dictionary<string, OrderedDictionary> cellAttrs = new Dictionary<string, OrderedDictionary>();

		public UniformDataArray Points
		{
			get { return points; }
			set { points = value; }
		}

		/// <summary>Adds a point attribute; one of the same name is replaced and moves to the end.</summary>
		public void AddPointAttrs(string name, UniformDataArray attrs)
		{
			pointAttrs.Remove(name);
			pointAttrs.Add(name, attrs);
		}

		public UniformDataArray GetPointAttrs(string name) { return (UniformDataArray)pointAttrs[name]; }

		public string[] GetPointAttrsIds() { return pointAttrs.Keys.Cast<string>().ToArray(); }

		public void AddCells(string cellTypeName, UniformDataArray cellArray) { cells[cellTypeName] = cellArray; }

		/// <summary>The cells of that type, or null when the mesh has none.</summary>
		public UniformDataArray GetCells(string cellTypeName)
		{
			UniformDataArray found;
			cells.TryGetValue(cellTypeName, out found);
			return found;
		}

		public void AddCellAttrs(string cellTypeName, string name, UniformDataArray attrs)
		{
			if (!cellAttrs.ContainsKey(cellTypeName))
				cellAttrs[cellTypeName] = new OrderedDictionary();
			cellAttrs[cellTypeName].Remove(name);
			cellAttrs[cellTypeName].Add(name, attrs);
		}

		public UniformDataArray GetCellAttrs(string cellTypeName, string name)
		{
			return (UniformDataArray)cellAttrs[cellTypeName][name];
		}

		public string[] GetCellAttrsIds(string cellTypeName)
		{
			if (!cellAttrs.ContainsKey(cellTypeName))
				return new string[0];
			return cellAttrs[cellTypeName].Keys.Cast<string>().ToArray();
		}

		public int GetNTriangles()
		{
			UniformDataArray triangles = GetCells(TriangleName);
			return triangles == null ? 0 : triangles.Count;
		}

		public override void ReadData(XmlTextReader xmlTextReader)
		{
			XmlElement element = (XmlElement)new XmlDocument().ReadNode(xmlTextReader);
			List<double[]> coords = Numbers(element["points"]);
			List<double[]> corners = Numbers(element["triangles"]);

			bool planar = coords.Count > 0 && coords[0].Length == 2;
			points = new UniformDataArray(planar ? typeof(Point2D) : typeof(Point3D), coords.Count);
			for (int i = 0; i < coords.Count; i++)
			{
				double[] c = coords[i];
				points[i] = planar ? (object)new Point2D(c[0], c[1]) : new Point3D(c[0], c[1], c[2]);
			}

			UniformDataArray triangles = new UniformDataArray(typeof(Triangle), corners.Count);
			for (int i = 0; i < corners.Count; i++)
				triangles[i] = new Triangle((int)corners[i][0], (int)corners[i][1], (int)corners[i][2]);
			AddCells(TriangleName, triangles);
		}

		/// <summary>The comma separated groups of space separated numbers in an element's text.</summary>
		private static List<double[]> Numbers(XmlElement element)
		{
			List<double[]> groups = new List<double[]>();
			if (element == null)
				return groups;
			foreach (string group in element.InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				groups.Add(group.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(s => Double.Parse(s, Globals.nfi)).ToArray());
			return groups;
		}

		public override void WriteData(XmlTextWriter xmlTextWriter)
		{
			List<string> texts = new List<string>();
			for (int i = 0; i < points.Count; i++)
			{
				object p = points[i];
				texts.Add(p is Point2D
					? ((Point2D)p).X.ToString(Globals.nfi) + " " + ((Point2D)p).Y.ToString(Globals.nfi)
					: ((Point3D)p).X.ToString(Globals.nfi) + " " + ((Point3D)p).Y.ToString(Globals.nfi) + " " + ((Point3D)p).Z.ToString(Globals.nfi));
			}
			xmlTextWriter.WriteElementString("points", string.Join(", ", texts));

			texts.Clear();
			for (int i = 0; i < GetNTriangles(); i++)
			{
				Triangle t = (Triangle)GetCells(TriangleName)[i];
				texts.Add(t.A + " " + t.B + " " + t.C);
			}
			xmlTextWriter.WriteElementString("triangles", string.Join(", ", texts));
		}

		public override IDataObject DeepCopy()
		{
			TriangleMesh copy = new TriangleMesh();
			copy.points = Copy(points);
			foreach (string name in GetPointAttrsIds())
				copy.AddPointAttrs(name, Copy(GetPointAttrs(name)));
			foreach (string cellTypeName in cells.Keys)
			{
				copy.AddCells(cellTypeName, Copy(cells[cellTypeName]));
				foreach (string name in GetCellAttrsIds(cellTypeName))
					copy.AddCellAttrs(cellTypeName, name, Copy(GetCellAttrs(cellTypeName, name)));
			}
			return copy;
		}

		private static UniformDataArray Copy(UniformDataArray array)
		{
			UniformDataArray copy = new UniformDataArray(array.ElementType, array.Count);
			for (int i = 0; i < array.Count; i++)
				copy[i] = array[i];
			return copy;
		}

		public override string ToString()
		{
			return "TriangleMesh: " + points.Count + " points, " + GetNTriangles() + " triangles, point attributes: [" +
				string.Join(", ", GetPointAttrsIds()) + "]";
		}
	}
}
