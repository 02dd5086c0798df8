/*
 * Saves and restores the layout of a pivot grid as a byte array, using the serializer options from
 * the base class. The grid's IsRestored flag is set during both operations and cleared in finally,
 * even when serialization throws. On restore, the layout bytes are also read as XML text. For each
 * of AllowSort, AllowDrag and AllowCustomizationForm, the option is set to false when a "property"
 * element with that name appears, and to true otherwise.
 */
namespace elmeTia.Controls.ViewControl.Utilities
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using DevExpress.Utils.Serializing;
    using elmeTia.Controls.ViewControl.Interface;

    // Klasa pobierająca dane z kontrolek typu PivotGrid
    public class Cl_PivotGridSaver : Cl_BaseGridSaver
    {
        /// <summary>
        /// The grid is cast both to I_ViewControl, for the flag, and to PivotGridControl, for the
        /// layout save.
        /// </summary>
        public override byte[] GetGridData(ISupportXtraSerializer vrpGrid)
        {
            try
            {
                (vrpGrid as I_ViewControl).IsRestored = true;
                using (MemoryStream vrlStream = new MemoryStream())
                {
                    (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).SaveLayoutToStream(vrlStream, this.vrcOptions);
                    
                    // ToArray returns only the written data, without the zero bytes that pad the
                    // internal buffer.
                    return vrlStream.ToArray();
                }
            }
            finally
            {
                (vrpGrid as I_ViewControl).IsRestored = false;
            }
        }

        public override void RestoreGridData(ISupportXtraSerializer vrpGrid, byte[] vrpData)
        {
            // Empty data restores nothing and leaves the flag untouched.
            if (vrpData.Length > 0)
            {
                try
                {
                    (vrpGrid as I_ViewControl).IsRestored = true;
                    using (MemoryStream vrlStream = new MemoryStream(vrpData))
                    {
                        string xml = null;

                        // The reader is not disposed here, because disposing it would close
                        // vrlStream before the layout is restored.
                        StreamReader reader = new StreamReader(vrlStream);
                        xml = reader.ReadToEnd();
                        
                        // ReadToEnd left the stream at its end, and RestoreLayoutFromStream must
                        // read from the start.
                        vrlStream.Position = 0;

                        // NUL characters are removed and whitespace trimmed before
                        // XDocument.Parse; the original bytes, unchanged, are still used for the
                        // restore.
                        xml = xml.Replace(Convert.ToString('\0'), string.Empty).Trim();
                        (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).RestoreLayoutFromStream(vrlStream, this.vrcOptions);

                        XDocument document = XDocument.Parse(xml);

                        // Only the presence of the name counts, not the property's value: a layout
                        // holding any "property" element named AllowSort turns sorting off.
                        if (document.Descendants("property").Any(x => x.Attribute("name").Value == "AllowSort"))
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowSort = false;
                        }
                        else
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowSort = true;
                        }

                        if (document.Descendants("property").Any(x => x.Attribute("name").Value == "AllowDrag"))
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowDrag = false;
                        }
                        else
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowDrag = true;
                        }

                        if (document.Descendants("property").Any(x => x.Attribute("name").Value == "AllowCustomizationForm"))
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowCustomizationForm = false;
                        }
                        else
                        {
                            (vrpGrid as DevExpress.XtraPivotGrid.PivotGridControl).OptionsCustomization.AllowCustomizationForm = true;
                        }
                    }
                }
                finally
                {
                    (vrpGrid as I_ViewControl).IsRestored = false;
                }
            }
        }
    }
}
