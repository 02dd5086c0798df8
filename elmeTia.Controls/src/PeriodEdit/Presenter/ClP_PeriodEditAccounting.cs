namespace elmeTia.Controls.PeriodEdit.Presenter
{
  using System;
  using System.Linq;

  using elmeTia.Controls.PeriodEdit.Business;
  using elmeTia.Controls.PeriodEdit.Utilities;
  using elmeTia.Controls.PeriodEdit.View;
  using elmeTia.Controls.PeriodEdit.Interface;

  /// <summary>
  /// Kontroler kontrolki okresu obrachunkowego.
  /// </summary>
  internal class ClP_PeriodEditAccounting
  {
    /// <summary>
    /// Pole prywatne okna ustawień.
    /// </summary>
    private I_PeriodEditAccounting vrcView;

    /// <summary>
    ///   Inicjuje nową instancję klasy <see cref="ClP_PeriodEditAccounting"/> wskazując widok.
    /// </summary>
    /// <param name="vrpView">Okno ustawień.</param>
    public ClP_PeriodEditAccounting(I_PeriodEditAccounting vrpView)
    {
      this.vrcView = vrpView;
    }

    /// <summary>
    /// Wczytuje dane do kontrolki.
    /// </summary>
    public void FillView()
    {
      this.vrcView.PeriodTypeDataSource = ClM_PeriodEditAccounting.GetPeriodTypesList();
    }

    /// <summary>
    /// Metoda wyszukująca dla danego typu okresu odpowiednie daty initFrom i initTo.
    /// </summary>
    /// <param name="vrpPeriodType">typ okresu(np. bieżący dzień).</param>
    /// <returns>Czy pobrano prawidłwo dane</returns>
    public bool CalculatePeriod(int vrpPeriodType)
    {
      // This becomes false only when the month or range dialog is cancelled. The view then cancels
      // the edit value change.
      bool vrlResult = true;
      DateTime vrlInitFrom, vrlInitTo;

      switch (vrpPeriodType)
      {
        // Every range is half-open: To is the day after the last included day. On the 15th, From
        // is the 15th and To is the 16th.
        case 1:
          vrlInitFrom = DateTime.Today.Date;
          vrlInitTo = DateTime.Today.Date.AddDays(1);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 2:
          // With n from CalculateDayOfWeek, From goes back n - 1 days and To goes forward 8 - n
          // days. The range therefore always spans 7 days.
          vrlInitFrom = DateTime.Today.Date.AddDays(-1 * (Cl_DateCalculator.CalculateDayOfWeek(DateTime.Today.DayOfWeek) - 1));
          vrlInitTo = DateTime.Today.Date.AddDays(7 - Cl_DateCalculator.CalculateDayOfWeek(DateTime.Today.DayOfWeek) + 1);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 3:
          vrlInitFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

          // December rolls over to January of the next year, because month 13 would make the
          // constructor throw.
          if (DateTime.Today.Month == 12)
            vrlInitTo = new DateTime(DateTime.Today.Year + 1, 1, 1);
          else
            vrlInitTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month + 1, 1);

          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 4:
          vrlInitFrom = Cl_DateCalculator.CalculateQuarterFrom(DateTime.Today);
          vrlInitTo = Cl_DateCalculator.CalculateQuarterTo(DateTime.Today);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 5:
          vrlInitFrom = new DateTime(DateTime.Today.Year, 1, 1);
          vrlInitTo = new DateTime(DateTime.Today.Year + 1, 1, 1);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 6:
          // Going back 6 days and including today gives 7 days. On the 10th, From is the 4th and
          // To is the 11th.
          vrlInitFrom = DateTime.Today.Date.AddDays(-6);
          vrlInitTo = DateTime.Today.Date.AddDays(1);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 7:
          // Going back 29 days and including today gives 30 days.
          vrlInitFrom = DateTime.Today.Date.AddDays(-29);
          vrlInitTo = DateTime.Today.Date.AddDays(1);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
        case 8:
          Frm_MonthSelect vrlMonthSelect = new Frm_MonthSelect();
          // The dialog opens on the month and year chosen last time.
          vrlMonthSelect.Month = this.vrcView.Month;
          vrlMonthSelect.Year = this.vrcView.Year;

          if (vrlMonthSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          {
            vrlInitFrom = new DateTime(vrlMonthSelect.Year, vrlMonthSelect.Month, 1);
            vrlInitTo = new DateTime(vrlMonthSelect.Year, vrlMonthSelect.Month, 1).AddMonths(1);
            this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo, vrlMonthSelect.Month, vrlMonthSelect.Year);
            this.CreateDescription(vrlMonthSelect.MonthName, vrlMonthSelect.Year);
          }
          else
          {
            vrlResult = false;
          }

          break;
        case 9:
          Frm_PeriodSelect vrlPeriodSelect = new Frm_PeriodSelect();
          vrlPeriodSelect.PeriodFrom = this.vrcView.PeriodFrom;
          // The stored To is exclusive, so one day is taken off to show the last included day. One
          // day is added back after the dialog.
          vrlPeriodSelect.PeriodTo = this.vrcView.PeriodTo.AddDays(-1);

          if (vrlPeriodSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          {
            // The description shows the inclusive dates as they were picked in the dialog.
            this.CreateDescription(vrlPeriodSelect.PeriodFrom, vrlPeriodSelect.PeriodTo);
            vrlInitFrom = vrlPeriodSelect.PeriodFrom;
            vrlInitTo = vrlPeriodSelect.PeriodTo.AddDays(1);
            this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          }
          else
          {
            vrlResult = false;
          }

          break;
        case 10:         
          // The years are read from the database every time type 10 is chosen. Only the first
          // returned year is used, and times of day are dropped.
          this.LoadAccountingData();
          vrlInitFrom = new DateTime(this.vrcView.DataSourceAccounting[0].DateFrom.Year, this.vrcView.DataSourceAccounting[0].DateFrom.Month, this.vrcView.DataSourceAccounting[0].DateFrom.Day);
          vrlInitTo = new DateTime(this.vrcView.DataSourceAccounting[0].DateTo.Year, this.vrcView.DataSourceAccounting[0].DateTo.Month, this.vrcView.DataSourceAccounting[0].DateTo.Day);
          this.vrcView.SetEditorValues(vrlInitFrom, vrlInitTo);
          break;
      }

      // A type outside 1 to 10 leaves the dates unchanged and still returns true.
      return vrlResult;
    }

    /// <summary>
    /// Metoda tworząca odpowiedni opis okresu w edytorze.
    /// </summary>
    /// <param name="vrpDateFrom">data rozpoczęcia okresu</param>
    /// <param name="vrpDateTo">data zakończenia okresu</param>
    public void CreateDescription(DateTime vrpDateFrom, DateTime vrpDateTo)
    {
      // Dates are formatted with the current culture's short date pattern.
      this.vrcView.PeriodDescription = "Od " + vrpDateFrom.ToShortDateString() + " do " + vrpDateTo.ToShortDateString();
    }

    /// <summary>
    /// Tworzy tekst edytora w przypadku wybrania opcji wybierz miesiąc.
    /// </summary>
    /// <param name="vrpMonth">Miesiąc</param>
    /// <param name="vrpYear">Rok</param>
    public void CreateDescription(string vrpMonth, int vrpYear)
    {
      this.vrcView.PeriodDescription = vrpMonth + " " + vrpYear.ToString();
    }

    /// <summary>
    /// Tworzy tekst edytora w przypadku wybrania opcji wybierz miesiąc.
    /// </summary>
    /// <param name="vrpMonth">Miesiąc wybranego okresu.</param>
    /// <param name="vrpYear">Rok wybranego miesiąca</param>
    public void CreateDescription(int vrpMonth, int vrpYear)
    {
      // First throws if vrpMonth is not one of the ids 1 to 12.
      this.vrcView.PeriodDescription = ClM_MonthSelect.GetMonthsList().First(x => x.Id == vrpMonth).Name + " " + vrpYear.ToString();
    }

    /// <summary>
    /// Wczytuje lata obrachunkowe zależnie od rodzaju połączenia.
    /// </summary>
    private void LoadAccountingData()
    {
      // The ConnectionString connection type passes the connection string, so a separate connection is opened.
      // Otherwise the shared open connection is used.
      if (elmeTia.Utilities.Cl_Connection.ConnectionType == elmeTia.Utilities.E_ConnectionType.ConnectionString)
      {
        this.vrcView.DataSourceAccounting = ClM_PeriodEditAccounting.GetFinancialYear(elmeTia.Utilities.Cl_Connection.ConnectionString);
        return;
      }

      this.vrcView.DataSourceAccounting = ClM_PeriodEditAccounting.GetFinancialYear(elmeTia.Utilities.Cl_Connection.Connection);
    }
  }
}
