/*
 * Base dialog form that ties a presenter, a validation provider and a control blocker to a Save
 * and Cancel button pair. On Load it initializes controls, loads data sources through the
 * presenter, directly or through Cl_Loader, and then builds the error provider from
 * CreateValidation. Save validates, lets the presenter confirm and save, then sets DialogResult
 * OK, and closing asks the presenter whether the form may close. A form-wide block is recorded in
 * vrcIsBlocked and overrides later per-control block calls, while the cancel button is kept
 * usable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.Utilities;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Controls.Loader.Utilities;
using elmeTia.Utilities;
using DevExpress.XtraTab;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.Properties;

namespace elmeTia.Controls.BaseForms.View {
	public partial class Frm_BaseForm : XtraForm, I_BaseForm, I_DialogWindow {
		/// <summary>
		/// Set through Presenter or created lazily by LoadDataSources; may stay null if loading
		/// fails.
		/// </summary>
		protected ClP_BaseForm vrcPresenter;
		protected Cl_ControlsBlocker vrcBlocker = new Cl_ControlsBlocker();
		/// <summary>
		/// True after BlockAllControls(true); makes the per-control block overloads ignore calls
		/// unless told otherwise.
		/// </summary>
		private Boolean vrcIsBlocked = false;
		protected Cl_Loader vrcLoader;
		/// <summary>
		/// Stays null unless a subclass overrides CreateValidation, in which case CheckErrors
		/// reports no errors.
		/// </summary>
		private I_ErrorProvider<Control> vrcErrorProvider;

		//Konstruktor klasy
		protected Frm_BaseForm() {
			InitializeComponent();
			// Data sources go through Cl_Loader by default; subclasses can turn this off before
			// Load.
			this.UseLoader = true;
		}

		//Metoda do ładowania słowników
		protected virtual void LoadDataSources() {
			// An assigned Presenter is kept; CreatePresenter is only called when none exists, and
			// its base version throws, so subclasses must override it or assign Presenter before
			// Load.
			if(vrcPresenter == null) {
				this.vrcPresenter = CreatePresenter();
			}

			if(vrcPresenter != null) {
				vrcPresenter.LoadDataSources();
			}
		}

		//Metoda szuka pierwszego komponentu na tej lokacji (w kolejności TabOrder) i podnosi na niego focus
		protected virtual void SelectControlWithMinTabOrder(IEnumerable<Control> vrpControls) {
			// Only editors and buttons can take the initial focus; containers and labels are
			// skipped.
			var childControls = vrpControls.Where(t => t is BaseEdit || t is BaseButton);
			// On an empty sequence the predicate never runs, so Min does not throw and nothing is
			// selected; on equal TabIndex values the first in enumeration order wins.
			var vrlControl = childControls.FirstOrDefault(c => c.TabIndex == childControls.Min(cc => cc.TabIndex));
			if(vrlControl != null)
				vrlControl.Select();
		}

		//Method do pobierama rekurencyjnego controlek 
		protected IEnumerable<Control> GetChildControls(IEnumerable<Control> vrpControls) {
			foreach(Control vrlControl in vrpControls) {
				// Editors are treated as leaves even when they contain inner controls, so only
				// leaf controls and editors are yielded, never their containers.
				if(vrlControl.HasChildren && !(vrlControl is BaseEdit))
					foreach(Control vrlChild in GetChildControls(vrlControl.Controls.Cast<Control>()))
						yield return vrlChild;
				else
					yield return vrlControl;
			}
		}

		//Metoda do inicjalizacji kontrolećk
		protected virtual void InitControls() {
			// The result is lazy and is enumerated twice, once for initialization and once for
			// focus.
			var vrlControls = GetChildControls(base.Controls.Cast<Control>());
			this.InitControls(vrlControls);
			this.SelectControlWithMinTabOrder(vrlControls);
		}

		//Metoda decydująca czy można zamknąć forme lub nie
		protected virtual Boolean OnClosing() {
			// The presenter is created during load or assigned through Presenter; a form whose
			// load failed has none and closes freely.
			return this.vrcPresenter == null || this.vrcPresenter.OnClosing();
		}

		//Metoda zamknięcia okna
		protected virtual void OnClosed() {
			// Runs from FormClosing after OnClosing allowed the close, before the form is actually
			// closed.
			if(this.vrcPresenter != null)
				this.vrcPresenter.OnClosed();
		}

		/// <summary>
		/// Depth-first: true if this control or any descendant is listed by the error provider.
		/// Requires vrcErrorProvider to be set.
		/// </summary>
		private Boolean HasControlsError(Control.ControlCollection vrpControlCollection) {
			foreach(Control vrlControl in vrpControlCollection) {
				if(vrcErrorProvider.GetAllControlsWithErrors().Any(c => c == vrlControl) ||
					vrlControl.HasChildren && this.HasControlsError(vrlControl.Controls)) {
					return true;
				}
			}

			return false;
		}

		private Boolean HasControlsWarning(Control.ControlCollection vrpControlCollection) {
			foreach(Control vrlControl in vrpControlCollection) {
				if(vrcErrorProvider.GetAllControlsWithWarnings().Any(c => c == vrlControl) ||
					vrlControl.HasChildren && this.HasControlsWarning(vrlControl.Controls)) {
					return true;
				}
			}

			return false;
		}

		private void SwitchTabPageOnError(Control.ControlCollection vrpControlCollection) {
			foreach(Control vrlControl in vrpControlCollection) {
				Boolean vrlHasError = false;
				if(vrlControl is XtraTabControl) {

					vrlHasError = this.HasControlsError((vrlControl as XtraTabControl).SelectedTabPage.Controls);
					// Tab pages are only switched when the current page has no error, or has an
					// error but no warning; within each loop a later matching page replaces an
					// earlier one, and the warning loop runs after the error loop.
					if(!vrlHasError || !this.HasControlsWarning((vrlControl as XtraTabControl).SelectedTabPage.Controls)) {
						foreach(XtraTabPage vrlErrorTabPage in (vrlControl as XtraTabControl).TabPages) {
							if(this.HasControlsError(vrlErrorTabPage.Controls)) {
								(vrlControl as XtraTabControl).SelectedTabPage = vrlErrorTabPage;
							}
						}

						foreach(XtraTabPage vrlWarningTabPage in (vrlControl as XtraTabControl).TabPages) {
							if(this.HasControlsWarning(vrlWarningTabPage.Controls)) {
								(vrlControl as XtraTabControl).SelectedTabPage = vrlWarningTabPage;
							}
						}
					}
				}

				// Recurses into all children so nested tab controls are handled too.
				if(vrlControl.HasChildren) {
					this.SwitchTabPageOnError(vrlControl.Controls);
				}
			}
		}

		//Metoda do sprawdzania kontrolek
		protected virtual Boolean CheckErrors() {
			if(this.vrcErrorProvider != null) {
				// True means at least one error or warning was found.
				Boolean vrlHasErrors = this.vrcErrorProvider.CheckErrors();
				if(vrlHasErrors) {
					SwitchTabPageOnError(base.Controls);
					// If only warnings exist and the user agrees, the save goes ahead. Example:
					// one warning, no errors, user answers yes, result false; any error keeps the
					// result true.
					if(!this.vrcErrorProvider.GetAllControlsWithErrors().Any() && Cl_Message.Messages.Question("Zapisać pomimo ostrzeżeń?", E_WhitespaceCharacterType.Line))
						vrlHasErrors = false;
				}

				return vrlHasErrors;
			} else {
				return false;
			}
		}

		//Metoda pytająca się o wyraźenie zgody co do zapisu formatki. W przypadku nie wystąpienia 
		//bloków w kontrolkach na danej formatce metoda zwraca true, w przecinym wypadku false.
		protected virtual Boolean OnSaving() {
			// The presenter is consulted only when validation passes.
			return !this.CheckErrors() && this.vrcPresenter.OnSaving();
		}

		//Metoda zapisu danych na formatce
		protected virtual void Save() {
			vrcPresenter.Save();
			// Setting DialogResult on a modal form closes it, which raises FormClosing and so asks
			// the presenter again through OnClosing.
			base.DialogResult = DialogResult.OK;
		}

		//Zdarzenie następujące po załadowaniu formatki
		protected virtual void OnFormLoad() {
			// IsLoading is true only while this method runs, including when an exception is
			// caught.
			IsLoading = true;
			if(!this.DesignMode) {
				try {
					// Controls are initialized before data sources are loaded, so DateEdit
					// defaults are set first.
					this.InitControls();

					if(UseLoader) {
						vrcLoader = new Cl_Loader(loader => this.LoadDataSources());
						vrcLoader.Execute();
					} else {
						LoadDataSources();
					}

					// Validation is created last; if an earlier step throws, the error is shown as
					// a message and vrcErrorProvider stays null.
					vrcErrorProvider = this.CreateValidation();
				} catch(Exception e) {
					Cl_Message.Messages.Error(e.Message, E_WhitespaceCharacterType.None);
				}
			}
			IsLoading = false;
		}

		//Metoda do tworzenia walidacji
		protected virtual I_ErrorProvider<Control> CreateValidation() {
			return null;
		}

		//Metoda do aktualizacji zdefiniowanej kontrolki w osobnym wątku
		protected void UpdateControlInThread(Control vrpControl, Action vrpAction) {
			// Invoke is synchronous, so the action has completed on the control's thread when this
			// returns.
			if(vrpControl.InvokeRequired) {
				vrpControl.Invoke(new MethodInvoker(() => vrpAction.Invoke()));
			} else {
				vrpAction.Invoke();
			}
		}

		#region Zdarzenia

		//Zdarzenie załadowania formatki
		private void Frm_BaseForm_Load(object sender, EventArgs e) {
			this.OnFormLoad();
		}

		//Zdarzenie blokowania zamknięcia formatki bez wymaganych danych
		private void Frm_BaseForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Returning false from OnClosing cancels the close, for the Cancel button as well as
			// the window close button.
			if(!OnClosing()) {
				e.Cancel = true;
			} else {
				OnClosed();
			}
		}

		//Zdarzenie zapisu formatki
		private void btnSave_Click(object sender, EventArgs e) {
			if(this.OnSaving()) {
				this.Save();
			}
		}
		#endregion

		//Metoda do zmiany rodzaju przycisków na formatce
		public void ChangeButtonsMode(E_ButtonsMode vrpButtonsMode) {
			// Only SaveAndCancel and CloseOnly change the save button's visibility; the other
			// modes only relabel it, so a hidden save button stays hidden.
			switch(vrpButtonsMode) {
				case E_ButtonsMode.SaveAndCancel:
					this.UpdateControlInThread(this.btnSave, () => btnSave.Visible = true);
					this.UpdateControlInThread(this.btnCancel, () => btnCancel.Text = BaseFormsResources.Cancel);
					break;
				case E_ButtonsMode.CloseOnly:
					this.UpdateControlInThread(this.btnSave, () => btnSave.Visible = false);
					this.UpdateControlInThread(this.btnCancel, () => btnCancel.Text = BaseFormsResources.Close);
					break;
				case E_ButtonsMode.OkAndCancel:
					this.UpdateControlInThread(this.btnSave, () => btnSave.Text = BaseFormsResources.Ok);
					this.UpdateControlInThread(this.btnCancel, () => btnCancel.Text = BaseFormsResources.Cancel);
					break;
				case E_ButtonsMode.ChooseAndCancel:
					this.UpdateControlInThread(this.btnSave, () => btnSave.Text = BaseFormsResources.Choose);
					this.UpdateControlInThread(this.btnCancel, () => btnCancel.Text = BaseFormsResources.Cancel);
					break;
				case E_ButtonsMode.ChooseAndClose:
					this.UpdateControlInThread(this.btnSave, () => btnSave.Text = BaseFormsResources.Choose);
					this.UpdateControlInThread(this.btnCancel, () => btnCancel.Text = BaseFormsResources.Close);
					break;
				default:
					// Reached for enum values not listed above.
					throw new ArgumentException("Nierprawidłowy typ obiektu.");
			}
		}

		//Metoda blokująca całe okno
		public virtual void BlockAllControls() {
			BlockAllControls(true);
		}

		public virtual void UnblockAllControls() {
			BlockAllControls(false);
		}

		public virtual void BlockAllControls(Boolean vrpBlock) {
			// Blocks every control, then unblocks the cancel button so the user can still close
			// the form; that call passes the block check because it targets btnCancel.
			this.vrcBlocker.BlockControls(base.Controls, vrpBlock);
			this.UnblockControl(btnCancel);
			// Set after the blocker calls, so the flag does not interfere with unblocking the
			// cancel button.
			vrcIsBlocked = vrpBlock;

			// Blocked forms show only a Close button; unblocking restores Save and Cancel.
			if(vrpBlock) {
				this.ChangeButtonsMode(E_ButtonsMode.CloseOnly);
			} else {
				this.ChangeButtonsMode(E_ButtonsMode.SaveAndCancel);
			}
		}

		protected void BlockControl(Control vrpControl) {
			this.BlockControl(vrpControl, true, false);
		}

		protected void UnblockControl(Control vrpControl) {
			this.BlockControl(vrpControl, false, false);
		}

		protected void BlockControls(Control.ControlCollection vrpControls) {
			this.BlockControls(vrpControls, true, false);
		}

		protected void UnblockControls(Control.ControlCollection vrpControls) {
			// Calls the blocker directly, so unlike BlockControls this works even while the whole
			// form is blocked.
			this.vrcBlocker.BlockControls(vrpControls, false);
		}

		protected virtual void BlockControl(Control vrpControl, Boolean vrpBlock, Boolean vrpIgnoreIfBlocked) {
			// Example: after BlockAllControls(), BlockControl(txt, false) does nothing, while
			// BlockControl(txt, false, true) unblocks txt.
			if(vrpIgnoreIfBlocked || !vrcIsBlocked || vrpControl == btnCancel)
				vrcBlocker.BlockControl(vrpControl, vrpBlock);
		}

		protected virtual void BlockControl(Control vrpControl, Boolean vrpBlock) {
			this.BlockControl(vrpControl, vrpBlock, false);
		}

		protected void BlockControls(Control.ControlCollection vrpControls, Boolean vrpBlock) {
			this.BlockControls(vrpControls, vrpBlock, false);
		}

		protected void BlockControls(Control.ControlCollection vrpControls, Boolean vrpBlock, Boolean vrpIgnoreIfBlocked) {
			if(vrpIgnoreIfBlocked || !vrcIsBlocked)
				vrcBlocker.BlockControls(vrpControls, vrpBlock);
		}

		//Metoda do inicjalizacji kontrolećk
		protected virtual void InitControls(IEnumerable<Control> vrpControls) {
			foreach(Control vrlControl in vrpControls) {
				// Every DateEdit starts at the current date and time.
				if(vrlControl is DateEdit) {
					(vrlControl as DateEdit).DateTime = DateTime.Now;
				}

				// Also reaches inner controls of editors, which GetChildControls does not yield.
				if(vrlControl.HasChildren) {
					this.InitControls(vrlControl.Controls.Cast<Control>());
				}
			}
		}

		#region Implementacja interfejsu
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Boolean IsLoading { get; protected set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Boolean IsBlocked {
			get { return this.vrcIsBlocked; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Boolean UseLoader { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual ClP_BaseForm Presenter {
			get { return this.vrcPresenter; }
			set { this.vrcPresenter = value; }
		}

		protected virtual ClP_BaseForm CreatePresenter() {
			throw new ArgumentException("Zwróć nowy obiekt prezentera poprzez metodę CreatePresenter.");
		}

		public E_DialogResult ShowDialogWindow() {
			// Converted by numeric value, so E_DialogResult values must match DialogResult values.
			return (E_DialogResult)this.ShowDialog();
		}

		public void CloseDialogWindow() {
			this.Close();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public E_DialogResult FormDialogResult {
			get { return (E_DialogResult)base.DialogResult; }
		}
		#endregion
	}
}
