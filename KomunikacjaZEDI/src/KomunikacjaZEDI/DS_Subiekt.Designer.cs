namespace KomunikacjaZEDI {
    public partial class DS_Subiekt : global::System.Data.DataSet {
        public partial class dok__DokumentRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_DoDokIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_DoDokIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_DoDokIdNull() {
                this[this.tabledok__Dokument.dok_DoDokIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_DoDokDataWystNull() {
                return this.IsNull(this.tabledok__Dokument.dok_DoDokDataWystColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_DoDokDataWystNull() {
                this[this.tabledok__Dokument.dok_DoDokDataWystColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_DataOtrzymNull() {
                return this.IsNull(this.tabledok__Dokument.dok_DataOtrzymColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_DataOtrzymNull() {
                this[this.tabledok__Dokument.dok_DataOtrzymColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_PlatnikIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_PlatnikIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_PlatnikIdNull() {
                this[this.tabledok__Dokument.dok_PlatnikIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_PlatnikAdreshIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_PlatnikAdreshIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_PlatnikAdreshIdNull() {
                this[this.tabledok__Dokument.dok_PlatnikAdreshIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_OdbiorcaIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_OdbiorcaIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_OdbiorcaIdNull() {
                this[this.tabledok__Dokument.dok_OdbiorcaIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_OdbiorcaAdreshIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_OdbiorcaAdreshIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_OdbiorcaAdreshIdNull() {
                this[this.tabledok__Dokument.dok_OdbiorcaAdreshIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_PlatIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_PlatIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_PlatIdNull() {
                this[this.tabledok__Dokument.dok_PlatIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_PlatTerminNull() {
                return this.IsNull(this.tabledok__Dokument.dok_PlatTerminColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_PlatTerminNull() {
                this[this.tabledok__Dokument.dok_PlatTerminColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_PersonelIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_PersonelIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_PersonelIdNull() {
                this[this.tabledok__Dokument.dok_PersonelIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyPoziomNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyPoziomColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyPoziomNull() {
                this[this.tabledok__Dokument.dok_CenyPoziomColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyTypNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyTypColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyTypNull() {
                this[this.tabledok__Dokument.dok_CenyTypColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyKursNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyKursColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyKursNull() {
                this[this.tabledok__Dokument.dok_CenyKursColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwWartoscNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwWartoscColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwWartoscNull() {
                this[this.tabledok__Dokument.dok_KwWartoscColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwGotowkaNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwGotowkaColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwGotowkaNull() {
                this[this.tabledok__Dokument.dok_KwGotowkaColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwKartaNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwKartaColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwKartaNull() {
                this[this.tabledok__Dokument.dok_KwKartaColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwDoZaplatyNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwDoZaplatyColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwDoZaplatyNull() {
                this[this.tabledok__Dokument.dok_KwDoZaplatyColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwKredytNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwKredytColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwKredytNull() {
                this[this.tabledok__Dokument.dok_KwKredytColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KwResztaNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KwResztaColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KwResztaNull() {
                this[this.tabledok__Dokument.dok_KwResztaColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_WalutaNull() {
                return this.IsNull(this.tabledok__Dokument.dok_WalutaColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_WalutaNull() {
                this[this.tabledok__Dokument.dok_WalutaColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KatIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KatIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KatIdNull() {
                this[this.tabledok__Dokument.dok_KatIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KartaIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KartaIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KartaIdNull() {
                this[this.tabledok__Dokument.dok_KartaIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KredytIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KredytIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KredytIdNull() {
                this[this.tabledok__Dokument.dok_KredytIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_KodRodzajuTransakcjiNull() {
                return this.IsNull(this.tabledok__Dokument.dok_KodRodzajuTransakcjiColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_KodRodzajuTransakcjiNull() {
                this[this.tabledok__Dokument.dok_KodRodzajuTransakcjiColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_StatusExNull() {
                return this.IsNull(this.tabledok__Dokument.dok_StatusExColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_StatusExNull() {
                this[this.tabledok__Dokument.dok_StatusExColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_ObiektGTNull() {
                return this.IsNull(this.tabledok__Dokument.dok_ObiektGTColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_ObiektGTNull() {
                this[this.tabledok__Dokument.dok_ObiektGTColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_RejIdNull() {
                return this.IsNull(this.tabledok__Dokument.dok_RejIdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_RejIdNull() {
                this[this.tabledok__Dokument.dok_RejIdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_TerminRealizacjiNull() {
                return this.IsNull(this.tabledok__Dokument.dok_TerminRealizacjiColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_TerminRealizacjiNull() {
                this[this.tabledok__Dokument.dok_TerminRealizacjiColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_WalutaRodzajKursuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_WalutaRodzajKursuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_WalutaRodzajKursuNull() {
                this[this.tabledok__Dokument.dok_WalutaRodzajKursuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_WalutaDataKursuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_WalutaDataKursuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_WalutaDataKursuNull() {
                this[this.tabledok__Dokument.dok_WalutaDataKursuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_WalutaIdBankuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_WalutaIdBankuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_WalutaIdBankuNull() {
                this[this.tabledok__Dokument.dok_WalutaIdBankuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyRodzajKursuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyRodzajKursuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyRodzajKursuNull() {
                this[this.tabledok__Dokument.dok_CenyRodzajKursuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyDataKursuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyDataKursuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyDataKursuNull() {
                this[this.tabledok__Dokument.dok_CenyDataKursuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdok_CenyIdBankuNull() {
                return this.IsNull(this.tabledok__Dokument.dok_CenyIdBankuColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdok_CenyIdBankuNull() {
                this[this.tabledok__Dokument.dok_CenyIdBankuColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isadr_AdresNull() {
                return this.IsNull(this.tabledok__Dokument.adr_AdresColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setadr_AdresNull() {
                this[this.tabledok__Dokument.adr_AdresColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IseksportujNull() {
                return this.IsNull(this.tabledok__Dokument.eksportujColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SeteksportujNull() {
                this[this.tabledok__Dokument.eksportujColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class sl_FormaPlatnosciRowChangeEvent : global::System.EventArgs {

            private sl_FormaPlatnosciRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sl_FormaPlatnosciRowChangeEvent(sl_FormaPlatnosciRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sl_FormaPlatnosciRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class dok_PozycjaRowChangeEvent : global::System.EventArgs {

            private dok_PozycjaRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public dok_PozycjaRowChangeEvent(dok_PozycjaRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public dok_PozycjaRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class dok__DokumentRowChangeEvent : global::System.EventArgs {

            private dok__DokumentRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public dok__DokumentRowChangeEvent(dok__DokumentRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public dok__DokumentRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        public delegate void dok_PozycjaRowChangeEventHandler(object sender, dok_PozycjaRowChangeEvent e);

        public delegate void dok__DokumentRowChangeEventHandler(object sender, dok__DokumentRowChangeEvent e);

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class podmiotRowChangeEvent : global::System.EventArgs {

            private podmiotRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public podmiotRowChangeEvent(podmiotRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public podmiotRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        public delegate void podmiotRowChangeEventHandler(object sender, podmiotRowChangeEvent e);

        public delegate void sl_FormaPlatnosciRowChangeEventHandler(object sender, sl_FormaPlatnosciRowChangeEvent e);
    }
}
