/*
 * Module that scales a two-dimensional vector by a scalar, multiplying both components by the same
 * factor and publishing the scaled vector on the result port.
 */
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// Provides the multiplication of vector and scalar.
	/// </summary>
	[ModuleInfo("Jan Novak", "Provede násobení vektoru skalárním číslem")]
	[PortInfo("result", "násobenec")]
	[PortInfo("vector", "vektor")]
	[PortInfo("scalar", "násobitel")]
	public class Multiplication : Module
	{
		private Vector2D result = new Vector2D();

		//-------------------------------------
		/// <summary>
		/// Constructor, adds input and output ports.
		/// </summary>
		public Multiplication()
		{
			AddInPort("scalar", typeof(Scalar));
			AddInPort("vector", typeof(Vector2D));
			AddOutPort("result", typeof(Vector2D));
		}

		//-------------------------------------
		/// <summary>
		/// Multiplication of vector and scalar.
		/// </summary>
		public override void Execute()
		{
			Scalar sa = (Scalar)GetInput("scalar");
			Vector2D b = (Vector2D)GetInput("vector");

			// Each component is scaled on its own, e.g. scalar 2 and vector (3, -1) give (6, -2);
			// the result field is overwritten on every execution.
			result.X = b.X * sa.Value;
			result.Y = b.Y * sa.Value;

			SetOutput("result", result);
		}
	}
}
