/*
 * Tests the view features of Cl_ViewGrid and Cl_ViewPivotGrid. They cover a user's layout being
 * saved and returning on a new instance, managing the view list through its dialog, the views
 * submenu, layout bytes, module view rows, a failing threaded load, and CSV export and copying.
 * Grid builds a shown grid with two columns and one row. Container and MenuItem reach the
 * presenter's private containers and menu through reflection so the right-click menu can be
 * driven. Database tests start from a new database with user id 1 and poll with WaitFor before
 * reading saved rows.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Manager;
using elmeTia.Controls.ViewControl.Presenter;
using elmeTia.Controls.ViewControl.Utilities;
using elmeTia.Controls.ViewControl.View;
using elmeTia.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class ViewGridTests
    {
        private static Cl_ViewGrid Grid(Form vrpHost, bool vrpLoadInThread = false)
        {
            // Loading runs in a thread only when asked; the failing-load test passes true.
            Cl_ViewGrid vrlGrid = new Cl_ViewGrid { Name = "grcList", ProgramId = 7, LoadInThread = vrpLoadInThread, Dock = DockStyle.Fill };
            GridView vrlView = new GridView { Name = "grvList" };
            vrlGrid.MainView = vrlView;
            vrlView.Columns.AddRange(new[] { new GridColumn { Name = "colA", FieldName = "A", Visible = true }, new GridColumn { Name = "colB", FieldName = "B", Visible = true } });
            DataTable vrlData = new DataTable();
            vrlData.Columns.Add("A");
            vrlData.Columns.Add("B");
            vrlData.Rows.Add("a1", "b1");
            vrlGrid.DataSource = vrlData;
            vrpHost.Controls.Add(vrlGrid);
            vrpHost.Show();
            return vrlGrid;
        }

        /// <summary>The stored views of the grid's main view.</summary>
        private static Cl_GridContainer Container(Cl_ViewGrid vrpGrid)
        {
            // Reads the presenter's private vrcGridContainers list and takes its first entry,
            // which the tests treat as the main view's container.
            return (Cl_GridContainer)((IList)typeof(ClP_ViewControl).GetField("vrcGridContainers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vrpGrid.Presenter))[0];
        }

        /// <summary>An item of the grid's right-click menu.</summary>
        private static BarItem MenuItem(Cl_ViewGrid vrpGrid, string vrpField)
        {
            Cl_GridContainer vrlContainer = Container(vrpGrid);
            // Menu is a non-public property of the container, and the bar item returned is its
            // Cl_MenuHelper field named by vrpField.
            object vrlMenu = vrlContainer.GetType().GetProperty("Menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vrlContainer);
            return (BarItem)typeof(Cl_MenuHelper).GetField(vrpField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vrlMenu);
        }

        private static ClE_View[] PrivateViews()
        {
            return new ClM_View(Cl_Connection.ConnectionString).ViewLoad(0, 0, 1, E_ViewType.Private).ToArray();
        }

        private static void WaitFor(Func<bool> vrpCondition)
        {
            // Polls up to 100 times at 100 ms intervals, about ten seconds, and returns without
            // failing; the assert that follows reports a timeout.
            for (int i = 0; i < 100 && !vrpCondition(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void ViewSavedForUser_IsChosenAgainAfterRestart()
        {
            TestDatabase.Create(Setup.Script);
            Cl_ProgramProperties.vrsUserId = 1;
            using (Form vrlHost = new Form())
            {
                Cl_ViewGrid vrlGrid = Grid(vrlHost);
                ((GridView)vrlGrid.MainView).Columns["B"].Width = 222;
                vrlGrid.Save();
            }
            // The stored layout bytes are decoded as UTF-8 and searched for the marker.
            WaitFor(() => Encoding.UTF8.GetString(PrivateViews().Single().Data).Contains("222"));

            using (Form vrlHost = new Form())
                Assert.Equal(222, ((GridView)Grid(vrlHost).MainView).Columns["B"].Width);
            // There is a single private view, Podstawowy, so the saved layout went into it rather
            // than into a new view.
            Assert.Equal("Podstawowy", PrivateViews().Single().Name);
        }

        [Fact]
        public void PivotViewSavedForUser_IsChosenAgainAfterRestart()
        {
            TestDatabase.Create(Setup.Script);
            Cl_ProgramProperties.vrsUserId = 1;
            Func<Form, Cl_ViewPivotGrid> vrlPivot = vrpHost =>
            {
                Cl_ViewPivotGrid vrlGrid = new Cl_ViewPivotGrid { Name = "pgcSales", ProgramId = 7, LoadInThread = false };
                vrlGrid.Fields.Add(new PivotGridField("A", PivotArea.RowArea) { Name = "fldA" });
                vrlGrid.Fields.Add(new PivotGridField("B", PivotArea.DataArea) { Name = "fldB" });
                vrpHost.Controls.Add(vrlGrid);
                vrpHost.Show();
                return vrlGrid;
            };
            using (Form vrlHost = new Form())
            {
                Cl_ViewPivotGrid vrlGrid = vrlPivot(vrlHost);
                // Moving field 0 to the column area and turning off sorting are the changes to
                // find again; AllowDrag is left as it was and must still be true after restore.
                vrlGrid.Fields[0].Area = PivotArea.ColumnArea;
                vrlGrid.OptionsCustomization.AllowSort = false;
                vrlGrid.Save();
            }
            WaitFor(() => Encoding.UTF8.GetString(PrivateViews().Single().Data).Contains("ColumnArea"));

            using (Form vrlHost = new Form())
            {
                Cl_ViewPivotGrid vrlGrid = vrlPivot(vrlHost);
                Assert.Equal(PivotArea.ColumnArea, vrlGrid.Fields[0].Area);
                Assert.False(vrlGrid.OptionsCustomization.AllowSort);
                Assert.True(vrlGrid.OptionsCustomization.AllowDrag);
            }
        }

        [Fact]
        public void ViewList_AddDuplicateDeleteAndSet()
        {
            TestDatabase.Create(Setup.Script);
            Cl_ProgramProperties.vrsUserId = 1;
            using (Form vrlHost = new Form())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.Yes))
            {
                Cl_ViewGrid vrlGrid = Grid(vrlHost);
                // The view list dialog is opened from the menu item. Inside it, each add or
                // duplicate opens Frm_ViewGrid, which a nested OnDialog answers by typing a name
                // and saving.
                Ui.OnDialog<Frm_ViewList>(() => MenuItem(vrlGrid, "mciViewControlCreator").PerformClick(), f =>
                {
                    UC_ViewList vrlList = Ui.Find<UC_ViewList>(f, "ucViewList");
                    // Views are selected by name through SetCurrentObject.
                    Action<string> vrlSelect = vrpName => vrlList.SetCurrentObject(new ClE_View { Name = vrpName }, v => v.Name);
                    Action<string, Action> vrlEdit = (vrpName, vrpShow) => Ui.OnDialog<Frm_ViewGrid>(vrpShow, e =>
                    {
                        Ui.Find<TextEdit>(e, "txtName").Text = vrpName;
                        Ui.Click(e, "btnSave");
                    });

                    vrlEdit("Mój", () => Ui.Click(vrlList, "btnAdd"));
                    vrlSelect("Mój");
                    vrlEdit("Kopia", () => Ui.Click(f, "btnDuplicate"));
                    // After Mój is added and then duplicated as Kopia, the list holds both after
                    // the default view.
                    Assert.Equal(new[] { "Podstawowy", "Mój", "Kopia" }, vrlList.DataSource.Select(v => v.Name));
                    vrlSelect("Mój");
                    // btnSet marks Mój as the chosen view. Removing Kopia asks for confirmation,
                    // which MessageBoxes answers with Yes.
                    Ui.Click(f, "btnSet");
                    vrlSelect("Kopia");
                    Ui.Click(vrlList, "btnRemove");
                });
                Assert.Contains("Czy na pewno chcesz usunąć wybrany widok?", vrlBoxes.Texts);
                // Save is called after the dialog has closed; the checks below read the rows from
                // the database.
                vrlGrid.Save();
            }

            ClE_View vrlMine = PrivateViews().Single(v => v.Name == "Mój");
            Assert.Equal(new[] { "Podstawowy", "Mój" }, PrivateViews().Select(v => v.Name));
            // The user's selected view row is polled until it points at Mój before the assert.
            WaitFor(() => new ClM_ViewUser(Cl_Connection.ConnectionString).SelectedViewLoad(0, 0, 0, 1).Single().ViewId == vrlMine.Id);
            Assert.Equal(vrlMine.Id, new ClM_ViewUser(Cl_Connection.ConnectionString).SelectedViewLoad(0, 0, 0, 1).Single().ViewId);
        }

        [Fact]
        public void ViewRemovedAddedAndRemovedAgain_LeavesTheViewsMenu()
        {
            TestDatabase.Create(Setup.Script);
            Cl_ProgramProperties.vrsUserId = 1;
            using (Form vrlHost = new Form())
            {
                Cl_ViewGrid vrlGrid = Grid(vrlHost);
                ClE_View vrlView = new ClE_View { Name = "Mój", TypeEnum = E_ViewType.Private };
                // Adding and removing the same view twice checks that the second removal also
                // takes its caption out of the views submenu.
                Container(vrlGrid).AddView(vrlView);
                Container(vrlGrid).RemoveView(vrlView);
                Container(vrlGrid).AddView(vrlView);
                Container(vrlGrid).RemoveView(vrlView);
                Assert.DoesNotContain("Mój", ((BarSubItem)MenuItem(vrlGrid, "mciViewsSub")).ItemLinks.Select(l => l.Item.Caption));
            }
        }

        [Fact]
        public void SavedLayouts_HoldNoPadding()
        {
            Cl_ViewGrid vrlGrid = new Cl_ViewGrid { MainView = new GridView { Name = "grvList" } };
            // Any zero byte in the layout data fails the test, for both a grid and a pivot grid
            // that were never shown.
            Assert.DoesNotContain((byte)0, vrlGrid.GetGridData());
            Assert.DoesNotContain((byte)0, new Cl_ViewPivotGrid { Name = "pgcSales" }.GetGridData());
        }

        [Fact]
        public void NewModuleView_SavedTwice_IsOneRow()
        {
            TestDatabase.Create(Setup.Script);
            ClM_ModuleView vrlManager = new ClM_ModuleView(Cl_Connection.ConnectionString);
            // ModuleViewSave is called twice on one entity whose Id was never set, and loading by
            // module id 3 must give a single row holding the second data.
            ClE_ModuleView vrlView = new ClE_ModuleView { ModuleId = 3, ParentName = "UC_Orders", GridControlName = "grcList", Name = "grvList", DefaultData = new byte[] { 1 } };
            vrlManager.ModuleViewSave(vrlView);
            vrlView.DefaultData = new byte[] { 2 };
            vrlManager.ModuleViewSave(vrlView);
            Assert.Equal(new byte[] { 2 }, vrlManager.ModuleViewLoad(0, 3, null, null, null).Single().DefaultData);
        }

        [Fact]
        public void LoadFailingInThread_IsShownAndEnablesTheGrid()
        {
            // The database is created without the setup script, and the threaded load is expected
            // to fail with a message naming sp_vwi_ControlLoad.
            TestDatabase.Create();
            using (Form vrlHost = new Form())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                Cl_ViewGrid vrlGrid = Grid(vrlHost, true);
                // Messages are pumped for up to about ten seconds so the error box from the load
                // can appear; one more DoEvents runs any pending work before the grid is checked
                // for being enabled.
                for (int i = 0; i < 100 && vrlBoxes.Texts.Count == 0; i++) { Application.DoEvents(); Thread.Sleep(100); }
                Application.DoEvents();
                Assert.Contains(vrlBoxes.Texts, t => t.Contains("sp_vwi_ControlLoad"));
                Assert.True(vrlGrid.Enabled);
            }
        }

        [Fact]
        public void ExportAndCopyList_WriteTheRows()
        {
            TestDatabase.Create(Setup.Script);
            // A unique file name in the temp folder, which FileDialogs.Answer supplies to the save
            // dialog opened by the export item.
            string vrlFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            using (Form vrlHost = new Form())
            {
                Cl_ViewGrid vrlGrid = Grid(vrlHost);
                FileDialogs.Answer(() => MenuItem(vrlGrid, "mciExportAsCsv").PerformClick(), vrlFile);
                MenuItem(vrlGrid, "mciCopyList").PerformClick();
                // Copy list puts the rows on the clipboard; b1 is the second cell of the only row.
                Assert.Contains("b1", Clipboard.GetText());
            }
            Assert.Contains("a1", File.ReadAllText(vrlFile));
            File.Delete(vrlFile);
        }
    }
}
