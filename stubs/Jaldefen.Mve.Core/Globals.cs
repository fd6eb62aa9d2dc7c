/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Core): shared number format, library names
 * and the exception that modules throw with a message for the user.
 */
using System;
using System.Globalization;

namespace Jaldefen.Mve.Core
{
	public static class Globals
	{
		/// <summary>The en-US number format, used for all numbers in XML text.</summary>
		public static readonly NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

		/// <summary>Name of the library (assembly) that holds the type.</summary>
		public static string GetLibraryName(Type type)
		{
			return type.Assembly.GetName().Name;
		}
	}

	public class MveException : Exception
	{
		public MveException(string message) : base(message) { }
	}
}
