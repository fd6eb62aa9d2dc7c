/*
 * Module that reads a Vector2D input and publishes its Euclidean length as a Scalar on each
 * execution.
 */
using System;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A module that simply calculates the norm of the input vector.
	/// </summary>
	[ModuleInfo("Jan Novak", "Velikost vektoru.")]
	[PortInfo("vector", "vektor")]
	[PortInfo("scalar", "Velikost vektoru")]
	public class VectorNorm : Module
	{
		private Scalar s = new Scalar();


		//-------------------------------------
		/// <summary>
		/// Constructor, creates one in port and one out port.
		/// </summary>
		public VectorNorm()
		{
            // Only Vector2D is declared for this port, and Execute casts the input to it.
            AddInPort("vector", typeof(Vector2D));
			AddOutPort("scalar", typeof(Scalar));
		}

		//-------------------------------------
		/// <summary>
		/// Calculates the length of the input vector.
		/// </summary>
		public override void Execute()
		{
            Vector2D v2 = (Vector2D)GetInput("vector");
			// Same formula as Vector2D.Abs: (3, 4) gives sqrt(9 + 16) = 5; the result field is
			// overwritten on every execution.
			s.Value = Math.Sqrt((v2.X * v2.X) + (v2.Y * v2.Y));
			SetOutput("scalar", s);
		}
	}
}
