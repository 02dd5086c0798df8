using DevExpress.XtraEditors;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.ViewControl.Interface;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elmeTia.Controls.ViewControl.Utilities
{
    // Klasa tworząca obsługę kontrolki z grid-em. Dodaje implementacje eventów HandleCreated, HandleDestroyed ParentChanged SizeChanged, MouseUp
    // Zajmuje się zwalnianiem Presentera od kontrolki graficznej kiedy ta do takiej metody zwalniającej.
    // Implementuje także funkcję pokazywania MarqueeProgressBar, która jest odpowiedzialna z informowania uzytkownika o przeładowywaniu grirda
    public class Cl_ViewControlManager
    {
        private I_MainViewControl vrcMainViewControl;

        private MarqueeProgressBarControl vrcProgressBar = new MarqueeProgressBarControl();

        public Cl_ViewControlManager(I_MainViewControl vrpViewControl)
        {
            this.vrcMainViewControl = vrpViewControl;
            this.vrcProgressBar.Properties.MarqueeAnimationSpeed = 50; // Prędkość animacji
            this.vrcProgressBar.Visible = false;

            // Nie implementuj eventów kiedy kontrolka jest wyświetlana w designerze
            if (!Cl_Utilities.IsInDesignMode())
            {
                this.vrcMainViewControl.SizeChanged += this.SizeChangedEvent;
                this.vrcMainViewControl.ParentChanged += this.ParentChangedEvent;
                this.vrcMainViewControl.HandleCreated += this.HandleCreatedEvent;
                this.vrcMainViewControl.MouseUp += this.MouseUpEvent;
                this.vrcMainViewControl.HandleDestroyed += this.HandleDestroyedEvent;
            }
        }

        private void SetProgressBarSize()
        {
            // Places the bar along the bottom edge of the control, 3 pixels above it, using the
            // control's location in its parent's coordinates.
            this.vrcProgressBar.Location = new Point(this.vrcMainViewControl.Location.X, this.vrcMainViewControl.Location.Y + this.vrcMainViewControl.Size.Height - this.vrcProgressBar.Height - 3);
            this.vrcProgressBar.Size = new Size(this.vrcMainViewControl.Size.Width, this.vrcProgressBar.Size.Height);
        }

        private void HandleDestroyedEvent(object sender, EventArgs e)
        {
            // The flag makes the cleanup run once, because a handle can be destroyed and recreated
            // several times.
            if (!this.vrcMainViewControl.IsControlDisposed && this.vrcMainViewControl.IsViewControl)   // Wykonaj kiedy kontrolka nigdy wcześniej nie została zwolniona
            {
                this.vrcMainViewControl.Presenter.Dispose();    // zwolnij zasoby ale nie kontrolkę
                if (vrcProgressBar != null)
                {
                    this.vrcProgressBar.Dispose();
                }

                this.vrcMainViewControl.IsControlDisposed = true;   // kontrolka została już zwolniona 
            }
        }

        private void SizeChangedEvent(object sender, EventArgs e)
        {
            this.SetProgressBarSize();
        }

        private void ParentChangedEvent(object sender, EventArgs e)
        {
            if (this.vrcMainViewControl.Parent != null)
            {
                // The bar is added to the parent so it can float over the control; on later parent
                // changes it is added to the new parent.
                this.vrcMainViewControl.Parent.Controls.Add(this.vrcProgressBar);
            }
        }

        private void HandleCreatedEvent(object sender, EventArgs e)
        {

            // The handle can be created more than once; the data is loaded only on the first
            // creation.
            if (!IsHandleCreated)   // nie wykonuj za każdym razem, wystarczy raz na sam koniec
            {
                // Puts the bar in front of the control that shares its parent, so it is not hidden
                // behind it.
                this.vrcProgressBar.BringToFront();
                if (!Cl_Utilities.IsInDesignMode())    // nie wykonuj w designerze
                {
                    if (this.vrcMainViewControl.IsViewControl)  // nie wykonuj jeżeli kontrolka nie jest kontrolką widoków
                    {
                        this.vrcMainViewControl.Presenter.LoadData();
                    }
                }

                IsHandleCreated = true;
            }
        }

        private void MouseUpEvent(object sender, MouseEventArgs e)
        {
            // Pokazuj menu tylko gdy nie znajduje się w designerze, kontrolka jest kontrolką widoków i jest prawy przycisk myszki
            if (!Cl_Utilities.IsInDesignMode() && this.vrcMainViewControl.IsViewControl && e.Button == MouseButtons.Right)
            {
                var vrlCurrentView = this.vrcMainViewControl.CurrentView;
                this.vrcMainViewControl.Presenter.ShowContextMenu(vrlCurrentView);
            }
        }
        
        // Wskaźnik dla zewnętrznych/wewnętrznych klas informujący czy wykonany był już HandleCreatedEvent
        public bool IsHandleCreated { get; set; }

        // Wskaźnik do Progressbara wykorastywany przez klasę Presenter
        public MarqueeProgressBarControl ProgressBar
        {
            get
            {
                return this.vrcProgressBar;
            }
        }
    }
}
