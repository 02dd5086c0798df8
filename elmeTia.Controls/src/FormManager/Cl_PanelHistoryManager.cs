using System;
using System.Collections.Generic;
using System.Linq;
using elmeTia.Controls.FormManager.View;

namespace elmeTia.Controls.FormManager
{
    /// <summary>
    /// Klasa zarządzjąca historią paneli.
    /// </summary>
    internal class Cl_PanelHistoryManager
    {
        #region Private Members
        /// <summary>
        /// Lista panelę zarządzana aktualnie przez menedżera.
        /// </summary>
        private List<UC_Panel> vrcPanelList;
        /// <summary>
        /// Maksymalna liczba panelów w zarządzanej liście.
        /// </summary>
        private int vrcMaxPanelsCount;
        /// <summary>
        /// Obecna pozycja w zarządzanej liście paneli.
        /// </summary>
        private int vrcPosition;
        #endregion Private Members

        #region Properties
        /// <summary>
        /// Pobiera lub ustawia listę paneli zarządzaną przez menedżera.
        /// </summary>
        public List<UC_Panel> PanelList
        {
            get { return this.vrcPanelList; }
            // Replacing the list leaves the position unchanged, so the position must still fit the
            // new list.
            set { this.vrcPanelList = value; }
        }
        #endregion Properties

        #region Method

        /// <summary>
        /// Tworzy nową instancję klasy z ustawioną maksymalną ilością panelów.
        /// </summary>
        /// <param name="vrpPositionsCount">Maksymalna ilość panelów w zarządzanej liście.</param>
        public Cl_PanelHistoryManager(int vrpPositionsCount)
        {
            this.vrcPanelList = new List<UC_Panel>();
            this.vrcMaxPanelsCount = vrpPositionsCount;
        }

        /// <summary>
        /// Panels are matched by Module.Id.
        /// </summary>
        public bool IsControlInHistory(int vrpModuleId)
        {
            if(this.vrcPanelList.Where(vrlPanel => vrlPanel.Module.Id == vrpModuleId).ToList().Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public UC_Panel GetPanel(int vrpModuleId)
        {
            // Throws InvalidOperationException when no panel has that Module.Id, so check
            // IsControlInHistory first.
            return this.vrcPanelList.Where(vrlPanel => vrlPanel.Module.Id == vrpModuleId).First();
        }

        /// <summary>
        /// Próbuje dodać Panel do historii.
        /// </summary>
        /// <param name="vrpControl">Panel do zapisania w historii.</param>
        public void SaveInHistory(UC_Panel vrpControl)
        {
            // vrcPosition is 1-based, with the current panel at index vrcPosition - 1. Zero means
            // there is no current panel.
            if (this.vrcPosition >= this.vrcPanelList.Count)
            {
                if (this.vrcPanelList.Count >= this.vrcMaxPanelsCount)
                {
                    // At the end of a full history, the oldest entry is dropped. Example: max 3,
                    // [A,B,C], saving D gives [B,C,D].
                    this.vrcPanelList.RemoveAt(0);
                    this.vrcPanelList.Add(vrpControl);
                }
                else
                {
                    this.vrcPanelList.Add(vrpControl);
                }
            }
            else
            {
                // After going back, forward entries are discarded. Example: [B,C,D] at position 2,
                // saving E gives [B,C,E].
                this.vrcPanelList.RemoveRange(this.vrcPosition, (this.vrcPanelList.Count - this.vrcPosition));
                this.vrcPanelList.Add(vrpControl);
            }
            this.vrcPosition = this.vrcPanelList.Count;
        }

        /// <summary>
        /// Próbuje pobrać następny panel z historii.
        /// </summary>
        /// <returns>Odpowiedni panel lub null.</returns>
        public UC_Panel GetNextPanel()
        {
            if (this.vrcPosition < this.vrcPanelList.Count)
            {
                // Moves forward one step and returns the panel that is now current. At the end it
                // returns null and the position is unchanged.
                this.vrcPosition++;
                return this.vrcPanelList[this.vrcPosition - 1];
            }
            return null;
        }

        /// <summary>
        /// Próbuje pobrać poprzedni panel z historii.
        /// </summary>
        /// <returns>Odpowiedni panel lub null.</returns>
        public UC_Panel GetPreviousPanel()
        {
            // The first entry is never left, so this returns null at position 1 or 0.
            if (this.vrcPosition > 1)
            {
                this.vrcPosition--;
                return this.vrcPanelList[this.vrcPosition - 1];
            }
            return null;
        }

        /// <summary>
        /// Pobiera informację o położniu w historii.
        /// </summary>
        /// <returns>Odpowiednia informacja.</returns>
        public E_PositionInHistory GetPositionInHistory()
        {
            if ((this.vrcPosition == 1) && (this.vrcPanelList.Count == 1))
            {
                return E_PositionInHistory.SinglePosition;
            }
            if ((this.vrcPosition == 1) && (this.vrcPanelList.Count > 1))
            {
                return E_PositionInHistory.First;
            }
            if ((this.vrcPosition > 1) && (this.vrcPanelList.Count > this.vrcPosition))
            {
                return E_PositionInHistory.Middle;
            }
            if ((this.vrcPosition > 1) && (this.vrcPanelList.Count == this.vrcPosition))
            {
                return E_PositionInHistory.Last;
            }
            // Reached when the position is 0, for example while the history is empty.
            return E_PositionInHistory.Unknown;
        }
        #endregion Method
    }
}
