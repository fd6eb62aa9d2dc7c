using System;
using Jaldefen.Mve.Visualization;

namespace Jaldefen.Bradenor.DisplaceMap
{
	/// <summary>
	///	Finds the attributes of a mesh by name and element type.
	/// </summary>

	public static class AttributeFinder
	{
		/// <summary>
		///	Finds a point attribute of the mesh whose elements are of the given type.
		/// </summary>
		/// <param name="mesh">The mesh to search.</param>
		/// <param name="name">The name of the wanted attribute.</param>
		/// <param name="type">The type of the attribute's elements.</param>
		/// <param name="foundName">The name of the attribute returned, or null.</param>
		/// <returns>The attribute of that name and type, else the first attribute of that type, else null.</returns>

		public static UniformDataArray FindPointAttrib(TriangleMesh mesh, string name, Type type, out string foundName)
		{
			string[] ids = mesh.GetPointAttrsIds();

			// The attribute of the wanted name comes first, if its elements are of the wanted type.
			if (Array.IndexOf(ids, name) >= 0 && mesh.GetPointAttrs(name).ElementType == type)
			{
				foundName = name;
				return mesh.GetPointAttrs(name);
			}

			foreach (string id in ids)
			{
				if (mesh.GetPointAttrs(id).ElementType == type)
				{
					foundName = id;
					return mesh.GetPointAttrs(id);
				}
			}

			foundName = null;
			return null;
		}
	}
}
