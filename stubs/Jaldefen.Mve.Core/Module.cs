/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Core), written from what the modules call:
 * the base class of every module, with its typed in and out ports, its XML config and setup panel,
 * and what a host needs to feed it, run it and read its outputs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Jaldefen.Mve.Core
{
	public abstract class Module
	{
		private Dictionary<string, Type> inPorts = new Dictionary<string, Type>();
		private Dictionary<string, Type> outPorts = new Dictionary<string, Type>();
		private Dictionary<string, object> inputs = new Dictionary<string, object>();
		private Dictionary<string, object> outputs = new Dictionary<string, object>();

		protected Module()
		{
			Name = GetType().Name;
		}

		/// <summary>Name of this module instance, used in messages.</summary>
		public string Name { get; set; }

		public IEnumerable<string> InPorts { get { return inPorts.Keys; } }
		public IEnumerable<string> OutPorts { get { return outPorts.Keys; } }

		protected void AddInPort(string name, Type type) { inPorts.Add(name, type); }
		protected void AddOutPort(string name, Type type) { outPorts.Add(name, type); }

		/// <summary>Hands data to an in port; it must be of the type the port was declared with.</summary>
		public void SetInput(string port, object data)
		{
			if (!inPorts.ContainsKey(port))
				throw new MveException(Name + ": no in port \"" + port + "\".");
			if (!inPorts[port].IsInstanceOfType(data))
				throw new MveException(Name + ": in port \"" + port + "\" takes " + inPorts[port].Name + ", not " + data.GetType().Name + ".");
			inputs[port] = data;
		}

		/// <summary>Data last set on an out port by Execute, or null.</summary>
		public object GetOutput(string port)
		{
			object data;
			outputs.TryGetValue(port, out data);
			return data;
		}

		protected object GetInput(string port)
		{
			object data;
			if (!inputs.TryGetValue(port, out data))
				throw new MveException(Name + ": in port \"" + port + "\" has no data.");
			return data;
		}

		protected void SetOutput(string port, object data)
		{
			if (!outPorts.ContainsKey(port))
				throw new MveException(Name + ": no out port \"" + port + "\".");
			outputs[port] = data;
		}

		public abstract void Execute();

		public virtual void WriteConfig(XmlElement config) { }

		public virtual void ReadConfig(XmlElement config) { }

		/// <summary>The module's setup panel, or null when it has none.</summary>
		public virtual ModuleSetup InvokeSetup() { return null; }

		/// <summary>A new module of the same type and name; subclasses copy their settings.</summary>
		public virtual Module DeepCopy()
		{
			Module copy = (Module)Activator.CreateInstance(GetType());
			copy.Name = Name;
			return copy;
		}
	}
}
