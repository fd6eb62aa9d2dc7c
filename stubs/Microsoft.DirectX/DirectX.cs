/*
 * Plain stand-in for Managed DirectX (Microsoft.DirectX and Microsoft.DirectX.Direct3D), which has
 * no build that runs here. It holds only the members that RendererWindow and TriMeshRenderer use,
 * keeps the states and transforms it is given, and renders nothing: the window opens, takes keys
 * and mouse and closes as it would. Present waits a frame's time so that a rendering loop does not
 * spin.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
	/// <summary>Stand-in transform: carries no numbers, as nothing is rendered.</summary>
	public struct Matrix
	{
		public static Matrix Identity { get { return new Matrix(); } }
		public static Matrix PerspectiveFovRH(float fieldOfView, float aspect, float near, float far) { return new Matrix(); }
		public static Matrix Translation(float x, float y, float z) { return new Matrix(); }
		public static Matrix RotationX(float angle) { return new Matrix(); }
		public static Matrix RotationY(float angle) { return new Matrix(); }
		public static Matrix operator *(Matrix left, Matrix right) { return new Matrix(); }
	}
}

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware, Reference, Software }
	[Flags] public enum CreateFlags { SoftwareVertexProcessing = 32, HardwareVertexProcessing = 64 }
	public enum SwapEffect { Discard = 1, Flip, Copy }
	public enum DepthFormat { D16 = 80 }
	public enum Cull { None = 1, Clockwise, CounterClockwise }
	public enum FillMode { Point = 1, WireFrame, Solid }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
	public enum PrimitiveType { PointList = 1, LineList, LineStrip, TriangleList, TriangleStrip, TriangleFan }
	[Flags] public enum VertexFormats { Position = 2, Diffuse = 64 }

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public bool EnableAutoDepthStencil;
		public DepthFormat AutoDepthStencilFormat;
	}

	public class RenderStates
	{
		public bool Lighting { get; set; }
		public Cull CullMode { get; set; }
		public bool ZBufferEnable { get; set; }
		public FillMode FillMode { get; set; }
	}

	public class Transforms
	{
		public Matrix Projection { get; set; }
		public Matrix World { get; set; }
		public Matrix View { get; set; }
	}

	public class CustomVertex
	{
		public struct PositionColored
		{
			public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
			public float X, Y, Z;
			public int Color;

			public PositionColored(float x, float y, float z, int color)
			{
				X = x;
				Y = y;
				Z = z;
				Color = color;
			}
		}
	}

	public class Device : IDisposable
	{
		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
		{
			RenderState = new RenderStates();
			Transform = new Transforms();
		}

		/// <summary>Never raised here: the stand-in device is never lost.</summary>
		public event EventHandler DeviceReset { add { } remove { } }

		public RenderStates RenderState { get; private set; }
		public Transforms Transform { get; private set; }
		public VertexFormats VertexFormat { get; set; }

		public void Clear(ClearFlags flags, int color, float zdepth, int stencil) { }
		public void BeginScene() { }
		public void EndScene() { }
		public void DrawIndexedUserPrimitives(PrimitiveType primitiveType, int minVertexIndex, int numVertexIndices,
			int primitiveCount, object indexData, bool sixteenBitIndices, object vertexStreamZeroData) { }

		public void Present() { Thread.Sleep(15); }

		public void Dispose() { }
	}
}
