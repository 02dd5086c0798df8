/*
 * Tests that the invoice panel lists the XML invoices found in the folder held by the cnsKF
 * parameter, and that its tick column follows select-all, clear, mouse clicks and a reload. Each
 * test creates a new database with Zedi.Database and writes invoices built by Invoice into a new
 * temporary folder. It then hosts UC_Invoices on a shown Form and calls Application.DoEvents, so
 * the panel loads before the grid is read. Private grids and data are reached by reflection
 * through Zedi.Field. Rows are sorted before comparison, so the order in which files are listed
 * does not matter.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using KomunikacjaZEDI.Invoices.View;
using KomunikacjaZEDICommon;
using Xunit;

namespace Tests.Program
{
    public class InvoicesTests
    {
        /// <summary>
        /// Builds a minimal Document-Invoice string in which vrpSalesDate fills both InvoiceDate
        /// and SalesDate. The seller's ILN and TaxID and the single line with its EAN are fixed.
        /// Values are concatenated without escaping, so arguments must not contain XML special
        /// characters such as &amp; or &lt;.
        /// </summary>
        internal static string Invoice(string vrpNumber, string vrpSalesDate, string vrpSeller)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document-Invoice><Invoice-Header><InvoiceNumber>" + vrpNumber + "</InvoiceNumber><InvoiceDate>" + vrpSalesDate +
                "</InvoiceDate><SalesDate>" + vrpSalesDate + "</SalesDate><InvoiceCurrency>PLN</InvoiceCurrency></Invoice-Header><Invoice-Parties><Seller><ILN>5901234567890</ILN><TaxID>5556667788</TaxID><Name>" +
                vrpSeller + "</Name></Seller></Invoice-Parties><Invoice-Lines><Line><Line-Item><LineNumber>1</LineNumber><EAN>5900000000011</EAN></Line-Item></Line></Invoice-Lines></Document-Invoice>";
        }

        [Fact]
        public void Invoices_ListsInboxFilesWithNumberDateSupplier_SelectAllAndClear()
        {
            Zedi.Database();
            string vrlInbox = Zedi.Folder();
            File.WriteAllText(Path.Combine(vrlInbox, "FV_1.xml"), Invoice("FV 1/2024", "2024-03-05", "Hurtownia A"));
            File.WriteAllText(Path.Combine(vrlInbox, "FV_2.xml"), Invoice("FV 2/2024", "2024-03-06", "Hurtownia Żak"));
            // This file is written in code page 1250 with its declaration changed to match.
            // Expecting "Łódź" back intact shows that the reader honours the declared encoding
            // instead of assuming UTF-8.
            File.WriteAllText(Path.Combine(vrlInbox, "FV_3.xml"), Invoice("FV 3/2024", "2024-03-07", "Hurtownia Łódź").Replace("UTF-8", "windows-1250"), Encoding.GetEncoding(1250));
            // Only three rows are expected, so this non-XML file must produce no row.
            File.WriteAllText(Path.Combine(vrlInbox, "opis.txt"), "nie faktura");
            // Set before the panel is created and shown, so the listing built when it loads reads
            // this folder.
            Cl_Common.Parameter[Cl_ParameterName.cnsKF] = vrlInbox;
            using (Form vrlHost = new Form())
            using (UC_Invoices vrlInvoices = new UC_Invoices())
            {
                vrlHost.Controls.Add(vrlInvoices);
                vrlHost.Show();
                Application.DoEvents();
                GridView vrlGrid = Zedi.Field<GridView>(vrlInvoices, "grvInvoices");
                // Each row becomes number, sales date and the Nazwa column joined by spaces, for
                // example "FV 2/2024 2024-03-06 Hurtownia Żak".
                Assert.Equal(new[] { "FV 1/2024 2024-03-05 Hurtownia A", "FV 2/2024 2024-03-06 Hurtownia Żak", "FV 3/2024 2024-03-07 Hurtownia Łódź" },
                    Enumerable.Range(0, vrlGrid.RowCount).Select(i => vrlGrid.GetDataRow(i)).Select(r => r["InvoiceNumber"] + " " + r["SalesDate"] + " " + r["Nazwa"]).OrderBy(s => s));

                // Bar items are looked up by Name, and First throws if none matches, so renaming
                // mmiChoiceAll or ttbClear breaks these lookups.
                vrlInvoices.GetBarManager().Items.First(i => i.Name == "mmiChoiceAll").PerformClick();
                Assert.All(Enumerable.Range(0, vrlGrid.RowCount), i => Assert.True((bool)vrlGrid.GetDataRow(i)["importuj"]));
                vrlInvoices.GetBarManager().Items.First(i => i.Name == "ttbClear").PerformClick();
                Assert.All(Enumerable.Range(0, vrlGrid.RowCount), i => Assert.False((bool)vrlGrid.GetDataRow(i)["importuj"]));
            }
        }

        /// <summary>A click on a row's check box, as the mouse gives it to the grid.</summary>
        private static void ClickCheckBox(DataGridView vrpGrid, int vrpRow)
        {
            // Aims at the centre of the first check-box column's cell: a cell at X=100 with width
            // 40 gives x=120. GetCellDisplayRectangle returns an empty rectangle for a cell that
            // is not displayed, so the grid must already be shown.
            Rectangle vrlCell = vrpGrid.GetCellDisplayRectangle(vrpGrid.Columns.Cast<DataGridViewColumn>().First(c => c is DataGridViewCheckBoxColumn).Index, vrpRow, false);
            MouseEventArgs vrlMouse = new MouseEventArgs(MouseButtons.Left, 1, vrlCell.X + vrlCell.Width / 2, vrlCell.Y + vrlCell.Height / 2, 0);
            // Calls the protected handlers by reflection, in the order that a real left click
            // delivers them.
            foreach (string vrlEvent in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                typeof(DataGridView).GetMethod(vrlEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vrpGrid, new object[] { vrlMouse });
            // Lets messages queued by the click run before the caller reads the row.
            Application.DoEvents();
        }

        /// <summary>The panel on a shown form, listing FV 1, FV 2 and FV 3 from a new invoices folder.</summary>
        private static UC_Invoices ShowThreeInvoices(Form vrpHost)
        {
            Zedi.Database();
            string vrlInbox = Zedi.Folder();
            // Dates become 2024-03-01 to 2024-03-03, and every file has the same seller.
            for (int i = 1; i <= 3; i++) File.WriteAllText(Path.Combine(vrlInbox, "FV_" + i + ".xml"), Invoice("FV " + i, "2024-03-0" + i, "Hurtownia"));
            Cl_Common.Parameter[Cl_ParameterName.cnsKF] = vrlInbox;
            UC_Invoices vrlInvoices = new UC_Invoices();
            vrpHost.Controls.Add(vrlInvoices);
            vrpHost.Show();
            Application.DoEvents();
            return vrlInvoices;
        }

        [Fact]
        public void Invoices_TickedRowThenReload_KeepsARowPerFile_TickAndSelectAllWork()
        {
            using (Form vrlHost = new Form())
            {
                UC_Invoices vrlInvoices = ShowThreeInvoices(vrlHost);
                GridView vrlGrid = Zedi.Field<GridView>(vrlInvoices, "grvInvoices");
                // Mouse clicks go to the DataGridView held in the GridControl's Grid field, not to
                // the GridView.
                DataGridView vrlRows = Zedi.Field<DataGridView>(Zedi.Field<GridControl>(vrlInvoices, "grcInvoices"), "Grid");
                ClickCheckBox(vrlRows, 1);
                Assert.True((bool)vrlGrid.GetDataRow(1)["importuj"]);

                // Reloads while a row is ticked. Seeing three distinct numbers afterwards shows
                // that each file still yields exactly one row.
                vrlInvoices.RefreshPanel();
                Application.DoEvents();
                Assert.Equal(new[] { "FV 1", "FV 2", "FV 3" }, Enumerable.Range(0, vrlGrid.RowCount).Select(i => (string)vrlGrid.GetDataRow(i)["InvoiceNumber"]).OrderBy(s => s));
                ClickCheckBox(vrlRows, 0);
                Assert.True((bool)vrlGrid.GetDataRow(0)["importuj"]);
                vrlInvoices.GetBarManager().Items.First(i => i.Name == "mmiChoiceAll").PerformClick();
                Assert.All(Enumerable.Range(0, 3), i => Assert.True((bool)vrlGrid.GetDataRow(i)["importuj"]));
            }
        }

        [Fact]
        public void Invoices_ClickedTickThenClear_LeavesNoInvoiceTicked()
        {
            using (Form vrlHost = new Form())
            {
                UC_Invoices vrlInvoices = ShowThreeInvoices(vrlHost);
                ClickCheckBox(Zedi.Field<DataGridView>(Zedi.Field<GridControl>(vrlInvoices, "grcInvoices"), "Grid"), 1);
                vrlInvoices.GetBarManager().Items.First(i => i.Name == "ttbClear").PerformClick();
                Application.DoEvents();
                // Checks the _Invoice_Header rows behind the grid rather than the grid itself, so
                // clearing must reach the data, including the row ticked by mouse.
                Assert.All(Zedi.Field<KomunikacjaZEDI.Faktury._Document_Invoice>(vrlInvoices, "_Document_Invoice")._Invoice_Header, r => Assert.False(r.importuj));
            }
        }
    }
}
