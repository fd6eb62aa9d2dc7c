/*
 * Opens a Direct3D window that draws one indexed list of colored triangles. A left drag turns the
 * mesh, a right drag moves the camera, W toggles wireframe and Escape closes the window. The
 * constructor stores the arrays and creates the device, and the caller then runs RenderingLoop,
 * which processes window messages and redraws until the form is destroyed. The mouse and key
 * handlers change only the rotation matrix, the distance and the wireframe flag, which Render
 * reads every frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	/// <summary>
	/// Handles in-place rendering of triangle meshes.
	/// </summary>
	public class RendererWindow : System.Windows.Forms.Form
	{
		private Device device = null;
		private CustomVertex.PositionColored[] vertices;
		private int[] indices;
		/// <summary>
		/// Accumulated mesh rotation; each left drag multiplies a new turn into it.
		/// </summary>
		private Matrix rotationMatrix;
		/// <summary>
		/// Translation along z applied after the rotation in the view matrix; a right drag changes
		/// it.
		/// </summary>
		private float distance;
		/// <summary>
		/// The last mouse position, from which each move event takes its pixel change for rotation
		/// or zoom.
		/// </summary>
		private int oldMouseX;
		private int oldMouseY;
		private bool wireframe;
		
		/// <summary>
		/// Initializes rendering window.
		/// </summary>
		public RendererWindow(CustomVertex.PositionColored[] vertices, int[] indices) : base()
		{
			Size = new Size(300, 300);
			Text = "Triangle mesh renderer";

			oldMouseX = 0;
			oldMouseY = 0;
			wireframe = false;

			this.MouseMove += new MouseEventHandler(RendererWindow_MouseMove);
			this.KeyDown += new KeyEventHandler(RendererWindow_KeyDown);

			this.vertices = vertices;
			this.indices = indices;
			
			// The device is created on this form, and the stored arrays are drawn as given on
			// every frame.
			InitDirect3D();
		}
		
		/// <summary>
		/// Performs rendering.
		/// </summary>
		public void RenderingLoop()
		{
			// DoEvents handles pending input before each frame; once Escape closes the form,
			// Created turns false and the loop ends.
			while (this.Created)
			{
				Application.DoEvents();
				Render();
			}
		}
		
		
		protected override void Dispose(bool disposing)
		{
			// Setting the device to null here also makes any later Render call return at once.
			if (disposing && device != null)
			{
				device.Dispose();
				device = null;
			}

			base.Dispose (disposing);
		}
		
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Do not paint background to avoid flickering.
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Paint requests also draw a frame, outside RenderingLoop as well.
			Render();
		}
		
		/// <summary>
		/// Initializes Direct3D.
		/// </summary>
		private void InitDirect3D()
		{
			// Initialize distance between camera and origin.
			distance = -2.5f;
			
			// Initialize rotation matrix.
			rotationMatrix = Matrix.Identity;
			
			// Create presentation parameters.
			PresentParameters presentParams = new PresentParameters();
			presentParams.Windowed = true;
			presentParams.SwapEffect = SwapEffect.Discard;
			presentParams.EnableAutoDepthStencil = true;
			// This 16-bit depth buffer is what the ZBufferEnable state set in OnDeviceReset works
			// with.
			presentParams.AutoDepthStencilFormat = DepthFormat.D16;
			
			// Create Direct3D device.
			device = new Device(0, DeviceType.Hardware, this, CreateFlags.SoftwareVertexProcessing, presentParams);
			// Render states and transforms do not survive a device reset, so this handler sets
			// them, and it is also called once by hand for the first setup.
			device.DeviceReset += new System.EventHandler(OnDeviceReset);
			OnDeviceReset(device, null);
		}
		
		/// <summary>
		/// Eveluates once after <c>Direct3D</c> device
		/// has been created or configured.
		/// </summary>
		private void OnDeviceReset(object sender, EventArgs e)
		{
			Device device = (Device)sender;
			
			// Set device configuration.
			device.RenderState.Lighting = false;
			device.RenderState.CullMode = Cull.None;
			device.RenderState.ZBufferEnable = true;

			// Initialize transformation.
			device.Transform.Projection = Matrix.PerspectiveFovRH((float)Math.PI/4, 1.0f, 0.05f, 10.0f);
			device.Transform.World = Matrix.Identity;
		}
		
		private void Render()
		{
			if (device == null) {
				return;
			}
			
			// The depth buffer is cleared to 1.0, the far value, so nearer triangles pass the
			// depth test.
			device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.DarkBlue.ToArgb(), 1.0f, 0);
			device.BeginScene();

			if (wireframe) {
				device.RenderState.FillMode = FillMode.WireFrame;
			}
			else {
				device.RenderState.FillMode = FillMode.Solid;
			}

			// Do rendering.
			device.Transform.View = rotationMatrix * Matrix.Translation(0.0f, 0.0f, distance);

			device.VertexFormat = CustomVertex.PositionColored.Format;
			// indices.Length/3 triangles are drawn from the arrays each frame, so when the index
			// count is not a multiple of 3 the leftover indices are ignored.
			device.DrawIndexedUserPrimitives(PrimitiveType.TriangleList, 0, vertices.Length, indices.Length/3, indices, false, vertices);

			// Complete rendering.
			device.EndScene();
			device.Present();
		}
		
		
		// Event methods.
		
		private void RendererWindow_MouseMove(object sender, MouseEventArgs e)
		{
			switch (e.Button) {
				case MouseButtons.Left:
					// Rotate mesh
					float rotY = (float)(e.X - oldMouseX) / 60;
					float rotX = (float)(e.Y - oldMouseY) / 60;
					rotationMatrix *= Matrix.RotationY(rotY) * Matrix.RotationX(rotX);

					break;
				// Dragging down 60 pixels with the right button adds 1 to distance, for example
				// from -2.5 to -1.5.
				case MouseButtons.Right:
					// Zoom in/out.
					distance += (float)(e.Y - oldMouseY) / 60;

					break;
			}

			// The position is stored on every move, with or without a button pressed, so a new
			// drag starts from the pointer's current position.
			oldMouseX = e.X;
			oldMouseY = e.Y;
		}
		
		private void RendererWindow_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.W: {
					// Switch between wireframe and solid.
					wireframe = !wireframe;

					break;
				}

				case Keys.Escape: {
					// Exit.
					Close();

					break;
				}
			}
		}
	}
}
