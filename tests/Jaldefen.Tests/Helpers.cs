using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Jaldefen.Mve.Core;
using Xunit;
using Module = Jaldefen.Mve.Core.Module;
using IDataObject = Jaldefen.Mve.Core.IDataObject;

// Windows and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jaldefen.Tests
{
	/// <summary>What the host example does with modules and data objects, and reflection on private members.</summary>
	static class Helpers
	{
		/// <summary>Sets the inputs given as port, value pairs, executes the module and returns its output.</summary>
		public static object Run(Module module, string outPort, params object[] inputs)
		{
			for (int i = 0; i < inputs.Length; i += 2)
				module.SetInput((string)inputs[i], inputs[i + 1]);
			module.Execute();
			return outPort == null ? null : module.GetOutput(outPort);
		}

		public static IDataObject Read(IDataObject data, string text)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader("<data>" + text + "</data>"));
			reader.MoveToContent();
			data.ReadData(reader);
			return data;
		}

		public static string Write(IDataObject data)
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("data");
			data.WriteData(writer);
			writer.WriteEndElement();
			writer.Flush();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text.ToString());
			return doc.DocumentElement.InnerText;
		}

		public static XmlElement Config(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<module>" + xml + "</module>");
			return doc.DocumentElement;
		}

		public static XmlElement WriteConfig(Module module)
		{
			XmlElement config = new XmlDocument().CreateElement("module");
			module.WriteConfig(config);
			return config;
		}

		/// <summary>WriteConfig of one module, then ReadConfig of a new one: the new one's config must read the same.</summary>
		public static void AssertConfigRoundTrip(Module module, Module fresh)
		{
			string written = WriteConfig(module).OuterXml;
			fresh.ReadConfig(WriteConfig(module));
			Assert.Equal(written, WriteConfig(fresh).OuterXml);
		}

		static FieldInfo FieldInfo(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (f != null)
					return f;
			}
			throw new MissingFieldException(name);
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)FieldInfo(owner, name).GetValue(owner);
		}

		public static void SetField(object owner, string name, object value)
		{
			FieldInfo(owner, name).SetValue(owner, value);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(owner, args);
			}
			throw new MissingMethodException(method);
		}

		/// <summary>Runs an action and returns what it printed.</summary>
		public static string Printed(Action action)
		{
			TextWriter old = Console.Out;
			StringWriter text = new StringWriter();
			Console.SetOut(text);
			try { action(); }
			finally { Console.SetOut(old); }
			return text.ToString();
		}

		/// <summary>Waits for a window of type T that a module opened on its own thread.</summary>
		public static T WaitForWindow<T>() where T : Form
		{
			for (int i = 0; i < 100; i++)
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated);
				if (form != null)
					return form;
				Thread.Sleep(100);
			}
			throw new TimeoutException(typeof(T).Name + " did not open");
		}

		public static void WaitForClosed(Form form)
		{
			for (int i = 0; i < 100 && Application.OpenForms.Cast<Form>().Contains(form); i++)
				Thread.Sleep(100);
			Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
		}

		/// <summary>Counts the pixels of a colour in a bitmap.</summary>
		public static int Count(Bitmap bitmap, Color color)
		{
			int n = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						n++;
			return n;
		}
	}
}
