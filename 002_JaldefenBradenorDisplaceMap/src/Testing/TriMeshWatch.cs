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
			// Only the input port is set up here; this class declares no Execute.
			AddInPort("Input", typeof(TriangleMesh));
		}
	}
}
