/*
 * Vector of any length backed by a double array, serialized to XML as space-separated numbers and
 * indexable with a range check. It converts explicitly to the fixed two- and three-component
 * vectors by truncating or zero-padding. Unlike those vectors it is a reference type whose array
 * can be shared with callers.
 */
using System;
using System.Xml;
using System.Globalization;

using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	public class VectorND : DataObject, IVector, IDataObject
	{
		private double[] values;

		//-------------------------------------
		public VectorND() : this(new double[1]) { }

		//-------------------------------------
		public VectorND(params double[] values)
		{
			// The array is stored by reference, so later changes made through the caller's array
			// or through Values show up in this vector.
			this.values = values;
		}

		//-------------------------------------
		public double[] Values
		{
			get { return values; }
		}

		//-------------------------------------
		public int Length
		{
			get { return values.Length; }
		}

		//-------------------------------------
		public double this[int index]
		{
			get
			{
				// An out-of-range index throws MveException naming the valid range, e.g. index 5
				// on a length-3 vector reports <0, 2>.
				if(index < values.Length && index >= 0)
					return (values[index]);
				else
					throw new MveException(
						this.GetType().Name + ": index " + index +
						" is out of range <0, " + (values.Length-1) + ">");
			}

			set
			{
				if(index < values.Length && index >= 0)
					values[index] = value;
				else
					throw new MveException(
						this.GetType().Name + ": index " + index +
						" is out of range <0, " + (values.Length-1) + ">");
			}
		}

		//-------------------------------------
		public override void ReadData(XmlTextReader xmlTextReader)
		{
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			
			string valueString = xmlTextReader.ReadString().Trim();
			string[] vals = valueString.Split(' ');

			// The array is replaced, so the length becomes the number of tokens read, e.g. "1 2 3"
			// gives three components.
			values = new double[vals.Length];
			for(int i = 0; i < vals.Length; i++)
				values[i] = Double.Parse(vals[i], nfi);
		}

		//-------------------------------------
		public override void WriteData(XmlTextWriter xmlTextWriter)
		{
			string s = "";

			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

			for(int i = 0; i < values.Length; i++)
				s = s + values[i].ToString(nfi) + " ";
			// Removes the space added after the last value, which needs at least one value in the
			// array.
			s = s.Substring(0,s.Length-1);

			xmlTextWriter.WriteString(s);
		}

		//-------------------------------------
		public override IDataObject DeepCopy()
		{
			// Copying the array keeps the copy independent of this vector.
			double[] copy = new double[values.Length];
			values.CopyTo(copy,0);
			return new VectorND(copy);
		}

		//-------------------------------------
		public override bool CheckConsistence()
		{
			return true;
		}

		//-------------------------------------
		public double Abs()
		{
			double sum = 0;
			foreach(double vd in values)
				sum += Math.Pow(vd, 2);
			return Math.Sqrt(sum);
		}

		//-------------------------------------
		public override string ToString()
		{
			String s = "VectorND (";
			s = s + values.Length + " dimensions): [";
			foreach(double d in values)
				s = s + d + "; ";
			// Strips the final "; ", giving e.g. "VectorND (2 dimensions): [1; 2]".
			s = s.Substring(0,s.Length -2);
			s = s + "]";

			return s;
		}

		//-------------------------------------
		public static explicit operator Vector2D (VectorND v)
		{
			// A one-element vector gets Y = 0; components beyond the second are dropped.
			if(v.values.Length == 1)
				return new Vector2D(v.values[0],0);
			else
				return new Vector2D(v.values[0],v.values[1]);
		}
		
		//-------------------------------------
		public static explicit operator Vector3D (VectorND v)
		{
			if(v.values.Length == 1)
				return new Vector3D(v.values[0],0,0);
			else if(v.values.Length == 2)
				return new Vector3D(v.values[0],v.values[1],0);
			else
				return new Vector3D(v.values[0],v.values[1],v.values[2]);
		}
	}
}
