/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Core): the data objects that travel between
 * ports, read from and written to XML text, and the marker of vector data.
 */
using System.Xml;

namespace Jaldefen.Mve.Core
{
	public interface IDataObject
	{
		void ReadData(XmlTextReader xmlTextReader);
		void WriteData(XmlTextWriter xmlTextWriter);
		IDataObject DeepCopy();
		bool CheckConsistence();
		string[] LibNames { get; }
	}

	/// <summary>Base of the data objects that are classes.</summary>
	public abstract class DataObject : IDataObject
	{
		public abstract void ReadData(XmlTextReader xmlTextReader);
		public abstract void WriteData(XmlTextWriter xmlTextWriter);
		public abstract IDataObject DeepCopy();
		public virtual bool CheckConsistence() { return true; }

		public string[] LibNames
		{
			get { return new string[] { Globals.GetLibraryName(GetType()) }; }
		}
	}

	/// <summary>Marks the data objects that are vectors.</summary>
	public interface IVector
	{
	}
}
