/*
 * Module that adds scalar inputs a and b and publishes their sum on output c each time it
 * executes.
 */
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A module that sums two scalars. c = a + b
	/// </summary>
	[ModuleInfo("Jan Novak", "Provede součet dvou čísel a a b. (c = a + b)")]
	[PortInfo("a", "sčítanec")]
	[PortInfo("c", "výsledek")]
	[PortInfo("b", "sčítanec")]
	public class Summation : Module
	{
		/// <summary>
		/// Left uninitialized; as a struct field its Value starts at 0 until Execute first writes
		/// it.
		/// </summary>
		private Scalar c;

		//-------------------------------------
		/// <summary>
		/// Constructor, adds all in ports and out ports.
		/// </summary>
		public Summation()
		{
            AddInPort("a", typeof(Scalar));
			AddInPort("b", typeof(Scalar));
			AddOutPort("c", typeof(Scalar));
		}

		//-------------------------------------
		/// <summary>
		/// Sums the parameters a and b.
		/// </summary>
		public override void Execute()
		{
            Scalar a = (Scalar)GetInput("a");
			Scalar b = (Scalar)GetInput("b");

			// e.g. a = 1.5 and b = 2.25 give 3.75.
			this.c.Value = a.Value + b.Value;
			SetOutput("c", c);
		}
	}
}
