/*
 * Serialises a grid view's layout into a byte array through a memory stream and restores it the
 * same way. Both directions cast the grid to BaseView and use the options prepared in the base
 * class.
 */
using System.IO;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Serializing;

namespace elmeTia.Controls.ViewControl.Utilities
{
	public class Cl_GridControlSaver : Cl_BaseGridSaver
	{
	    public override byte[] GetGridData(ISupportXtraSerializer vrpGrid)
	    {
	        using (var vrlStream = new MemoryStream())
	        {
                (vrpGrid as BaseView).SaveLayoutToStream(vrlStream, vrcOptions);
	            // ToArray returns only the written data, without the unused end of the buffer.
	            return vrlStream.ToArray();
	        }
	    }

	    public override void RestoreGridData(ISupportXtraSerializer vrpGrid, byte[] vrpData)
	    {
	        // An empty array means no layout was stored, so the grid keeps its current layout.
	        if ( vrpData.Length == 0)
                return;

	        using (var vrlStream = new MemoryStream(vrpData))
               (vrpGrid as BaseView).RestoreLayoutFromStream(vrlStream, vrcOptions); 
	    }
	}
}
