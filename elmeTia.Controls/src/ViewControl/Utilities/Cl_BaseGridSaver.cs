/*
 * Abstract base for turning a grid's layout into bytes and back. Its constructor sets one shared
 * options object to store visual, data, appearance and all other options, and subclasses pass that
 * object to the serializer.
 */
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base;

namespace elmeTia.Controls.ViewControl.Utilities
{
	public abstract class Cl_BaseGridSaver
	{
        protected OptionsLayoutGrid vrcOptions = new OptionsLayoutGrid();

        public Cl_BaseGridSaver()
        {
            vrcOptions.StoreVisualOptions = true;
            vrcOptions.StoreDataSettings = true;
            vrcOptions.StoreAllOptions = true;
            vrcOptions.StoreAppearance = true;
        }

        public abstract byte[] GetGridData(ISupportXtraSerializer vrpGrid);

        public abstract void RestoreGridData(ISupportXtraSerializer vrpGrid, byte[] vrpData);
	}
}
