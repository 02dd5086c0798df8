/*
 * View contract for the accounting period control. It is fed period types and accounting rows,
 * reports the chosen month, year and date range, and accepts a description and editor values, with
 * or without a month and year.
 */
using System;
using System.Collections.Generic;
using elmeTia.Controls.PeriodEdit.Entity;

namespace elmeTia.Controls.PeriodEdit.Interface
{
    /// <summary>
    /// Widok kontrolki okresu obrachunkowego.
    /// </summary>
    public interface I_PeriodEditAccounting
    {
        List<ClE_PeriodType> PeriodTypeDataSource { set; }

        List<ClE_Accounting> DataSourceAccounting { get; set; }

        int Month { get; }

        int Year { get; }

        DateTime PeriodFrom { get; }

        DateTime PeriodTo { get; }

        string PeriodDescription { set; }

        void SetEditorValues(DateTime vrpPeriodFrom, DateTime vrpPeriodTo);

        void SetEditorValues(DateTime vrpPeriodFrom, DateTime vrpPeriodTo, int vrpMonth, int vrpYear);
    }
}
