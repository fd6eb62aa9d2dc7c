/*
 * Prints an incoming regular 2D grid to the console for testing. The grid's ToString text is
 * printed first; then, if neither side exceeds 10 cells, every cell attribute and then every point
 * attribute follows as rows of tab-separated values.
 */
using System;
using Jaldefen.Mve.Core;
using Jaldefen.Mve.Visualization;

namespace Jaldefen.Bradenor.DisplaceMap.Testing
{
	/// <summary>
	/// Module for test purposes.
	/// </summary>
	[ModuleInfo("Jan Novak", "Prints regular 2D grid including all cell and point attributes. For testing purposes only.")]
	[PortInfo("Input", "Regular 2D grid to print.")]
	public class RegGrid2DWatch : Module
	{
		public RegGrid2DWatch() : base()
		{
			AddInPort("Input", typeof(RegGrid2D));
		}
			
		public override void Execute()
		{
			// The input is cast to RegGrid2D, the type declared for the port.
			RegGrid2D grid = (RegGrid2D)GetInput("Input");
			
			// Print debug string.
			Console.WriteLine(grid.ToString());
			
			// Print grid including all attributes.
			if (grid.Width > 10 || grid.Height > 10) {
				// Reached when either side exceeds 10: an 11 by 1 grid stops here, while a 10 by
				// 10 grid prints in full.
				Console.WriteLine("Input grid is too big to print.");
				
				return;
			}
			
			// Print cell attributes.
			Console.WriteLine("Cell attributes\n----------------");
			
			foreach (string cellAttrId in grid.GetCellAttrIds()) {
				UniformDataArray2D arr = grid.GetCellAttrs(cellAttrId);
				
				// Each array is walked by its own Width and Height, one line per row, so arrays of
				// different sizes print in full.
				for (int j = 0; j < arr.Height; j++) {
					for (int i = 0; i < arr.Width; i++) {
						Console.Write(arr[i,j] + "\t");
					}

					Console.WriteLine("");
				}
			}
			
			// Print point attributes.
			Console.WriteLine("\nPoint attributes\n----------------");
			
			foreach (string pointAttrId in grid.GetPointAttrIds()) {
				UniformDataArray2D arr = grid.GetPointAttrs(pointAttrId);
				
				for (int j = 0; j < arr.Height; j++) {
					for (int i = 0; i < arr.Width; i++) {
						Console.Write(arr[i,j] + "\t");
					}

					Console.WriteLine("");
				}
			}
		}
	}
}
