using System;
using System.Globalization;
using Jaldefen.Mve.Core;

namespace Jaldefen.Bradenor.DisplaceMap
{

	/// <summary>
	///	This class contains static methods for parsing some number formats.
	///	The methods automaticly check the input string and when it can't parse it, it throws an exception.
	/// </summary>

	public class Parser
	{
		/// <summary>
		///	Equivalent to System.Boolean.Parse method.
		/// </summary>
		/// <param name="s">A string contaning boolean value.</param>
		/// <param name="moduleName">A string specifying the module name for the exception error message.</param>
		/// <returns>Parsed value.</returns>

		public static bool BoolValue(string s, string moduleName)
		{
			// Tests for empty string.
			if (s == String.Empty)
				throw new MveException(moduleName + ":\nParsing error reading module configuration. Empty string is not a logical value. Probably missing XML element attribute or wrong attribute name.");

			// the value to be returned
			bool val;

			// parsing (wrong attribute or missing attribute can case unexpected run strings)
			try
			{
				// Boolean.Parse accepts "True" or "False" in any case, with surrounding white
				// space, but not "1" or "0". A null string gets past the empty check and its
				// ArgumentNullException is not wrapped.
				val = Boolean.Parse(s);
			}
			catch (FormatException)
			{
                throw new MveException(moduleName + ":\nParsing error reading module configuration. \"" + s + "\" does not represent a logical value.");
			}

			return val;
		}
		
		
		/// <summary>
		///	Equivalent to System.Double.Parse method.
		/// </summary>
		/// <param name="s">A string contaning double value.</param>
		/// <param name="moduleName">A string specifying the module name for the exception error message.</param>
		/// <returns>Parsed value.</returns>

		public static double DoubleValue(string s, string moduleName)
		{
			// Tests for empty string.
			if (s == String.Empty)
				throw new MveException(moduleName + ":\nParsing error reading module configuration. Empty string is not a floating point number. Probably missing XML element attribute or wrong attribute name.");

			// the value to be returned
			double val;

			// parsing (wrong attribute or missing attribute can case unexpected run strings)
			try
			{
				// The invariant culture reads a dot decimal whatever the machine's culture. An
				// out-of-range value such as "1e400" throws an OverflowException that is not wrapped.
				val = Double.Parse(s, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
                throw new MveException(moduleName + ":\nParsing error reading module configuration. \"" + s + "\" does not represent a floating point number.");
			}
			
			return val;
		}
	}
}
