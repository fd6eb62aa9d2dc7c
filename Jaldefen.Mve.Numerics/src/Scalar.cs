/*
 * Wraps a single double as a data object that can be written to XML text and read back,
 * deep-copied, and converted implicitly to and from double and float, so modules can use it
 * directly in arithmetic.
 */
using System;
using System.Xml;
using System.Globalization;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// A class presenting a simple number.
	/// </summary>
	public struct Scalar : IDataObject
	{
		public double Value;

		public Scalar(double val) { Value = val; }
		
		//-------------------------------------
		public void ReadData(XmlTextReader xmlTextReader)
		{
			// A fixed en-US format makes the decimal separator a period whatever the current
			// culture, matching what WriteData emits; text that does not parse makes Double.Parse
			// throw.
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			string valueString = xmlTextReader.ReadString().Trim();

			Value = Double.Parse(valueString, nfi);
			
		}
		//-------------------------------------
		public void WriteData(XmlTextWriter xmlTextWriter)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			
			xmlTextWriter.WriteString(Value.ToString(nfi));
		}

		//-------------------------------------
		public IDataObject DeepCopy()
		{
			return new Scalar(Value);
		}

		//-------------------------------------
		public bool CheckConsistence()
		{
			return true;
		}

		//-------------------------------------
		public override string ToString()
		{
			return "Scalar: " + Value;
		}

		//-------------------------------------
		public static implicit operator double (Scalar s)
		{
			return s.Value;
		}

		public static implicit operator Scalar (double d)
		{
			return new Scalar(d);
		}

		//------------------------------------- 
		public static implicit operator float (Scalar s)
		{
			// Narrowing to float can lose precision even though the conversion is implicit.
			return (float)s.Value;
		}

		//-------------------------------------
		public static implicit operator Scalar (float f)
		{
			return new Scalar(f);
		}

		/// <summary>
		/// Nazvy knihoven, ve kterych se tato trida nachazi.
		/// </summary>
		public string[] LibNames
		{
			// A new array is built on every read.
			get { return new string[] {Globals.GetLibraryName(GetType())}; }
		}
	}
}
