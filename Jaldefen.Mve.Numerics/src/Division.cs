/*
 * Module that divides scalar input a by scalar input b and publishes the quotient on output c each
 * time it is executed.
 */
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A module takes two numbers and divide them.
	/// </summary>
	[ModuleInfo("Jan Novak", "c = a/b")]
	[PortInfo("c", "výsledek")]
	[PortInfo("b", "dělitel")]
	[PortInfo("a", "dělenec")]
	public class Division : Module
	{
		private Scalar c = new Scalar();

		//-------------------------------------
		/// <summary>
		/// Constructor, adds all in ports and out ports.
		/// </summary>
		public Division()
		{
            AddInPort("a", typeof(Scalar));
			AddInPort("b", typeof(Scalar));
			AddOutPort("c", typeof(Scalar));
		}

		//-------------------------------------
		/// <summary>
		/// Divides the dividend by the divisor.
		/// </summary>
		public override void Execute()
		{
            Scalar sa = (Scalar)GetInput("a");
			Scalar sb = (Scalar)GetInput("b");

			// Floating-point division does not throw: b = 0 gives positive or negative Infinity,
			// or NaN when a is also 0, e.g. 1/0 = Infinity.
			c.Value = sa.Value / sb.Value;
			SetOutput("c", c);
		}
	}
}
