/*
 * Module that shows its vector input as a line graph in a separate window. Execute stores the
 * input in a field and returns at once, while a new thread builds the graph window and keeps it
 * open modally until the user closes it.
 */
using System.Reflection;
using System.Threading;
using Jaldefen.Mve.Core;

namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	/// Modul, který uživateli vykresli numerická data v grafické podobě (2D graf)
	/// </summary>
	[ModuleInfo("Petr Svoboda", "Modul pro vykresleni vektoru jako grafu. Na vodorovné ose grafu jsou indexy, na svislé ose hodnoty složek vektoru.", Assemblied = "2004-09-4", IconName = "VectorRenderer.ico")]
	[PortInfo("Input", "Data pro kreslení.")]
	public class VectorRenderer : Jaldefen.Mve.Core.Module
	{
		private VectorRendererPanel panel;		// okno, zobrazujici graf
		private IVector data;					// data, ktere se vykresluji; IVector = interface (napodobeni vicenasobne dedicnosti); typove omezeni.

		//---------------------------------------------------------------------------
		/// <summary>
		/// Konstruktor
		/// </summary>
		public VectorRenderer()
		{
			AddInPort("Input",typeof(IVector));
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Execute - generuje nove okno a spousti RunRenderer, v separatni thread.
		/// </summary>
		public override void Execute()
		{
			// Kept in a field because the ThreadStart delegate takes no parameters; RunRenderer
			// reads the input from there.
			data = (IVector)GetInput("Input");
			
			Thread graph = new Thread(new ThreadStart(RunRenderer));
			graph.Start();
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// RunRenderer - vytvori jeden Panel (Form odvozena trida) a spusti jej pomoci ShowDialog().
		/// </summary>
		public void RunRenderer()
		{
			// ShowDialog blocks only the graph thread, so the module's caller is not held up while
			// the window is open; the closed window is disposed.
			using (panel = new VectorRendererPanel(data))
				panel.ShowDialog();
		}
	}
}
