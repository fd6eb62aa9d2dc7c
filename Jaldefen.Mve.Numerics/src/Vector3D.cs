/*
 * Three-component vector stored as a value type, serialized to XML as the text "x y z" with en-US
 * number formatting and indexable over positions 0 to 2. It converts down to Vector2D explicitly,
 * dropping Z, and up to VectorND implicitly.
 */
using System;
using System.Xml;
using System.Globalization;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	public struct Vector3D : IVector, IDataObject
	{
		public double X;
		public double Y;
        public double Z;

		public Vector3D(double vx, double vy, double vz)
		{		
			X = vx;
			Y = vy;
			Z = vz;
		}

		//-------------------------------------
		public void ReadData(XmlTextReader xmlTextReader)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			
			string valueString = xmlTextReader.ReadString().Trim();
			// The text must hold at least three numbers separated by single spaces; a missing one
			// makes the index access throw, and tokens past the third are ignored.
			string[] xyzsplit = valueString.Split(' ');

			this.X = Double.Parse(xyzsplit[0], nfi);
            this.Y = Double.Parse(xyzsplit[1], nfi);
            this.Z = Double.Parse(xyzsplit[2], nfi);
		}

		//-------------------------------------
		public void WriteData(XmlTextWriter xmlTextWriter)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

			// e.g. (1, 2, 2.5) is written as "1 2 2.5".
			xmlTextWriter.WriteString(this.X.ToString(nfi) + " " + this.Y.ToString(nfi) + " " + this.Z.ToString(nfi));
		}

		//-------------------------------------
		public IDataObject DeepCopy()
		{
			return new Vector3D(this.X, this.Y, this.Z);
		}

		//-------------------------------------
		public bool CheckConsistence()
		{
			return true;
		}

		//-------------------------------------
		public double Abs()
		{
			// e.g. (1, 2, 2) gives sqrt(9) = 3.
			return Math.Sqrt(X*X + Y*Y + Z*Z);
		}

		//-------------------------------------
		public override string ToString()
		{
			return "Vector3D: [" + X + "; " + Y + "; " + Z + "]";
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
                    case 2: return Z;
					// Indices 0, 1 and 2 map to X, Y and Z; any other index throws, in the setter
					// as well.
					default: throw new IndexOutOfRangeException(this.GetType().FullName + ": Dimension exceeded.");
				}
			}

			set
			{
				switch (index)
				{
					case 0: X = value; break;
					case 1: Y = value; break;
                    case 2: Z = value; break;
					default: throw new IndexOutOfRangeException(this.GetType().FullName + ": Dimension exceeded.");
				}
			}
			
		}

		//-------------------------------------
		public int Length { get { return 3; } }

		//-------------------------------------
		//	Conversion of the vector to lower and higher dimension vectors
		public static explicit operator Vector2D (Vector3D v)
		{
			// Z is discarded, so (1, 2, 3) becomes (1, 2); the cast must be written out because
			// the conversion is explicit.
			return new Vector2D(v.X,v.Y);
		}
		
		//-------------------------------------
		public static implicit operator VectorND (Vector3D v)
		{
			// The new VectorND gets its own three-element array.
			return new VectorND(new double[]{v.X,v.Y,v.Z});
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
