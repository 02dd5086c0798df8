namespace elmeTia.Controls.PeriodEdit.View
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Xml.Linq;

  using elmeTia.Controls.FormManager.Interface;
  using elmeTia.Controls.PeriodEdit.Utilities;
  using elmeTia.Controls.PeriodEdit.Presenter;
  using elmeTia.Controls.PeriodEdit.Interface;
  using elmeTia.Controls.PeriodEdit.Entity;

  /// <summary>
  /// Kontrolka okresu.
  /// </summary>
  public class Cl_PeriodEditAccounting : DevExpress.XtraEditors.LookUpEdit, I_PeriodEditAccounting, I_PanelControlData
  {
    /// <summary>
    /// Kontroler kontrolki okresu obrachunkowego.
    /// </summary>
    private ClP_PeriodEditAccounting vrcPresenter;

    /// <summary>
    /// Źródło danych dla listy typów okresów.
    /// </summary>
    private BindingSource bsPeriodType;

    /// <summary>
    /// Źródło danych dla listy lat obrachunkowych.
    /// </summary>
    private BindingSource bsFinancialYear;

    /// <summary>
    /// Data okna od.
    /// </summary>
    private DateTime vrcPeriodFrom;

    /// <summary>
    /// Data okna do.
    /// </summary>
    private DateTime vrcPeriodTo;

    /// <summary>
    /// Miesiąc okresu.
    /// </summary>
    private int vrcMonth;

    /// <summary>
    /// Rok okresu.
    /// </summary>
    private int vrcYear;

    /// <summary>
    /// Nowa wybrana wartość z listy w okresie (pozwala wejść do funkcji z kalendarza).
    /// </summary>
    private int vrcNewValue;

    /// <summary>
    /// Stara wybrana wartość z listy w okresie (pozwala wejść do funkcji z kalendarza).
    /// </summary>
    private int vrcOldValue;

    /// <summary>
    /// Inicjalizuje klasę <see cref="Cl_PeriodEditAccounting"/> klasę.
    /// </summary>
    static Cl_PeriodEditAccounting()
    {
      // A static constructor runs once, before the first instance, so the editor type is
      // registered before any control uses it.
      Cl_PeriodEditAccountingProperties.Register();
    }

    /// <summary>
    /// Inicjalizuje nową instancję klasy <see cref="Cl_PeriodEditAccounting"/> .
    /// </summary>
    public Cl_PeriodEditAccounting()
    {
      this.vrcPresenter = new ClP_PeriodEditAccounting(this);
      this.bsPeriodType = new BindingSource();
      this.bsFinancialYear = new BindingSource();
      // The default is today as a one-day half-open range, with To set to tomorrow.
      this.vrcPeriodFrom = DateTime.Today;
      this.vrcPeriodTo = DateTime.Today.AddDays(1);
      this.vrcMonth = DateTime.Today.Month;
      this.vrcYear = DateTime.Today.Year;
      this.IsBeingRestored = false;
    }

    /// <summary>
    /// Inicjalizacja kontrolki po załadowaniu.
    /// </summary>
    protected override void OnLoaded()
    {
      base.OnLoaded();
      // The list is bound on load rather than in the constructor.
      this.InitializeComponent();
    }

    /// <summary>
    /// Gets nazwę klasy kontroli.
    /// </summary>
    /// <value>Nazwa klasy kontroli.</value>
    public override string EditorTypeName
    {
      get { return Cl_PeriodEditAccountingProperties.vrcEditorTypeName; }
    }

    /// <summary>
    /// Przypisuje wartości do pól <see cref="I_PeriodEditAccounting"/>.
    /// </summary>
    /// <param name="vrpType">Typ okresu edytora.</param>
    /// <param name="vrpPeriodFrom">Data okna od.</param>
    /// <param name="vrpPeriodTo">Data okna do.</param>
    /// <param name="vrpMonth">Miesiąc okresu.</param>
    /// <param name="vrpYear">Rok okresu.</param>
    public void SetEditorValues(int vrpType, DateTime vrpPeriodFrom, DateTime vrpPeriodTo, int vrpMonth, int vrpYear)
    {
      try
      {
        // The fields are set first because the descriptions for types 8 and 9 read Month, Year,
        // PeriodFrom and PeriodTo.
        this.vrcPeriodFrom = vrpPeriodFrom;
        this.vrcPeriodTo = vrpPeriodTo;
        this.vrcMonth = vrpMonth;
        this.vrcYear = vrpYear;

        switch (vrpType)
        {
          case 8:
            // The flag makes OnEditValueChanging skip CalculatePeriod, so no dialog opens and the
            // saved dates are kept. The other types go through CalculatePeriod and are recomputed
            // from today.
            this.IsBeingRestored = true;
            this.EditValue = vrpType;
            this.vrcPresenter.CreateDescription(this.Month, this.Year);
            break;

          case 9:
            this.IsBeingRestored = true;
            this.EditValue = vrpType;
            this.vrcPresenter.CreateDescription(this.PeriodFrom, this.PeriodTo.AddDays(-1));
            break;

          default:
            this.EditValue = vrpType;
            break;
        }
      }
      finally
      {
        // The flag is cleared even if setting EditValue throws, so later user choices are
        // calculated again.
        this.IsBeingRestored = false;
      }
    }

    /// <summary>
    /// Ustawia daty okresu od-do
    /// </summary>
    /// <param name="vrpPeriodFrom">data rozpoczęcia okresu</param>
    /// <param name="vrpPeriodTo">data zakończenia okresu</param>
    void I_PeriodEditAccounting.SetEditorValues(DateTime vrpPeriodFrom, DateTime vrpPeriodTo)
    {
      // Month and Year stay as they were. Only the month choice passes them, through the other
      // overload.
      this.vrcPeriodFrom = vrpPeriodFrom;
      this.vrcPeriodTo = vrpPeriodTo;
    }

    /// <summary>
    /// Ustawia daty okresu od-do
    /// </summary>
    /// <param name="vrpPeriodFrom">data rozpoczęcia okresu</param>
    /// <param name="vrpPeriodTo">data zakończenia okresu</param>
    /// <param name="vrpMonth">Miesiąc</param>
    /// <param name="vrpYear">Rok</param>
    void I_PeriodEditAccounting.SetEditorValues(DateTime vrpPeriodFrom, DateTime vrpPeriodTo, int vrpMonth, int vrpYear)
    {
      this.vrcPeriodFrom = vrpPeriodFrom;
      this.vrcPeriodTo = vrpPeriodTo;
      this.vrcMonth = vrpMonth;
      this.vrcYear = vrpYear;
    }

    /// <summary>
    /// Tworzy okno edytora.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();

      //
      //Cl_PeriodEditAccounting
      //
      this.vrcPresenter.FillView();
      this.Properties.DataSource = this.bsPeriodType;

      this.ResumeLayout(false);
    }

    /// <summary>
    /// Wywoływane przed zmianą właściwości EditValue.
    /// </summary>
    /// <param name="e">Przesyłanie danych ze zmianą właściwości kontroli.</param>
    protected override void OnEditValueChanging(DevExpress.XtraEditors.Controls.ChangingEventArgs e)
    {
      // This is stored before CalculatePeriod runs, because PeriodDescription uses it to pick the
      // list item to relabel. A cleared selection (null) gives 0, which no period type has.
      this.vrcNewValue = Convert.ToInt32(e.NewValue);

      if (!this.IsBeingRestored)
      {
        // Cancelling keeps the previous selection when a dialog is dismissed.
        if (this.vrcPresenter.CalculatePeriod(this.vrcNewValue))
          base.OnEditValueChanging(e);
        else
          e.Cancel = true;
      }
      else
      {
        base.OnEditValueChanging(e);
      }
    }

    /// <summary>
    /// Wywoływane po zamknięciu okna Popup.
    /// </summary>
    /// <param name="closeMode">Tryb, w którym okno edycji  zostało zamknięte.</param>
    protected override void OnPopupClosed(DevExpress.XtraEditors.PopupCloseMode closeMode)
    {
      base.OnPopupClosed(closeMode);

      if (this.EditValue != null)
      {
        // Picking the item that is already selected does not change EditValue, so no changing
        // event fires and the new value stays as the popup set it. The dialogs for types 8 and 9
        // are opened again here instead. Another item whose dialog was dismissed leaves the old
        // EditValue but not the new value, so it opens nothing.
        if (((int)this.EditValue) == this.vrcOldValue && this.vrcNewValue == this.vrcOldValue)
        {
          if (((int)this.EditValue) == 8 || ((int)this.EditValue) == 9)
            this.vrcPresenter.CalculatePeriod((int)this.EditValue);
        }
      }
    }

    /// <summary>
    /// Wywoływane po pojawieniu się okna Popup.
    /// </summary>
    protected override void OnPopupShown()
    {
      base.OnPopupShown();

      // 0 stands for no selection; no period type has id 0.
      if (this.EditValue != null)
        this.vrcOldValue = (int)this.EditValue;
      else
        this.vrcOldValue = 0;
      this.vrcNewValue = this.vrcOldValue;
    }

    /// <summary>
    /// Określa czy MRU jest odtwarzane.
    /// </summary>
    [Browsable(false)]
    public bool IsBeingRestored { get; set; }

    /// <summary>
    /// Pobiera i określa źródło danych dla listy typów okresów.
    /// </summary>
    List<ClE_PeriodType> I_PeriodEditAccounting.PeriodTypeDataSource
    {
      set { this.bsPeriodType.DataSource = value; }
    }

    /// <summary>
    /// Pobiera i określa źródło danych dla listy lat obrachunkowych.
    /// </summary>
    List<ClE_Accounting> I_PeriodEditAccounting.DataSourceAccounting
    {
      // This is null until the fiscal year has been loaded once.
      get { return (List<ClE_Accounting>)this.bsFinancialYear.DataSource; }
      set { this.bsFinancialYear.DataSource = value; }
    }

    /// <summary>
    /// Pobiera identyfikator wybranego typu okresu.
    /// </summary>
    /// <value>Identyfikator typu okresu.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true)]
    public int PeriodType
    {
      // Convert.ToInt32 returns 0 for a null EditValue.
      get { return Convert.ToInt32(this.EditValue); }
    }

    /// <summary>
    /// Ustawia opis wybranego okresu.
    /// </summary>
    /// <value>Opis okresu.</value>
    public string PeriodDescription
    {
      set 
      { 
        ((List<ClE_PeriodType>)this.bsPeriodType.DataSource)[this.vrcNewValue - 1].Description = value;
        this.Refresh();
      }
    }

    /// <summary>
    /// Pobiera datę okresu od.
    /// </summary>
    /// <value>Data okresu od.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true)]
    public DateTime PeriodFrom
    {
      get { return this.vrcPeriodFrom; }
    }

    /// <summary>
    /// Pobiera datę okresu do.
    /// </summary>
    /// <value>Data okresu do.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true)]
    public DateTime PeriodTo
    {
      get { return this.vrcPeriodTo; }
    }

    /// <summary>
    /// Pobiera miesiąc wybranego okresu.
    /// </summary>
    /// <value>Wybrany miesiąc</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true)]
    public int Month
    {
      get { return this.vrcMonth; }
    }

    /// <summary>
    /// Pobiera rok wybranego okresu.
    /// </summary>
    /// <value>Wybrany rok</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true)]
    public int Year
    {
      get { return this.vrcYear; }
    }

    /// <summary>
    /// Przywraca dane wartości kontrolki.
    /// </summary>
    /// <param name="vrpValueElement">Element z wartościami do przywrócenia kontrolki.</param>
    public void RestoreControlData(XElement vrpValueElement)
    {
      // The element names must match those written by GetControlData. A missing element makes
      // Element return null, and the call throws.
      this.SetEditorValues(Convert.ToInt32(vrpValueElement.Element("PeriodType").Value),
                           Convert.ToDateTime(vrpValueElement.Element("PeriodFrom").Value),
                           Convert.ToDateTime(vrpValueElement.Element("PeriodTo").Value),
                           Convert.ToInt32(vrpValueElement.Element("Month").Value),
                           Convert.ToInt32(vrpValueElement.Element("Year").Value));
    }

    /// <summary>
    /// Pobiera elementy do zapisania kontroli.
    /// </summary>
    /// <returns>Lista do zapisania w MRU.</returns>
    public IEnumerable<XElement> GetControlData()
    {
      // PeriodTo is saved in its exclusive form, one day after the last included day.
      return new List<XElement>()
      {
        new XElement("PeriodType", this.PeriodType),
        new XElement("PeriodFrom", this.PeriodFrom),
        new XElement("PeriodTo", this.PeriodTo),
        new XElement("Month", this.Month),
        new XElement("Year", this.Year)
      };
    }
  }
}
