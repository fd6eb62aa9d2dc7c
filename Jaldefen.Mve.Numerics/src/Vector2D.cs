/*
 * Two-component vector stored as a value type. It serializes to XML as the text "x y", can be
 * indexed like an array of length two, and converts implicitly into the three-component and
 * variable-length vector types for modules that expect wider inputs.
 */
using System;
using System.Xml;
using System.Globalization;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	public struct Vector2D : IVector, IDataObject
	{
		public double X;
		public double Y;

		//-------------------------------------
		public Vector2D(double vx, double vy)
		{
			X = vx;
			Y = vy;
		}

		//-------------------------------------
		public void ReadData(XmlTextReader xmlTextReader)
		{
			string valueString = xmlTextReader.ReadString().Trim();
			// Splitting on a single space needs exactly one space between the numbers: a doubled
			// space yields an empty token that fails to parse, and fewer than two tokens make the
			// index access throw.
			string[] xysplit = valueString.Split(' ');

			this.X = Double.Parse(xysplit[0], Globals.nfi);
			this.Y = Double.Parse(xysplit[1], Globals.nfi);
		}

		//-------------------------------------
		public void WriteData(XmlTextWriter xmlTextWriter)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

			// Writes e.g. (1.5, -2) as "1.5 -2", the form ReadData splits back apart.
			xmlTextWriter.WriteString(this.X.ToString(nfi) + " " + this.Y.ToString(nfi));
		}

		//-------------------------------------
		public IDataObject DeepCopy()
		{
			return new Vector2D(this.X, this.Y);
		}

		//-------------------------------------
		public bool CheckConsistence()
		{
			return true;
		}

		//-------------------------------------
		public double Abs()
		{
			// Euclidean length, e.g. (3, 4) gives 5.
			return Math.Sqrt(X*X + Y*Y);

		}

		//-------------------------------------
		public double this[int index]
		{
			get
			{
				switch(index)
				{
					case 0: return X;
					case 1: return Y;
					// Only 0 (X) and 1 (Y) are valid; the setter below enforces the same range.
					default: throw new IndexOutOfRangeException(this.GetType().FullName + ": Dimension exceeded.");
				}
			}

			set
			{
				switch (index)
				{
					case 0: X = value; break;
					case 1: Y = value; break;
					default: throw new IndexOutOfRangeException(this.GetType().FullName + ": Dimension exceeded.");
				}
			}			
		}

		//-------------------------------------
		public int Length { get { return 2; } }

		//-------------------------------------
		public override string ToString()
		{
			return "Vector2D: [" + X + "; " + Y + "]";
		}

		//-------------------------------------
		//	Implicit conversion of the vector to higher dimension vectors
		public static implicit operator Vector3D (Vector2D v)
		{
			// Z is padded with 0, so no component is lost.
			return new Vector3D(v.X,v.Y,0);
		}

		//-------------------------------------
		public static implicit operator VectorND (Vector2D v)
		{
			return new VectorND(new double[]{v.X, v.Y});
		}

		/// <summary>
		/// Nazvy knihoven, ve kterych se tato trida nachazi.
		/// </summary>
		public string[] LibNames
		{
			get { return new string[] {Globals.GetLibraryName(GetType())}; }
		}

	}
}
