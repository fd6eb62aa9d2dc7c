/*
 * Replacement of the environment's SDK (Jaldefen.Mve.Core): the base of a module's setup panel,
 * which the host shows in a dialog; OnOkClick stores the panel's values in the module.
 */
using System.Windows.Forms;

namespace Jaldefen.Mve.Core
{
	public class ModuleSetup : UserControl
	{
		/// <summary>Called when the dialog's OK is clicked; false keeps the dialog open.</summary>
		public virtual bool OnOkClick() { return true; }
	}
}
