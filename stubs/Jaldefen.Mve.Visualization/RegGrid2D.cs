/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Visualization): a regular 2D grid of
 * width x height cells and (width+1) x (height+1) points, with cell and point attributes by name.
 */
using System.Collections.Generic;

namespace Jaldefen.Mve.Visualization
{
	public class RegGrid2D
	{
		private int width, height;
		private Dictionary<string, UniformDataArray2D> cellAttrs = new Dictionary<string, UniformDataArray2D>();
		private Dictionary<string, UniformDataArray2D> pointAttrs = new Dictionary<string, UniformDataArray2D>();

		public RegGrid2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int Width { get { return width; } }

		public int Height { get { return height; } }

		public void AddCellAttrs(string name, UniformDataArray2D attrs) { cellAttrs[name] = attrs; }

		public void AddPointAttrs(string name, UniformDataArray2D attrs) { pointAttrs[name] = attrs; }

		public UniformDataArray2D GetCellAttrs(string name) { return cellAttrs[name]; }

		public UniformDataArray2D GetPointAttrs(string name) { return pointAttrs[name]; }

		public ICollection<string> GetCellAttrIds() { return cellAttrs.Keys; }

		public ICollection<string> GetPointAttrIds() { return pointAttrs.Keys; }

		public override string ToString()
		{
			return "RegGrid2D: " + width + " x " + height + " cells, cell attributes: [" +
				string.Join(", ", cellAttrs.Keys) + "], point attributes: [" + string.Join(", ", pointAttrs.Keys) + "]";
		}
	}
}
