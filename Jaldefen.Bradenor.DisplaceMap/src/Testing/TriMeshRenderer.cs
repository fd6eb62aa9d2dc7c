using System;
using System.Drawing;

using Jaldefen.Mve.Core;
using Jaldefen.Mve.Visualization;
using Microsoft.DirectX.Direct3D;
using System.Threading;
using System.Windows.Forms;
using Jaldefen.Mve.Numerics;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	/// <summary>
	/// Triangle mesh renderer module. Quite simple - no lighting, no configuration possibilities.
	/// </summary>
	[ModuleInfo("Jan Example", "Simple triangle mesh renderer that supports vertex colors.\n\nView control:\nW key toggles wireframe display, Escape closes renderer window. Moving the mouse with left button pressed rotates the view. Moving the mouse up and down with right button pressed to controls zoom.",
		Category="Renderer", IconName="TriMeshRenderer.ico", Assemblied="2005-05-18")]
	[PortInfo("InputMesh", "Triangle mesh to render.")]
	public partial class TriMeshRenderer : Module
	{
		private CustomVertex.PositionColored[] vertices;
		private int[] indices;
		private string colorAttrName;

		public TriMeshRenderer()
			: base()
		{
			colorAttrName = typeof(ColorRGBA).Name;
			AddInPort("InputMesh", typeof(TriangleMesh));
		}

		public override Module DeepCopy()
		{
			return base.DeepCopy();
		}

		/// <summary>
		/// Convert MVE color into integer understood by the Direct3D.
		/// </summary>
		/// <param name="mveColor"></param>
		/// <returns></returns>
		private int ConvertColor(ColorRGBA mveColor)
		{
			// FromArgb throws if a channel cast to int falls outside 0..255; ToArgb packs the
			// channels as alpha, red, green, blue bytes, e.g. opaque red becomes 0xFFFF0000.
			return System.Drawing.Color.FromArgb(
				(int)mveColor.Alpha,
				(int)mveColor.Red,
				(int)mveColor.Green,
				(int)mveColor.Blue).ToArgb();
		}

		public override void Execute()
		{
			// get the mesh to render
			TriangleMesh mesh = (TriangleMesh)(GetInput("InputMesh"));
			// convert points to D3D vertices
			// convert triangles to ,,pointers to the vertex list''
			vertices = new CustomVertex.PositionColored[mesh.Points.Count];
			// Three indices per triangle, each an index into vertices.
			indices = new int[3 * mesh.GetNTriangles()];

			// try to find point attrib with color
			string foundAttribName;
			// When no attribute matches the name and type, pointColors is null and ConvertMesh is
			// given null.
			UniformDataArray pointColors =
				AttributeFinder.FindPointAttrib(
					mesh,
					colorAttrName,
					typeof(ColorRGBA),
					out foundAttribName);
			if(pointColors != null)
			{
				// A match under another name is still used, with only a console warning.
				if(foundAttribName != colorAttrName)
				{
					Console.WriteLine(Name + " warning:");
					Console.WriteLine("\"" + colorAttrName + "\" point attribute not found or has wrong type.");
					Console.WriteLine("Using \"" + foundAttribName + "\" attribute instead.");
				}
			}

			// convert input mesh into mesh consisting of vertices and mesh (through indices) as expected by the D3D device
			ConvertMesh(mesh, pointColors);

			// start thread that will create the window with D3D rendering loop
			new Thread(new ThreadStart(RunRendering)).Start();
		}

		private void RunRendering()
		{
			// The window is created, shown and driven on this thread, which owns it for its
			// lifetime.
			RendererWindow window = new RendererWindow(vertices, indices);
			window.Show();
			window.RenderingLoop();
		} 
	}
}
