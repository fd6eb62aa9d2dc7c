using System;
using Jaldefen.Mve.Core;
using Jaldefen.Mve.Visualization;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	/// <summary>
	/// Simple module that prints out triangular mesh (including all attributes).
	/// </summary>
	[ModuleInfo("Jan Example", "Prints triangle mesh including all point attributes. For testing purposes only.")]
	[PortInfo("Input", "Triangle mesh to print.")]
	public class TriMeshWatch : Module
	{
		public TriMeshWatch()
		{
			AddInPort("Input", typeof(TriangleMesh));
		}

		public override void Execute()
		{
			TriangleMesh mesh = (TriangleMesh)GetInput("Input");

			// Print debug string.
			Console.WriteLine(mesh.ToString());

			// Print points and triangles, one a line.
			Console.WriteLine("Points\n----------------");
			for (int i = 0; i < mesh.Points.Count; i++)
				Console.WriteLine(i + "\t" + mesh.Points[i]);

			Console.WriteLine("\nTriangles\n----------------");
			for (int i = 0; i < mesh.GetNTriangles(); i++)
				Console.WriteLine(i + "\t" + mesh.GetCells(typeof(Triangle).Name)[i]);

			// Print point attributes, one a line, the values of a point tab-separated.
			Console.WriteLine("\nPoint attributes\n----------------");
			string[] ids = mesh.GetPointAttrsIds();
			Console.WriteLine("\t" + String.Join("\t", ids));
			for (int i = 0; i < mesh.Points.Count; i++) {
				Console.Write(i + "\t");
				foreach (string pointAttrId in ids)
					Console.Write(mesh.GetPointAttrs(pointAttrId)[i] + "\t");
				Console.WriteLine("");
			}
		}
	}
}
