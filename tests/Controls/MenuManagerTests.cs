/*
 * Starts the main form against a test database whose menu modules are inserted with
 * sp_men_ModuleSave, then checks the menu, panels and history built from them. Modules form a tree
 * by parent id, and md_control holds the panel type a module opens. The tests use type 0 for a
 * group, 1 for a module and 2 for a submodule. Start saves a config with the test connection
 * string so the form connects when shown, then deletes the config file. The tests cover the
 * default module opening at start, switching panels with merged bars, title and back/forward
 * history, release of a replaced panel without history, and dragging a submodule to save a
 * per-user order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using elmeTia.Controls;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Controls.FormManager.View;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class MenuManagerTests
    {
        /// <summary>
        /// A minimal panel with its own BarManager and a "ToolsTop" bar whose single button is
        /// captioned "Akcja " plus the runtime type name, so a merged bar shows which panel it came
        /// from.
        /// </summary>
        public class PanelA : UC_Panel, I_Panel
        {
            private readonly BarManager vrcBarManager = new BarManager();
            public PanelA()
            {
                Bar vrlBar = new Bar { BarName = "ToolsTop" };
                vrcBarManager.Bars.Add(vrlBar);
                vrlBar.ItemLinks.Add(new BarButtonItem(vrcBarManager, "Akcja " + GetType().Name));
                // The manager is attached to the panel only after its bar and button exist.
                vrcBarManager.Form = this;
            }
            public void Export() { }
            public BarManager GetBarManager() { return vrcBarManager; }
            public XElement GetModuleFilters() { return null; }
            public XElement GetModuleLayout() { return null; }
            public int GetRecordsNumber() { return 0; }
            public void RefreshPanel() { }
            public GroupControl GetFiltersGroup() { return null; }
        }

        /// <summary>
        /// A separate type only, so a second module can open a distinguishable panel whose button
        /// reads "Akcja PanelB".
        /// </summary>
        public class PanelB : PanelA { }

        /// <summary>
        /// Supplies a common object whose licence is already set and a single test licence, so the
        /// form starts past the licence check.
        /// </summary>
        private class Presenter : ClP_MainBaseForm
        {
            public Presenter(I_MainBaseForm vrpView) : base(vrpView) { }
            public override I_Common GetCommonObject() { return Setup.Common(); }
            public override IEnumerable<I_LicenseDetails> GetLicenses() { return new[] { new Cl_TestLicense() }; }
        }

        /// <summary>
        /// Exposes protected designer fields of the main form so tests can reach the menu bar, both
        /// nav bars and the Previous button.
        /// </summary>
        private class MainForm : Frm_MainBaseForm
        {
            protected override ClP_MainBaseForm CreatePresenter() { return new Presenter(this); }
            public Bar Menu { get { return barMainMenu; } }
            public NavBarControl Side { get { return navMain; } }
            public NavBarControl Flyout { get { return navExpanded; } }
            public BarButtonItem Previous { get { return mciPrevious; } }
        }

        /// <summary>Adds a module row through sp_men_ModuleSave and returns its id.</summary>
        private static int AddModule(string vrpName, short vrpType, int vrpParentId, Type vrpControl = null)
        {
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand("sp_men_ModuleSave", vrlConnection) { CommandType = CommandType.StoredProcedure })
            {
                // @md_id is input-output: 0 goes in and the procedure's new id is read back after
                // ExecuteNonQuery.
                vrlCommand.Parameters.Add("@md_id", SqlDbType.Int).Direction = ParameterDirection.InputOutput;
                vrlCommand.Parameters["@md_id"].Value = 0;
                vrlCommand.Parameters.AddWithValue("@md_name", vrpName);
                vrlCommand.Parameters.AddWithValue("@md_type", vrpType);
                // Groups get an empty control name; otherwise the assembly-qualified type name
                // identifies the panel to create.
                vrlCommand.Parameters.AddWithValue("@md_control", vrpControl == null ? "" : vrpControl.AssemblyQualifiedName);
                // Program id 7 matches Cl_TestLicense.ProgramId.
                vrlCommand.Parameters.AddWithValue("@md_pr_id", 7);
                // Parent id 0 marks a top-level group.
                vrlCommand.Parameters.AddWithValue("@parentid", vrpParentId);
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
                return (int)vrlCommand.Parameters["@md_id"].Value;
            }
        }

        /// <summary>Shows the main form as the program does: config -> connection, licence already set, menu.</summary>
        private static MainForm Start(bool vrpEditableMenu, bool vrpRememberHistory = true)
        {
            Cl_Config vrlConfig = new Cl_Config { ProgramVersion = "1.0", ConnectionString = Cl_Connection.ConnectionString };
            // The config must be on disk before Show, when the form reads it to connect.
            vrlConfig.Save();
            MainForm vrlForm = new MainForm { EditableMenu = vrpEditableMenu, RememberHistory = vrpRememberHistory };
            vrlForm.Show();
            // Deleted right after the form is shown, so no config file is left for later tests.
            File.Delete(vrlConfig.ConfigPath);
            return vrlForm;
        }

        [Fact]
        public void ModuleClick_OpensPanelWithMergedBarsTitleAndHistory()
        {
            TestDatabase.Create(Setup.Script);
            int vrlGroup = AddModule("Sprzedaż", 0, 0);
            int vrlOrders = AddModule("Zamówienia", 1, vrlGroup, typeof(PanelA));
            AddModule("Faktury", 1, vrlGroup, typeof(PanelB));
            // Marks "Zamówienia" as the default module, so it opens when the form starts.
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand("UPDATE tb_men_ModuleOrder SET mo_default = 1 WHERE mo_md_id = @id", vrlConnection))
            {
                vrlCommand.Parameters.AddWithValue("@id", vrlOrders);
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
            }

            using (MainForm vrlForm = Start(false))
            {
                Assert.Equal("Sprzedaż", vrlForm.Side.Groups.Single().Caption);
                // Modules appear in the group in the order they were added.
                Assert.Equal(new[] { "Zamówienia", "Faktury" }, vrlForm.Side.Groups[0].ItemLinks.Select(l => l.Item.Caption));
                // The group's toolbar submenu is the last link on the main menu bar.
                BarSubItem vrlToolbarGroup = (BarSubItem)vrlForm.Menu.ItemLinks.Last().Item;
                Assert.Equal("Sprzedaż", vrlToolbarGroup.Caption);
                // the default module is open at start
                UC_Panel vrlFirst = (UC_Panel)vrlForm.MainPanel.Controls[0];
                Assert.IsType<PanelA>(vrlFirst);

                // Opening "Faktury" replaces the panel, so the main panel holds a single control
                // afterwards.
                vrlToolbarGroup.ItemLinks.Single(l => l.Item.Caption == "Faktury").Item.PerformClick();
                Assert.IsType<PanelB>(vrlForm.MainPanel.Controls.Cast<Control>().Single());
                // The title is built from program name, version and the open module's caption.
                Assert.Equal("Test 1.0 - Faktury", vrlForm.Text);
                // The panel's bar button is found among tool strip items inside the form's bar
                // dock controls, so the panel's bar was merged into the form.
                Assert.Contains("Akcja PanelB", vrlForm.Controls.OfType<BarDockControl>().SelectMany(d => d.Controls.OfType<ToolStrip>()).SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text));
                // History now holds two panels, so Previous is available.
                Assert.True(vrlForm.Previous.Enabled);

                vrlForm.PanelManager.ShowPrevious();
                // Going back shows the very same first panel instance, which was kept instead of
                // rebuilt.
                Assert.Same(vrlFirst, vrlForm.MainPanel.Controls[0]);
                Assert.Equal("Test 1.0 - Zamówienia", vrlForm.Text);
                Assert.Equal(E_PositionInHistory.First, vrlForm.PanelManager.GetPositionInHistory());
                vrlForm.PanelManager.ShowNext();
                Assert.IsType<PanelB>(vrlForm.MainPanel.Controls[0]);
            }
        }

        [Fact]
        public void WithoutHistory_ReplacedPanelIsReleased()
        {
            TestDatabase.Create(Setup.Script);
            int vrlGroup = AddModule("Sprzedaż", 0, 0);
            AddModule("Zamówienia", 1, vrlGroup, typeof(PanelA));
            AddModule("Faktury", 1, vrlGroup, typeof(PanelB));

            using (MainForm vrlForm = Start(false, false))
            {
                // No module is marked default here, so the first click opens "Zamówienia".
                BarSubItem vrlToolbarGroup = (BarSubItem)vrlForm.Menu.ItemLinks.Last().Item;
                vrlToolbarGroup.ItemLinks.Single(l => l.Item.Caption == "Zamówienia").Item.PerformClick();
                UC_Panel vrlFirst = (UC_Panel)vrlForm.MainPanel.Controls[0];
                vrlToolbarGroup.ItemLinks.Single(l => l.Item.Caption == "Faktury").Item.PerformClick();
                Assert.IsType<PanelB>(vrlForm.MainPanel.Controls.Cast<Control>().Single());
                // With RememberHistory off, the replaced panel is disposed rather than kept.
                Assert.True(vrlFirst.IsDisposed);
            }
        }

        [Fact]
        public void EditableMenu_DraggingSubmodule_SavesOrderForTheUser()
        {
            TestDatabase.Create(Setup.Script);
            int vrlModule = AddModule("Zamówienia", 1, AddModule("Sprzedaż", 0, 0));
            // Four submodules under one module; "H" is made unavailable below.
            foreach (string vrlName in new[] { "S1", "H", "S2", "S3" }) AddModule(vrlName, 2, vrlModule, typeof(PanelA));
            // H is not available, so the flyout shows S1, S2, S3 only.
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand("UPDATE tb_men_ModuleOrder SET mo_avaliable = 0 WHERE mo_md_id = (SELECT md_id FROM tb_men_Module WHERE md_name = 'H')", vrlConnection))
            {
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
            }
            // The saved order is stored for user 1.
            Cl_ProgramProperties.vrsUserId = 1;

            using (MainForm vrlForm = Start(true))
            {
                NavBarGroup vrlFlyout = vrlForm.Flyout.Groups.Single();
                // The group is expanded so its links are laid out and can be hit-tested.
                vrlFlyout.Expanded = true;
                NavBarItemLink vrlS1 = vrlFlyout.ItemLinks[0], vrlS3 = vrlFlyout.ItemLinks[2];
                // Scans y from 0 to 199 and keeps the lowest point still over S3, so the drop
                // lands at its bottom edge.
                int vrlY = Enumerable.Range(0, 200).Last(y => vrlForm.Flyout.CalcHitInfo(new Point(5, y)).Link == vrlS3);
                Point vrlDrop = vrlForm.Flyout.PointToScreen(new Point(5, vrlY));
                // Calls the protected OnDragDrop directly with S1 as the dragged data at S3's
                // screen point, a drop without a real mouse.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vrlForm.Flyout,
                    new object[] { new DragEventArgs(new DataObject(vrlS1), 0, vrlDrop.X, vrlDrop.Y, DragDropEffects.Move, DragDropEffects.Move) });
            }

            // Builds a fresh menu manager for a given user and lists the available submodule names
            // of the first module.
            Func<int, IEnumerable<string>> vrlOrder = vrpUser => new Cl_MenuManager(Setup.Common(), false, vrpUser).Groups[0].Modules[0].Submodules.Where(s => s.Submodule.Available).Select(s => s.Submodule.Name);
            // Dropping S1 on S3 moves it after S3 for user 1, while user 2 still sees the stored
            // order.
            Assert.Equal(new[] { "S2", "S3", "S1" }, vrlOrder(1));
            Assert.Equal(new[] { "S1", "S2", "S3" }, vrlOrder(2));
        }
    }
}
