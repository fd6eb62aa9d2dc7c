/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Core): the descriptions that a module class
 * carries for the environment's module list.
 */
using System;

namespace Jaldefen.Mve.Core
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ModuleInfoAttribute : Attribute
	{
		public ModuleInfoAttribute(string author, string description)
		{
			Author = author;
			Description = description;
		}

		public string Author { get; private set; }
		public string Description { get; private set; }
		public string IconName { get; set; }
		public string Assemblied { get; set; }
		public string Category { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PortInfoAttribute : Attribute
	{
		public PortInfoAttribute(string name, string description)
		{
			Name = name;
			Description = description;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
	}
}
