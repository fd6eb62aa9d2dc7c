/*
 * Module with no inputs that emits either a fixed number or, in random mode, a fresh pseudo-random
 * value on each execution. The mode is random exactly when the random field is non-null; the setup
 * panel and the XML config both read and write these two internal fields.
 */
using System;
using System.Xml;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A module that returns one number.
	/// </summary>
	[ModuleInfo("Jan Novak", "Source of one scalar number", IconName = "numbersource.ico", Assemblied = "2004-06-13")]
	[PortInfo("output", "Vrátí číslo")]
	public class ScalarSource : Module
	{
		internal double number;
		internal Random random;

		private Scalar output = new Scalar();

		//-------------------------------------
		/// <summary>
		/// Constructor, adds the out port.
		/// </summary>
		public ScalarSource()
		{
			AddOutPort("output", typeof(Scalar));
		}

		//-------------------------------------
		/// <summary>
		/// Sets the number or random value to the output port. 
		/// </summary>
		public override void Execute()
		{
			// NextDouble yields a value from 0 inclusive up to 1 exclusive.
			if (random != null)
				output.Value = random.NextDouble();
			else
				output.Value = number;

			SetOutput("output", output);
		}

		//-------------------------------------
		public override void WriteConfig(XmlElement config)
		{
			if (random != null)
				config.InnerText = "random";
			else
				config.InnerText = number.ToString(Globals.nfi);
		}

		//-------------------------------------
		public override void ReadConfig(XmlElement config)
		{
			// The comparison ignores case, so "Random" also selects random mode; in that mode the
			// stored number keeps its previous value.
			if (String.Compare(config.InnerText, "random", true) == 0)
				random = new Random();
			else
			{
				random = null;
				number = Double.Parse(config.InnerText, Globals.nfi);
			}
		}
		
		//-------------------------------------
		public override ModuleSetup InvokeSetup()
		{
			return new NumberSourceSetup(this);
		}

		//-------------------------------------
		public override Module DeepCopy()
		{
			ScalarSource copy = (ScalarSource)base.DeepCopy();
			copy.number = number;
			// The copy gets its own generator instead of sharing this one.
			if (random != null)
				copy.random = new Random();
			else
				copy.random = null;
			return copy;
		}
	}
}
