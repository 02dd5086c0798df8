/*
 * A DevExpress PivotGridControl turned into a view control the same way as the plain grid. A
 * ClP_ViewControl presenter and a Cl_ViewControlManager, both built on this instance, handle
 * loading, saving and popup merging. Layouts travel as byte arrays through a new Cl_PivotGridSaver
 * on each call. The pivot grid is its own single view, so GetViewsToSave, CurrentView and the
 * parameterless save and restore calls all target this control. IsViewControl gates
 * SaveAfterChange, which connects the GridLayout event to the presenter. AllowChange properties
 * for options the pivot grid lacks are hidden from the designer.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPivotGrid;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Presenter;
using elmeTia.Controls.ViewControl.Utilities;
using DevExpress.XtraBars;

#endregion

namespace elmeTia.Controls.ViewControl.View
{
		public class Cl_ViewPivotGrid : PivotGridControl, I_MainViewControl, I_ViewControl, I_AllowChangeProperties
		{
				#region Variables

				readonly ClP_ViewControl vrcPresenter;
				readonly Cl_ViewControlManager vrcViewControlManager;
				bool vrcSaveAfterChange;
				/// <summary>
				/// Starts true; while it is false, assignments to SaveAfterChange are ignored.
				/// </summary>
				bool vrcIsViewControl = true;

				#endregion

				public Cl_ViewPivotGrid()
				{
						// Matches the DefaultValue(true) on LoadInThread.
						LoadInThread = true;
						// Defaults are applied with the PivotGrid control type before the
						// presenter and manager receive this instance.
						Cl_AllowChangeGridPropertiesHelper.SetDefault(this, E_ControlType.PivotGrid);
						vrcPresenter = new ClP_ViewControl(this);
						vrcViewControlManager = new Cl_ViewControlManager(this);
				}

				[Obsolete("1.0.1.5 - Należy korzystać z metody MergePopup().")]
				public void MergeBarManager(ISupportXtraSerializer vrpGridView, DevExpress.XtraBars.BarManager vrpBarManager)
				{
						vrcPresenter.MergeBarManager(vrpGridView, vrpBarManager);
				}

				/// <summary>
				/// Any number of popup menus, including none, is passed to the presenter with the
				/// given view.
				/// </summary>
				public void MergePopup(ISupportXtraSerializer vrpViewControl, params PopupMenu[] vrpPopupMenus)
				{
						vrcPresenter.MergePopupMenu(vrpViewControl, vrpPopupMenus);
				}

				public IDictionary<string, ISupportXtraSerializer> GetViewsToSave()
				{
						// A new one-entry dictionary is built on every call and nothing is cached,
						// keyed by this control's Name and holding the control itself.
						var vrlViews = new Dictionary<string, ISupportXtraSerializer>();

						vrlViews.Add(this.Name, this);

						return vrlViews;
				}

				public byte[] GetGridData(ISupportXtraSerializer vrpGrid)
				{
						return new Cl_PivotGridSaver().GetGridData(vrpGrid);
				}

				public byte[] GetGridData()
				{
						// The control serializes itself, since it has no separate views.
						return new Cl_PivotGridSaver().GetGridData(this);
				}

				public void RestoreGridData(byte[] vrpData)
				{
						new Cl_PivotGridSaver().RestoreGridData(this, vrpData);
				}

				public void RestoreViewControlData(ISupportXtraSerializer vrpGrid, byte[] vrpData)
				{
						new Cl_PivotGridSaver().RestoreGridData(vrpGrid, vrpData);
				}

				public bool ShowView(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad)
				{
						var vrlResult = false;

						// The using block disposes the form on every outcome.
						using (var vrlForm = new Frm_ViewPivotGrid(vrpView, vrpGrid, vrpDefaultData, vrpCanEditRange, vrpDataToLoad))
						{
								// The same helper the constructor uses is given this control and
								// the form before the dialog opens.
								Cl_AllowChangeGridPropertiesHelper.Rewrite(this, vrlForm);
								vrlForm.UseLoader = true;

								// Only DialogResult.OK returns true.
								if (vrlForm.ShowDialog() == DialogResult.OK)
								{
										vrlResult = true;
								}
						}

						return vrlResult;
				}

				public void Save()
				{
						vrcPresenter.Save();
				}

				#region ISupportXtraSerializer Members

				public ISupportXtraSerializer CurrentView
				{
						// Always this control, so it matches the target of the parameterless
						// GetGridData and RestoreGridData.
						get { return this; }
				}

				#endregion

				#region I_ViewControl Members

				public ClP_ViewControl Presenter
				{
						get { return vrcPresenter; }
				}

				public Cl_ViewControlManager ViewControlManager
				{
						get { return vrcViewControlManager; }
				}

				
				[ Category("elmeTia"), Browsable(true)]
				[ Description("ID programu, musi być ustawione")]
				public int ProgramId { get; set; }

				public bool IsControlDisposed { get; set; }

				[ Category("elmeTia"), Browsable(true)]
				[ Description("Określa czy dany grid jest gridem z widokami - jeśli nie to będzie zachowywał się jak zwykły Grid")]
				[ DefaultValue(true)]
				public bool IsViewControl
				{
						get { return vrcIsViewControl; }
						set
						{
								if (!Cl_Utilities.IsInDesignMode())
								{
										// Only a run-time switch from false to true with a created
										// handle, as reported by the manager, triggers LoadData;
										// all other cases just store the value.
										if (value && !vrcIsViewControl)
										{
												if (vrcViewControlManager.IsHandleCreated)
												{
														// The field is set before LoadData so the presenter
														// sees true.
														vrcIsViewControl = value;
														vrcPresenter.LoadData();
														return;
												}
										}
								}

								vrcIsViewControl = value;
						}
				}

				[ Category("elmeTia"), Browsable(true)]
				[ Description("Określa, czy zmiany mają się zapisywać przy każdej zmianie wariantu. Zmniejsza responsywność, ale zapisuje zmiany w UC dodanych do Navireo (np do towaru)")]
				[ DefaultValue(false)]
				public bool SaveAfterChange
				{
						get { return vrcSaveAfterChange; }
						set
						{
								// With IsViewControl false the assignment is dropped, so
								// IsViewControl must be true first.
								if (vrcIsViewControl)
								{
										if (!Cl_Utilities.IsInDesignMode())
										{
												// A single GridLayout subscription stands in for the
												// three GridView events used by the plain grid.
												if (value)
												{
														// The handler is taken off first, so setting true
														// more than once still leaves one subscription.
														GridLayout -= vrcPresenter.GridChanged;
														GridLayout += vrcPresenter.GridChanged;
												}
												else
												{
														// Removing a handler that was never added leaves the
														// event unchanged.
														GridLayout -= vrcPresenter.GridChanged;
												}
										}

										// Stored after wiring, and also in design mode, where no
										// handler is attached.
										vrcSaveAfterChange = value;
								}
						}
				}

				[ Category("elmeTia"), Browsable(true)]
				[ Description("Określa czy dane będą ładowane w wątku (większa responsywność)")]
				[ DefaultValue(true)]
				public bool LoadInThread { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pokaż menu kolumn'")]
				[ DefaultValue(true)]
				public bool AllowChangeShowColumnMenu { get; set; }

				/// <summary>
				/// Hidden from the property grid, with a designer default of false, like the other
				/// options marked unavailable for PivotGridControl.
				/// </summary>
				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Pokaż panel grupowania' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeShowGroupPanel { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Pokazuj zgrupowane kolumny' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeShowGroupedColumns { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Rozwijaj wszystkie wiersze' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeAutoExpandAllRows { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Zmiana kolejności kolumn'")]
				[ DefaultValue(true)]
				public bool AllowChangeAllowColumnMoving { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Pokazuj wiersz AutoFiltrowania' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeShowAutoFilterRow { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pozwalaj na sortowanie'")]
				[ DefaultValue(true)]
				public bool AllowChangeAllowSort { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Pokaż stopkę' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeShowFooter { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Zmień menu stopki' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeFooterMenu { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(false)]
				[ Description("Pozwalaj zmieniać opcję 'Auto szerokość kolumn' - Niedostępne dla PivotGridControl")]
				[ DefaultValue(false)]
				public bool AllowChangeCheckColumnsAutoWidth { get; set; }

				[ Browsable(false)]
				public bool IsRestored { get; set; }

				[ Browsable(false)]
				public bool SaveAs { get; set; }

				/// <summary>
				/// Reachable only through an I_ViewControl reference.
				/// </summary>
				int I_ViewControl.ModuleId { get; set; }

				Point I_MainViewControl.Location
				{
						get { return Location; }
				}

				Size I_MainViewControl.Size
				{
						get { return Size; }
				}

				event EventHandler I_MainViewControl.ParentChanged
				{
						add { ParentChanged += value; }
						remove { ParentChanged -= value; }
				}

				event EventHandler I_MainViewControl.SizeChanged
				{
						add { SizeChanged += value; }
						remove { SizeChanged -= value; }
				}

				event EventHandler I_MainViewControl.HandleCreated
				{
						add { HandleCreated += value; }
						remove { HandleCreated -= value; }
				}

				event EventHandler I_MainViewControl.HandleDestroyed
				{
						add { HandleDestroyed += value; }
						remove { HandleDestroyed -= value; }
				}

				event MouseEventHandler I_MainViewControl.MouseUp
				{
						add { MouseUp += value; }
						remove { MouseUp -= value; }
				}

				Control I_MainViewControl.Parent
				{
						get { return Parent; }
				}

				bool I_ViewControl.Enabled
				{
						get { return Enabled; }
						set { Enabled = value; }
				}

				/// <summary>
				/// Control.Invoke runs the delegate on the thread that owns the handle and returns
				/// its result.
				/// </summary>
				object I_ViewControl.Invoke(Delegate vrpMethod)
				{
						return Invoke(vrpMethod);
				}

				string I_ViewControl.Name
				{
						get { return Name; }
				}

				/// <summary>
				/// Each export forwards to the PivotGridControl method with the caller's stream.
				/// </summary>
				void I_ViewControl.ExportToPdf(Stream vrpStream)
				{
						ExportToPdf(vrpStream);
				}

				void I_ViewControl.ExportToCsv(Stream vrpStream)
				{
						ExportToCsv(vrpStream);
				}

				void I_ViewControl.ExportToRtf(Stream vrpStream)
				{
						ExportToRtf(vrpStream);
				}

				void I_ViewControl.ExportToText(Stream vrpStream)
				{
						ExportToText(vrpStream);
				}

				void I_ViewControl.ExportToXls(Stream vrpStream)
				{
						ExportToXls(vrpStream);
				}

				#endregion
		}
}
