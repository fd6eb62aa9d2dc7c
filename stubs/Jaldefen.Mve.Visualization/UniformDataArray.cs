/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Visualization): arrays whose elements are all
 * of one type, in one and in two dimensions. Storing an element of another type throws.
 */
using System;

namespace Jaldefen.Mve.Visualization
{
	public class UniformDataArray
	{
		private Array data;

		public UniformDataArray(Type elementType, int count)
		{
			data = Array.CreateInstance(elementType, count);
		}

		public Type ElementType { get { return data.GetType().GetElementType(); } }

		public int Count { get { return data.Length; } }

		public object this[int index]
		{
			get { return data.GetValue(index); }
			set { data.SetValue(value, index); }
		}
	}

	public class UniformDataArray2D
	{
		private Array data;

		public UniformDataArray2D(Type elementType, int width, int height)
		{
			data = Array.CreateInstance(elementType, width, height);
		}

		public int Width { get { return data.GetLength(0); } }

		public int Height { get { return data.GetLength(1); } }

		public object this[int x, int y]
		{
			get { return data.GetValue(x, y); }
			set { data.SetValue(value, x, y); }
		}
	}
}
