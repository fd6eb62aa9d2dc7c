using Jaldefen.Mve.Visualization;
using Microsoft.DirectX.Direct3D;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	public partial class TriMeshRenderer
	{
		/// <summary>
		/// Fills vertices (one a point, white when there are no point colours) and indices (three a triangle).
		/// </summary>
		/// <param name="mesh">Mesh whose points are Point3D, or Point2D which get Z = 0.</param>
		/// <param name="pointColors">ColorRGBA point attribute, or null.</param>
		private void ConvertMesh(TriangleMesh mesh, UniformDataArray pointColors)
		{
			int white = System.Drawing.Color.White.ToArgb();

			for(int i = 0; i < vertices.Length; i++)
			{
				int color = (pointColors == null) ? white : ConvertColor((ColorRGBA)(pointColors[i]));
				object point = mesh.Points[i];
				if(point is Point2D)
				{
					Point2D p = (Point2D)point;
					vertices[i] = new CustomVertex.PositionColored((float)p.X, (float)p.Y, 0.0f, color);
				}
				else
				{
					Point3D p = (Point3D)point;
					vertices[i] = new CustomVertex.PositionColored((float)p.X, (float)p.Y, (float)p.Z, color);
				}
			}

			UniformDataArray triangles = mesh.GetCells(typeof(Triangle).Name);
			for(int i = 0; i < indices.Length / 3; i++)
			{
				Triangle t = (Triangle)(triangles[i]);
				indices[3 * i] = t.A;
				indices[3 * i + 1] = t.B;
				indices[3 * i + 2] = t.C;
			}
		}
	}
}
