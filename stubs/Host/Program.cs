/*
 * Host example, a stand-in for the environment that loads modules: it does the environment's part
 * and no more. It loads the two module libraries, reads a network file (see README.md), creates its
 * data objects (ReadData of the element's text) and modules (ReadConfig of the element's content)
 * by type name, optionally shows one module's setup panel, then executes the modules in file order,
 * handing each the outputs and data objects connected to its in ports and printing each out port's
 * value. A module that throws is reported with its message and the run goes on; the exit code is
 * then 1. A module without out ports that opens a window is waited for until the window is
 * closed, before the next module runs.
 *
 * Usage: MveHost.exe NETWORK.xml [MODULE-ID]
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Jaldefen.Mve.Core;
using Module = Jaldefen.Mve.Core.Module;
using IDataObject = Jaldefen.Mve.Core.IDataObject;

namespace Jaldefen.Mve.Host
{
	static class Program
	{
		static readonly string[] Libraries = { "Jaldefen.Mve.Numerics", "Jaldefen.Bradenor.DisplaceMap", "Jaldefen.Mve.Visualization" };

		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: MveHost.exe NETWORK.xml [MODULE-ID]");
				return 2;
			}
			Assembly[] libraries = Libraries.Select(Assembly.Load).ToArray();
			XmlDocument network = new XmlDocument();
			network.Load(args[0]);

			Dictionary<string, object> data = new Dictionary<string, object>();
			foreach (XmlElement e in network.DocumentElement.SelectNodes("data"))
			{
				IDataObject dataObject = (IDataObject)Create(libraries, e);
				XmlTextReader reader = new XmlTextReader(new StringReader(e.OuterXml));
				reader.MoveToContent();
				dataObject.ReadData(reader);
				data[e.GetAttribute("id")] = dataObject;
			}

			List<Module> modules = new List<Module>();
			foreach (XmlElement e in network.DocumentElement.SelectNodes("module"))
			{
				Module module = (Module)Create(libraries, e);
				module.Name = e.GetAttribute("id");
				if (e.HasChildNodes)
					module.ReadConfig(e);
				modules.Add(module);
			}

			if (args.Length > 1)
				ShowSetup(modules.Single(m => m.Name == args[1]));

			int failed = 0;
			foreach (Module module in modules)
			{
				try
				{
					foreach (XmlElement c in network.DocumentElement.SelectNodes("connect"))
					{
						string[] to = c.GetAttribute("to").Split('.');
						string[] from = c.GetAttribute("from").Split('.');
						if (to[0] == module.Name)
							module.SetInput(to[1], from.Length == 1 ? data[from[0]] : modules.Single(m => m.Name == from[0]).GetOutput(from[1]));
					}
					module.Execute();
					foreach (string port in module.OutPorts)
						Console.WriteLine(module.Name + "." + port + " = " + module.GetOutput(port));
					if (!module.OutPorts.Any())
						WaitForWindows();
				}
				catch (Exception ex)
				{
					Console.WriteLine(module.Name + " failed: " + ex.Message);
					failed = 1;
				}
			}
			return failed;
		}

		/// <summary>
		/// A module without out ports may open a window on its own thread: it is given a moment to
		/// appear and then waited for until closed, so that windows come one after another (Mono's
		/// drawing is not safe for several window threads at once).
		/// </summary>
		static void WaitForWindows()
		{
			for (int i = 0; i < 20 && Application.OpenForms.Count == 0; i++)
				Thread.Sleep(100);
			while (Application.OpenForms.Count > 0)
				Thread.Sleep(100);
		}

		static object Create(Assembly[] libraries, XmlElement e)
		{
			string name = e.GetAttribute("type");
			Type type = libraries.Select(l => l.GetType(name)).FirstOrDefault(t => t != null);
			if (type == null)
				throw new MveException("No type " + name + " in the libraries.");
			return Activator.CreateInstance(type);
		}

		/// <summary>Shows the module's setup panel in a dialog; OK calls OnOkClick and prints the config.</summary>
		static void ShowSetup(Module module)
		{
			ModuleSetup panel = module.InvokeSetup();
			if (panel == null)
			{
				Console.WriteLine(module.Name + " has no setup panel.");
				return;
			}
			Form dialog = new Form();
			Button ok = new Button();
			Button cancel = new Button();
			ok.Text = "OK";
			ok.Location = new Point(8, panel.Height + 8);
			ok.Click += delegate
			{
				try
				{
					if (panel.OnOkClick())
						dialog.DialogResult = DialogResult.OK;
				}
				catch (Exception ex)
				{
					MessageBox.Show(dialog, ex.Message, module.Name);
				}
			};
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(ok.Right + 8, ok.Top);
			dialog.Text = module.Name + " setup";
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;
			dialog.Controls.AddRange(new Control[] { panel, ok, cancel });
			dialog.ClientSize = new Size(Math.Max(panel.Width, cancel.Right + 8), ok.Bottom + 8);

			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			XmlElement config = new XmlDocument().CreateElement("module");
			config.SetAttribute("id", module.Name);
			config.SetAttribute("type", module.GetType().FullName);
			module.WriteConfig(config);
			Console.WriteLine(config.OuterXml);
		}
	}
}
