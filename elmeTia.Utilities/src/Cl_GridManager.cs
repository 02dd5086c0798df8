/*
 * Either opens the grid's print preview or exports its rows to a semicolon-separated text file
 * chosen in a save dialog. The outcome of the export is reported through the shared
 * Cl_Message.Messages instance.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;

namespace elmeTia.Utilities
{
    public class Cl_GridManager
    {
        public static void Export(GridControl vrpGrid, bool vrpPrint)
        {
            if (vrpPrint)
            {
                vrpGrid.ShowPrintPreview();
            }
            else
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Pliki CSV(*.csv)|*.csv|Wszystkie pliki(*.*)|*.*";
                saveFileDialog.ShowDialog();
                saveFileDialog.OverwritePrompt = false;

                string strPath = saveFileDialog.FileName;

                // If the dialog is cancelled, FileName stays empty, so nothing is exported and no
                // message is shown.
                if (strPath.Length > 0)
                {
                    try
                    {
                        // Fields are separated by ';'. Any exception from the export is caught and
                        // replaced by a generic error box without details.
                        TextExportOptions vrlOptions = new TextExportOptions(";");
                        vrpGrid.ExportToText(strPath, vrlOptions);
                        // The text already ends with '.', so the Dot ending leaves it unchanged.
                        Cl_Message.Messages.Message("Eksport do pliku: " + strPath + " zakończył się powodzeniem.", E_WhitespaceCharacterType.Dot);
                    }
                    catch
                    {
                        Cl_Message.Messages.Error("Eksport nie powiódł się.", E_WhitespaceCharacterType.Dot);
                    }
                }
            }
        }
    }
}
