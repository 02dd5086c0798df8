/*
 * A DevExpress GridControl extended into a view control. Loading, saving and popup merging are
 * handed to a ClP_ViewControl presenter, and a Cl_ViewControlManager built on the same instance
 * supplies handle state. Layouts travel as byte arrays produced and consumed by a new
 * Cl_GridControlSaver on each call, for the main view or for any serializable view passed in.
 * ShowView opens a modal Frm_ViewGrid and reports whether it was accepted. IsViewControl gates the
 * SaveAfterChange setter, which hooks the sorting, column-width and column-position events of each
 * GridView to the presenter. Explicit interface members forward to the inherited control.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Presenter;
using elmeTia.Controls.ViewControl.Utilities;

#endregion

namespace elmeTia.Controls.ViewControl.View
{
		/// <summary>
		/// Most interface members are implemented explicitly and forward to the inherited Control
		/// or GridControl members, so code holding I_MainViewControl or I_ViewControl reaches the
		/// grid through those members.
		/// </summary>
		public class Cl_ViewGrid : GridControl, I_MainViewControl, I_ViewControl, I_AllowChangeProperties
		{
				#region Variables

				readonly ClP_ViewControl   vrcPresenter;
				readonly Cl_ViewControlManager vrcViewControlManager;
				/// <summary>
				/// Filled by the first GetViewsToSave call and reused afterwards, so views added to
				/// ViewCollection after that call are not included.
				/// </summary>
				Dictionary<string, ISupportXtraSerializer> vrcViewsToSave;
				bool vrcSaveAfterChange;
				/// <summary>
				/// Starts true; while it is false, assignments to SaveAfterChange are ignored.
				/// </summary>
				bool vrcIsViewControl = true;

				#endregion

				public Cl_ViewGrid()
				{
						// Matches the DefaultValue(true) on LoadInThread, which the designer does
						// not serialize when the value is true.
						LoadInThread = true;
						// Defaults are applied before the presenter and manager are created; both
						// receive this instance.
						Cl_AllowChangeGridPropertiesHelper.SetDefault(this, E_ControlType.Grid);
						vrcPresenter = new ClP_ViewControl(this);
						vrcViewControlManager = new Cl_ViewControlManager(this);
				}

				[Obsolete("1.0.1.5 - Należy korzystać z metody MergePopup().")]
				public void MergeBarManager(ISupportXtraSerializer vrpGridView, DevExpress.XtraBars.BarManager vrpBarManager)
				{
						vrcPresenter.MergeBarManager(vrpGridView, vrpBarManager);
				}

				/// <summary>
				/// params allows any number of popup menus, including none; all of them go to the
				/// presenter together with the given view.
				/// </summary>
				public void MergePopup(ISupportXtraSerializer vrpViewControl, params DevExpress.XtraBars.PopupMenu[] vrpPopupMenus)
				{
						vrcPresenter.MergePopupMenu(vrpViewControl, vrpPopupMenus);
				}

				public IDictionary<string, ISupportXtraSerializer> GetViewsToSave()
				{
						// The dictionary is assigned to the field only after the loop finishes. If
						// Add throws on two views with the same Name, or the cast fails for a view
						// that is not ISupportXtraSerializer, the cache stays null and the next
						// call tries again.
						if (vrcViewsToSave == null)
						{
								var vrlViews = new Dictionary<string, ISupportXtraSerializer>();

								for (var vrlIndex = 0; vrlIndex < ViewCollection.Count; vrlIndex++)
								{
										vrlViews.Add(ViewCollection[vrlIndex].Name, (ISupportXtraSerializer)ViewCollection[vrlIndex]);
								}

								vrcViewsToSave = vrlViews;
						}

						return vrcViewsToSave;
				}

				public byte[] GetGridData(ISupportXtraSerializer vrpGrid)
				{
						return new Cl_GridControlSaver().GetGridData(vrpGrid);
				}

				public byte[] GetGridData()
				{
						// Parameterless overloads work on MainView, which can differ from the
						// focused view returned by CurrentView.
						return new Cl_GridControlSaver().GetGridData(MainView);
				}

				public void RestoreViewControlData(ISupportXtraSerializer vrpGrid, byte[] vrpData)
				{
						new Cl_GridControlSaver().RestoreGridData(vrpGrid, vrpData);
				}

				public void RestoreGridData(byte[] vrpData)
				{
						new Cl_GridControlSaver().RestoreGridData(MainView, vrpData);
				}

				public bool ShowView(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad)
				{
						var vrlResult = false;

						// The using block disposes the form whether the dialog is accepted,
						// cancelled or throws.
						using (var vrlForm = new Frm_ViewGrid(vrpView, vrpGrid, vrpDefaultData, vrpCanEditRange, vrpDataToLoad))
						{
								// The same helper the constructor uses for defaults is given this
								// control and the form before the dialog is shown.
								Cl_AllowChangeGridPropertiesHelper.Rewrite(this, vrlForm);
								vrlForm.UseLoader = true;

								// Only DialogResult.OK counts as accepted; any other result
								// returns false.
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
						// FocusedView can be a detail view rather than MainView.
						get { return FocusedView; }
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
										// LoadData runs only on a run-time switch from false to
										// true once the manager reports a created handle. Design
										// mode, true to true, any switch to false, or a missing
										// handle just store the value.
										if (value && !vrcIsViewControl)
										{
												if (vrcViewControlManager.IsHandleCreated)
												{
														// The field is set before LoadData so the presenter
														// sees the new value.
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
								// With IsViewControl false the assignment is dropped and the
								// property keeps its old value, so IsViewControl must be true
								// before SaveAfterChange is set.
								if (vrcIsViewControl)
								{
										// In design mode only the flag is stored and no handlers
										// are attached.
										if (!Cl_Utilities.IsInDesignMode())
										{
												for (var vrlIndex = 0; vrlIndex < ViewCollection.Count; vrlIndex++)
												{
														// Views of other types are skipped, and only views
														// already in ViewCollection at this moment are
														// wired.
														if (ViewCollection[vrlIndex] is GridView)
														{
																// The handlers are taken off first, so setting true
																// twice still leaves one subscription each.
																if (value)
																{
																		(ViewCollection[vrlIndex] as GridView).EndSorting -= vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnWidthChanged -= vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnPositionChanged -= vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).EndSorting += vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnWidthChanged += vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnPositionChanged += vrcPresenter.GridChanged;
																}
																else
																{
																		(ViewCollection[vrlIndex] as GridView).EndSorting -= vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnWidthChanged -= vrcPresenter.GridChanged;
																		(ViewCollection[vrlIndex] as GridView).ColumnPositionChanged -= vrcPresenter.GridChanged;
																}
														}
												}
										}

										// Stored after wiring, and also in design mode.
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

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pokaż panel grupowania'")]
				[ DefaultValue(true)]
				public bool AllowChangeShowGroupPanel { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pokazuj zgrupowane kolumny'")]
				[ DefaultValue(true)]
				public bool AllowChangeShowGroupedColumns { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Rozwijaj wszystkie wiersze'")]
				[ DefaultValue(true)]
				public bool AllowChangeAutoExpandAllRows { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Zmiana kolejności kolumn'")]
				[ DefaultValue(true)]
				public bool AllowChangeAllowColumnMoving { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pokazuj wiersz AutoFiltrowania'")]
				[ DefaultValue(true)]
				public bool AllowChangeShowAutoFilterRow { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pozwalaj na sortowanie'")]
				[ DefaultValue(true)]
				public bool AllowChangeAllowSort { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Pokaż stopkę'")]
				[ DefaultValue(true)]
				public bool AllowChangeShowFooter { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Zmień menu stopki'")]
				[ DefaultValue(true)]
				public bool AllowChangeFooterMenu { get; set; }

				[ Category("elmeTia - ViewControl"), Browsable(true)]
				[ Description("Pozwalaj zmieniać opcję 'Auto szerokość kolumn'")]
				[ DefaultValue(true)]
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
				/// Control.Invoke runs the delegate on the thread that owns the control's handle
				/// and returns its result.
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
				/// Each export forwards to the GridControl method with the caller's stream.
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
