/*
 * Module that subtracts scalar input b from scalar input a and publishes the difference on output
 * c each time it executes.
 */
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A module that subtracts two scalars. c = a - b
	/// </summary>
	[ModuleInfo("Jan Novak", "Provede odečtení vektoru b od vektoru a. (c = a - b)")]
	[PortInfo("b", "odečítatel")]
	[PortInfo("c", "výsledek")]
	[PortInfo("a", "odečítanec")]
	public class Subtraction : Module
	{
		/// <summary>
		/// Overwritten on every execution.
		/// </summary>
		private Scalar c = new Scalar();

		//-------------------------------------
		/// <summary>
		/// Constructor, adds all in ports and out ports.
		/// </summary>
		public Subtraction()
		{
            AddInPort("a", typeof(Scalar));
			AddInPort("b", typeof(Scalar));
			AddOutPort("c", typeof(Scalar));
		}

		//-------------------------------------
		/// <summary>
		/// Subtract the subtrahend from minuend.
		/// </summary>
		public override void Execute()
		{
            Scalar a = (Scalar)GetInput("a");
			Scalar b = (Scalar)GetInput("b");

			// Order matters: a = 5 and b = 3 give 2, while swapping the two inputs gives -2.
			c.Value = a.Value - b.Value;
			SetOutput("c", c);
		}
	}
}
