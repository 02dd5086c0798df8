/*
 * Moves XML order files between a local folder and an FTP server in a small progress window: it
 * uploads when constructed with true and downloads otherwise. Load builds the FTP client and
 * starts a timer, and the timer's first tick runs PobierzPliki. PobierzPliki lists and counts the
 * XML files, then hands them one at a time to a background worker. The worker transfers each file
 * synchronously and records any failure in an error count and a report. Its completion handler
 * decrements the shared remaining counter, updates the label and sets DialogResult to OK once the
 * counter reaches zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using elmeTia;
using KomunikacjaZEDICommon;
using System.Text.RegularExpressions;

namespace KomunikacjaZEDI.Ftp
{
    public partial class Frm_FTP : Form
    {
        private Cl_KlientFTP ftp;
        /// <summary>
        /// Files still to finish. It is set from the listing count and decremented by both
        /// completion handlers; zero means the batch is done.
        /// </summary>
        private int pozostaloPlikow;
        private String komunikat;
        private List<String> listaXML;
        /// <summary>
        /// Total XML files in the batch, fixed after listing. It is the denominator shown in the
        /// label.
        /// </summary>
        private int liczbaPlikow;
        /// <summary>
        /// True uploads from the local folder to the FTP path; false downloads from the FTP path
        /// into the local folder.
        /// </summary>
        private Boolean vrcWyslij;
        private int vrcBledy;
        private StringBuilder vrcRaport;

        public Frm_FTP(Boolean vrpWyslij)
        {
            InitializeComponent();
            this.vrcWyslij = vrpWyslij;
            this.vrcBledy = 0;
            this.vrcRaport = new StringBuilder();
        }

        private void Frm_FTP_Load(object sender, EventArgs e)
        {
            // PobierzPliki replaces this client with a fresh one before any transfer starts.
            this.ftp = new Cl_KlientFTP(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsADFT].ToString(), Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsLOG].ToString(), Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsHAS].ToString(), false);
            // Running the work on the first timer tick lets Load return before the transfer loop
            // begins.
            this.timer1.Start();
        }

        #region Właściwości

        /// <summary>
        /// Number of files whose transfer threw, counted inside the worker.
        /// </summary>
        public int IloscBledow
        {
            get { return this.vrcBledy; }
        }

        public string Raport
        {
            get { return this.vrcRaport.ToString(); }
        }

        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first ensures the batch runs only once.
            this.timer1.Stop();
            this.PobierzPliki();
        }

        private void PobierzPliki()
        {
            this.pozostaloPlikow = 0;
            this.listaXML = new List<String>();

            try
            {
                System.Collections.ArrayList listaPlikow = new System.Collections.ArrayList();
                this.ftp = new Cl_KlientFTP(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsADFT].ToString(), Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsLOG].ToString(), Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsHAS].ToString(), false);
                this.ftp.DCompleted += new Cl_KlientFTP.DCompletedEventHandler(ftp_DCompleted);
                this.ftp.DProgressChanged += new Cl_KlientFTP.DProgressChangedEventHandler(ftp_DProgressChanged);

                if (this.vrcWyslij)
                {
                    DirectoryInfo info = new DirectoryInfo(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsKZ].ToString());
                    foreach (FileInfo fi in info.GetFiles("*.xml"))
                    {
                        listaPlikow.Add(fi.Name);
                    }
                   this.ftp.BiezacaSciezka = Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsFTKZ].ToString();
                }
                else
                {
                   this.ftp.BiezacaSciezka = Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsFTKF].ToString();
                   listaPlikow = this.ftp.PobierzZawartosc();
                }

                foreach (String nazwaPliku in listaPlikow)
                {
                    // Lowercasing makes the match case-insensitive, so "A.XML" counts, and the
                    // pattern needs at least one character before ".xml", so a bare ".xml" is
                    // skipped. Both passes use the same filter, so the count matches the jobs
                    // started.
                    if (Regex.IsMatch(nazwaPliku.ToLower(), @"(.+\.xml$)"))
                    {
                        this.pozostaloPlikow++;
                        this.listaXML.Add(nazwaPliku);
                    }
                }
                this.liczbaPlikow = this.pozostaloPlikow;

                this.ZmienTekst(1);

                foreach (String nazwaPliku in listaPlikow)
                {
                    if (Regex.IsMatch(nazwaPliku.ToLower(), @"(.+\.xml$)"))
                    {
                        // The worker runs one job at a time. Pumping messages while it is busy
                        // lets its RunWorkerCompleted handler run on the UI thread, so the next
                        // file can then start.
                        while (this.backgroundWorker1.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        
                        this.backgroundWorker1.RunWorkerAsync(nazwaPliku);
                    }
                }

                // With no files no completion handler will ever fire, so the dialog result is set
                // here.
                if (this.liczbaPlikow == 0)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            catch (Exception e)
            {
                this.komunikat = e.Message;
                // A failed listing or connection ends with Cancel and leaves the message in
                // Komunikat.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void ZmienTekst(int licznik)
        {
            if (vrcWyslij)
                this.label1.Text = "Zapisywanie zamówien... (" + licznik + " z " + this.liczbaPlikow + ")";
            else
                this.label1.Text = "Pobieranie zamówien... (" + licznik + " z " + this.liczbaPlikow + ")";

            // Recentres the label, because AutoSize changes its width with each new text.
            this.label1.Location = new Point((this.Width / 2 - this.label1.Width / 2), this.label1.Location.Y);
        }

        private void ftp_DProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shares pozostaloPlikow with the worker's completion handler. On cancel or error it sets
        /// Cancel; otherwise it shows the number of completed files.
        /// </summary>
        private void ftp_DCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.pozostaloPlikow--;

            if (e.Cancelled || e.Error != null)
            {
                if (e.Error != null)
                {
                    this.komunikat = e.Error.Message;
                }
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.ZmienTekst(this.liczbaPlikow - this.pozostaloPlikow);
            }

            this.ftp.ZakonczoneSciaganie = true;

            if (this.pozostaloPlikow == 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        public String Komunikat
        {
            get { return this.komunikat; }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker w = sender as BackgroundWorker;
            try
            {
                String plik = System.Convert.ToString(e.Argument);
                if (this.vrcWyslij)
                {
                    // The local copy is deleted only after the upload returns without throwing,
                    // and only when cnsEPU converts to true.
                    ftp.WyslijSynchronicznie(plik, Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsKZ].ToString() + "\\" + plik, w, e);
                    if (System.Convert.ToBoolean(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsEPU]))
                    {
                        System.IO.File.Delete(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsKZ].ToString() + "\\" + plik);
                    }
                }
                else
                {
                    String folderDocelowy = Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsKF].ToString();
                    // Rejects a remote name that would resolve outside the target folder, before
                    // anything is written.
                    SprawdzSciezkeWFolderze(folderDocelowy, plik);
                    ftp.PobierzSynchronicznie(plik, folderDocelowy + "\\" + plik, w, e);
                    if (System.Convert.ToBoolean(Cl_Common.Parameter[KomunikacjaZEDICommon.Cl_ParameterName.cnsIPU]))
                    {
                        ftp.UsunPlik(plik);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure does not stop the batch: it is counted, appended to the report with a
                // blank-line separator, and the job is marked cancelled.
                this.vrcBledy++;
                this.vrcRaport.Append(ex.Message + "\r\n\r\n");
                this.komunikat = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Resolves both paths to full form and compares them case-insensitively. The trailing
        /// separator on the base stops a sibling folder with the same prefix from passing: folder
        /// C:\In with name ..\Inbox\a.xml resolves to C:\Inbox\a.xml, which does not start with
        /// C:\In\.
        /// </summary>
        private static void SprawdzSciezkeWFolderze(String folder, String nazwaPliku)
        {
            String baza = Path.GetFullPath(folder + "\\");
            String sciezka = Path.GetFullPath(folder + "\\" + nazwaPliku);
            if (!sciezka.StartsWith(baza, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Nieprawidłowa nazwa pliku: " + nazwaPliku);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.pozostaloPlikow--;

            if (e.Cancelled || e.Error != null)
            {
                // Shows the number of the next file. With 3 files, after the first completes
                // pozostaloPlikow is 2 and the label reads 2 of 3. Cancelled and failed jobs
                // advance the label the same way as successful ones.
                this.ZmienTekst(this.liczbaPlikow - this.pozostaloPlikow + 1);
            }
            else
            {
                this.ZmienTekst(this.liczbaPlikow - this.pozostaloPlikow + 1);
            }

            this.ftp.ZakonczoneSciaganie = true;

            // The result becomes OK even if some files failed, so callers should check IloscBledow
            // for that.
            if (this.pozostaloPlikow == 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
    }
}
