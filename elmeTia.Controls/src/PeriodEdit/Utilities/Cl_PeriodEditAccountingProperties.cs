namespace elmeTia.Controls.PeriodEdit.Utilities
{
  using System.ComponentModel;

  using DevExpress.Utils;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Drawing;
  using DevExpress.XtraEditors.Registrator;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraEditors.ViewInfo;

  using elmeTia.Controls.PeriodEdit.View;

  /// <summary>
  /// Właściwości kontroli przedstawiającej okres
  /// </summary>
  [UserRepositoryItem("Register")]
  internal class Cl_PeriodEditAccountingProperties : RepositoryItemLookUpEdit
  {
    /// <summary>
    /// Typ edytora do rejestracji.
    /// </summary>
    internal const string vrcEditorTypeName = "PeriodEditAccountingProperties";

    /// <summary>
    /// Inicjalizuje nową instancję klasy
    /// </summary>
    public Cl_PeriodEditAccountingProperties()
    {
      // Id becomes EditValue, so the view casts EditValue to int. Description is the text shown in
      // the edit box.
      this.DisplayMember = "Description";
      this.ValueMember = "Id";
      this.NullText = "Wybierz typ okresu";
    }

    /// <summary>
    /// Rejestruje edytowaną kontrolkę wraz z wzorcami.
    /// </summary>
    public static void Register()
    {
      // This registers the item under vrcEditorTypeName, and the control's EditorTypeName must
      // return the same string. It is called from the control's static constructor, so it runs
      // once before the first instance.
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                                                                      vrcEditorTypeName,
                                                                      typeof(Cl_PeriodEditAccounting),
                                                                      typeof(Cl_PeriodEditAccountingProperties),
                                                                      typeof(LookUpEditViewInfo),
                                                                      new ButtonEditPainter(),
                                                                      true));
    }

    /// <summary>
    /// Create columns and return a collection with created columns.
    /// </summary>
    /// <returns>Collection of objects <see cref="LookUpColumnInfoCollection"/> with created columns.</returns>
    protected override LookUpColumnInfoCollection CreateColumns()
    {
      base.CreateColumns();
      // The drop-down list shows only the Name column. Items therefore keep their fixed names
      // while the edit box shows the changed Description.
      LookUpColumnInfoCollection vrlColumns = new LookUpColumnInfoCollection();
      vrlColumns.AddRange(new[] { new LookUpColumnInfo("Name", "Okres", 50, FormatType.None, string.Empty, true, HorzAlignment.Near) });

      return vrlColumns;
    }

    /// <summary>
    /// Gets a collection to be displayed in the result.
    /// Hides the value of columns. Setting an empty collection.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(true), Browsable(false)]
    public new LookUpColumnInfoCollection Columns
    {
      // This has no setter and is hidden from designer serialization, so a form cannot persist its
      // own column set.
      get { return base.Columns; }
    }

    /// <summary>
    /// Pobiera i określa właściwość wyświetlaną dla edytora.
    /// Ukrywa pole. Ustawienie na stałe wartości Description
    /// </summary>
    [DefaultValue("Description")]
    public override string DisplayMember
    {
      // DefaultValue matches the value set in the constructor, so the designer does not serialize
      // it.
      get { return base.DisplayMember; }
    }

    /// <summary>
    /// Pobiera i określa wartość edytora.
    /// Ukrywa pole. Ustawienie na stałe wartości Id
    /// </summary>
    [DefaultValue("Id")]
    public override string ValueMember
    {
      get { return base.ValueMember; }
    }

    /// <summary>
    /// Pobiera i określa tekst wyświetlany, gdy wartość kontroli jest null.
    /// </summary>
    [DefaultValue("Wybierz typ okresu")]
    public override string NullText
    {
      get { return base.NullText; }
      set { base.NullText = value; }
    }
  }
}
