/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Visualization), written from what the modules
 * call: the element types that grids and meshes hold in their arrays.
 */
namespace Jaldefen.Mve.Visualization
{
	/// <summary>A colour, each channel from 0 to 255.</summary>
	public struct ColorRGBA
	{
		public float Red, Green, Blue, Alpha;

		public ColorRGBA(float red, float green, float blue)
		{
			Red = red;
			Green = green;
			Blue = blue;
			Alpha = 255;
		}

		public override string ToString()
		{
			return "ColorRGBA: [" + Red + "; " + Green + "; " + Blue + "; " + Alpha + "]";
		}
	}

	public struct Point2D
	{
		public double X, Y;

		public Point2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public override string ToString()
		{
			return "Point2D: [" + X + "; " + Y + "]";
		}
	}

	public struct Point3D
	{
		public double X, Y, Z;

		public Point3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public override string ToString()
		{
			return "Point3D: [" + X + "; " + Y + "; " + Z + "]";
		}
	}

	/// <summary>A triangle cell: the indices of its three points.</summary>
	public struct Triangle
	{
		public int A, B, C;

		public Triangle(int a, int b, int c)
		{
			A = a;
			B = b;
			C = c;
		}

		public override string ToString()
		{
			return "Triangle: [" + A + "; " + B + "; " + C + "]";
		}
	}
}
