/*
 * Window that plots the components of a vector as a line graph, with the component index on the
 * horizontal axis and the value on the vertical one. The constructor flattens the input into a
 * double array and fixes the value range. Refresh, called on every resize, recomputes the plot
 * area and segment sizes from the client size before RenderVector draws the axes, frame, line and
 * marks. Fewer than two components show an error message instead of a graph. A Settings menu item
 * opens a dialog that receives this window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Jaldefen.Mve.Core;


namespace Jaldefen.Mve.Numerics
{
	//======================================================================
	/// <summary>
	///  Panel, ktery vykresluje graf vektoru.
	/// </summary>
	public class VectorRendererPanel : System.Windows.Forms.Form
	{
		private const float SPACING_TOP		= 30f;		// horni okraje grafu
		private const float SPACING_BOTTOM	= 50f;		// dolni okraje grafu
		private const float SPACING_LEFT	= 50f;		// levy okraje grafu
		private const float SPACING_RIGHT	= 30f;		// pravy okraje grafu
		private const float AXIS_MARK_SIZE	= 5f;		// implicitni velikost znacky na osach

		internal float graph_mark_size		= 6f;		// velikost znacky na grafu
		internal int y_segment_count		= 10;		// pocet segmentu v ose Y
		internal bool showXGrid				= false;	// zobrazit mrizku ve smeru osy X
		internal bool showYGrid				= false;	// zobrazit mrizku ve smeru osy Y
		internal bool showXAxesLegend		= false;	// zobrazit legendu ve smeru osy X
		internal bool showYAxesLegend		= false;	// zobrazit legendu ve smeru osy Y
		internal bool showGraphMarks		= true;		// zobrazit znacky na grafu ?
		internal int graphLineWidth			= 2;		// tloušťka čáry grafu
		internal int graphMarkLineWidth		= 3;		// tloušťka čáry značek
		internal Color graphLineColor		= Color.Blue;	// barva čáry grafu
		internal Color marksLineColor		= Color.Red;	// barva čáry značek

		private int max_x = 600;		// maximalni rozmer okna v osce X
		private int max_y = 400;		// maximalni rozmer okna v osce Y

		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;

		private double[] data;			// pole s daty, ktera se budou vykreslovat
		private float  width;			// sirka vykreslovane oblasti pro graf
		private float  height;			// vyska	"
		private double maxValue;		// maximalni hodnota ve vykreslovanych datech
		private double minValue;		// minimum ve vykreslovanych datech
		private float segmentX;			// delka segmentu v ose X
		private float segmentY;			// delka segmentu v ose Y

		private System.ComponentModel.IContainer components = null;

		//-----------------------------------------------------------------
		/// <summary>
		///	Konstruktor, prijima data rendrovana v modulu VectorRenderer.
		/// </summary>
		/// <param name="data">Data, ktera se vykresli pomoci Panelu jako 2D graf </param>
		public VectorRendererPanel(IVector data)
		{
			//--- Podle typu prichoziho IVector se vytvori pole hodnot potrebneho rozsahu.
			if(data.GetType() == typeof(Vector2D))
				this.data = new double[]{((Vector2D)data).X, ((Vector2D)data).Y};
			else if(data.GetType() == typeof(Vector3D))
				this.data = new double[]{((Vector3D)data).X, ((Vector3D)data).Y, ((Vector3D)data).Z};
			else
				this.data = ((VectorND)data).Values;

			//--- Najde se nejvetsi a nejmensi hodnota v datech
			this.minValue = FindMinInData(this.data);
			// Must come after FindMinInData, because FindMaxInData compares against the minValue
			// field: for constant data such as [5, 5, 5], min is 5 and max becomes 6, so the
			// vertical range is never zero.
			this.maxValue = FindMaxInData(this.data);

			InitializeComponent();
			// Replaces the designer's client size of 624 x 417 with the 600 x 400 stored in max_x
			// and max_y.
			this.ClientSize = new Size(max_x,max_y);
			this.statusBarPanel1.Text = " Renderered data: " + data.ToString();

			//--- Vychozi vypocet pomocnych promennych
			this.width = max_x - SPACING_LEFT - SPACING_RIGHT;
			// At the 600 x 400 start size the plot area is 600 - 50 - 30 = 520 wide and 400 - 30 -
			// 50 = 320 high.
			this.height = max_y - SPACING_TOP - SPACING_BOTTOM;
			// N components span N - 1 gaps, e.g. 3 components give 520 / 2 = 260; a single
			// component divides by zero and gives Infinity, but RenderVector then draws only the
			// error message.
			this.segmentX = width / (this.data.Length-1);
			// 320 / 10 = 32 pixels per vertical segment.
			this.segmentY = height / this.y_segment_count;
		}

		//-----------------------------------------------------------------
		/// <summary>
		/// Pri volani metody Paint vykresli graf.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			RenderVector(e.Graphics);
			base.OnPaint(e);
		}

		//-----------------------------------------------------------------
		/// <summary>
		/// OnResize - pri zmene rozmeru okna vykresli graf s jinymi rozmery.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Refresh recomputes the layout for the new size, so the graph stretches with the
			// window.
			this.Refresh();
			base.OnResize (e);
		}

		//-----------------------------------------------------------------
		/// <summary>
		/// Prepocita rozmery podle velikosti okna a graf znovu vykresli.
		/// </summary>
		public override void Refresh()
		{
			max_x = this.ClientSize.Width;
			max_y = this.ClientSize.Height;

			//--- Vychozi vypocet pomocnych promennych
			this.width = max_x - SPACING_LEFT - SPACING_RIGHT;
			this.height = max_y - SPACING_TOP - SPACING_BOTTOM;
			this.segmentX = width / (data.Length-1);
			this.segmentY = height / this.y_segment_count;

			// Draws at once with a fresh Graphics for the window, disposed after; base.Refresh then
			// repaints it through OnPaint.
			using (Graphics g = this.CreateGraphics())
				RenderVector(g);
			
			base.Refresh();
		}

		//-----------------------------------------------------------------	
		private double FindMaxInData(double[] data)
		{
			// Starts from the smallest double so that any value, including negatives, replaces it.
			double max = double.MinValue;
			for(int i=0; i<data.Length; i++)
				if(data[i] > max)
					max = data[i];

			// ^^ pokud je hodnota konstantni, max se rovna minimu a graf by
			//		nesel vykreslit. Proto v tehle situaci je maximum o jedna vetsi

			if(max == minValue)
				return max + 1;
			else
				return max;
		}

		//-----------------------------------------------------------------	
		private double FindMinInData(double[] data)
		{
			double min = double.MaxValue;
			for(int i=0; i<data.Length; i++)
				if(data[i] < min)
					min = data[i];
			return min;
		}

		//-----------------------------------------------------------------	
		private void RenderVector(System.Drawing.Graphics g)
		{
			// A graph line needs at least two points; a single component, such as a one-element
			// VectorND, gets the error text instead.
			if(data.Length > 1)
			{
				//--- definice potrebnych per
				Pen AxisPen	= new Pen(System.Drawing.Color.Black,2);
				Pen GraphPen= new Pen(this.graphLineColor, this.graphLineWidth);

				//--- definice fontu
				Font axisFont = new Font(FontFamily.GenericSansSerif,8,FontStyle.Bold);

				//--- kresleni jednotlivych os
				DrawXAxis(g,AxisPen,axisFont);
				DrawYAxis(g,AxisPen,axisFont);

				//--- rovne ohraniceni plochy grafu
				g.DrawRectangle(Pens.Black, SPACING_LEFT, SPACING_TOP, this.max_x - SPACING_RIGHT - SPACING_LEFT, this.max_y - SPACING_BOTTOM - SPACING_TOP);

				//--- vykresleni grafu
				DrawMyGraph(g,GraphPen);

				AxisPen.Dispose();
				GraphPen.Dispose();
				axisFont.Dispose();
			}
			else
			{
				//--- vytisk chybove hlasky
				Font msgFont = new Font(FontFamily.GenericMonospace,10,FontStyle.Bold);
				// The text is placed about 160 pixels left of and 50 pixels above the window
				// centre.
				g.DrawString("           -== ERROR: ==-\n    Input data must be a Vector.\n" +
							 "This is not Vector, but Scalar value.\n  Cannot paint the graph of Vector.",
						msgFont,Brushes.Red,this.max_x/2-160,this.max_y/2-50);
				msgFont.Dispose();
			}
		}

		//-----------------------------------------------------------------	
		private void DrawMyGraph(Graphics g, Pen graphPen)
		{
			// The value covered by one vertical segment, e.g. a range of 0 to 10 with 10 segments
			// gives 1.
			double dataDifference = (maxValue - minValue) / this.y_segment_count;
			Point[] pointsToDraw = new Point[data.Length];

			//--- nejprve jsou body vypocitany, pak jsou teprve vykresleny
			for(int vecIndex = 0; vecIndex < data.Length; vecIndex++)
			{
				Point newPoint = new Point(0,0);
				// e.g. with segmentX 260, three points sit at x = 50, 310 and 570.
				newPoint.X = (int)(SPACING_LEFT+(vecIndex*segmentX));
				// Maps min to the bottom edge and max to the top: with min 0, max 10, segmentY 32
				// and top 30, value 5 gives 30 + 320 - 5 * 32 = 190; the int casts truncate
				// fractions.
				newPoint.Y = (int)(SPACING_TOP+height - ((data[vecIndex]-minValue)/dataDifference) * segmentY);

				pointsToDraw[vecIndex] = newPoint;

				// Marks are drawn as each point is computed, so the line drawn afterwards lies on
				// top of them.
				if(showGraphMarks)
					DrawPoint(g,newPoint);
			}

			g.DrawLines(graphPen,pointsToDraw);
		}

		//-----------------------------------------------------------------	
		private void DrawXAxis(Graphics g, Pen axisPen, Font axisFont)
		{
			//.. vykresleni osy X
			g.DrawLine(axisPen,SPACING_LEFT, max_y - SPACING_BOTTOM,max_x - SPACING_RIGHT, max_y - SPACING_BOTTOM);

			//.. vykresleni merice pro urcity segment
			for(int xAxeIndex = 0; xAxeIndex < data.Length; xAxeIndex++)
			{
				// Same as showXAxesLegend or first or last index: without the legend only the two
				// ends get a tick and a label.
				if(showXAxesLegend || (!showXAxesLegend && (xAxeIndex == 0 || xAxeIndex == data.Length-1)))
				{
					g.DrawLine(axisPen,SPACING_LEFT + xAxeIndex*segmentX, max_y - SPACING_BOTTOM - AXIS_MARK_SIZE,SPACING_LEFT + xAxeIndex*segmentX, max_y - SPACING_BOTTOM + AXIS_MARK_SIZE);
					// The label is shifted 6 pixels left so it sits roughly under its tick.
					g.DrawString(xAxeIndex.ToString(),axisFont,Brushes.Black,SPACING_LEFT + xAxeIndex*segmentX-6,max_y - SPACING_BOTTOM + (AXIS_MARK_SIZE*2));
				}

				// Grid lines do not depend on the legend setting and run from the top of the plot
				// area down to the axis.
				if(showXGrid)
					g.DrawLine(Pens.Black,SPACING_LEFT + xAxeIndex*segmentX, SPACING_TOP, SPACING_LEFT + xAxeIndex*segmentX, max_y - SPACING_BOTTOM);
			}
		}

		//-----------------------------------------------------------------	
		private void DrawYAxis(Graphics g,Pen axisPen, Font axisFont)
		{
			//.. vykresleni osy Y
			g.DrawLine(axisPen,SPACING_LEFT, max_y - SPACING_BOTTOM,SPACING_LEFT,SPACING_TOP);

			double dataDifference = (maxValue - minValue) / y_segment_count;

			//.. vykresleni merice pro urcity segment
			for(int yAxeIndex = 0; yAxeIndex <= y_segment_count; yAxeIndex++)
			{
				// The loop runs y_segment_count + 1 times, so both the bottom (min) and the top
				// (max) get a tick; without the legend only those two are labelled.
				if(showYAxesLegend || (!showYAxesLegend && (yAxeIndex == 0 || yAxeIndex == y_segment_count)))
				{
					g.DrawLine(axisPen, SPACING_LEFT - AXIS_MARK_SIZE, SPACING_TOP + height - yAxeIndex * segmentY, SPACING_LEFT + AXIS_MARK_SIZE, SPACING_TOP + height - yAxeIndex * segmentY);
					// e.g. min 0 and max 10 give labels 0.0, 1.0 ... 10.0, formatted with one
					// decimal.
					double legend = minValue + yAxeIndex*dataDifference;
					// Labels start at one fifth of the left margin, 10 pixels in, and are raised 7
					// pixels to centre them on the tick.
					g.DrawString(legend.ToString("f1"),axisFont,Brushes.Black,SPACING_LEFT/5, SPACING_TOP + height - yAxeIndex * segmentY -7);
				}

				if(showYGrid)
					g.DrawLine(Pens.Black,SPACING_LEFT, SPACING_TOP + height - yAxeIndex * segmentY, SPACING_LEFT + width, SPACING_TOP + height - yAxeIndex * segmentY);
			}
		}

		//-----------------------------------------------------------------	
		private void DrawPoint(Graphics g, Point point)
		{
			Pen markPen = new Pen(marksLineColor,graphMarkLineWidth);
			// Draws a cross whose arms reach graph_mark_size on each side, 12 pixels across at the
			// default of 6.
			g.DrawLine(markPen,point.X-graph_mark_size,point.Y,point.X+graph_mark_size,point.Y);
			g.DrawLine(markPen,point.X,point.Y-graph_mark_size,point.X,point.Y+graph_mark_size);
			markPen.Dispose();
		}

		//-----------------------------------------------------------------	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		//-----------------------------------------------------------------	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBar1
			// 
			this.statusBar1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.statusBar1.Location = new System.Drawing.Point(0, 395);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(624, 22);
			this.statusBar1.TabIndex = 1;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Width = 608;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			this.mainMenu1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.menuItem1.Text = "Settings [F10]";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// VectorRendererPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 417);
			this.Controls.Add(this.statusBar1);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "VectorRendererPanel";
			this.Text = "VectorRenderer Window";
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//-----------------------------------------------------------------		
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			VectorRendererSettings sets = new VectorRendererSettings(this);
			// Passes this window to the settings dialog and shows the dialog modally with this
			// window as owner; the closed dialog is disposed.
			sets.ShowDialog(this);
			sets.Dispose();
		}
	}
}
