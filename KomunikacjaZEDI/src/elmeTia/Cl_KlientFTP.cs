using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Net;
using System.IO;

namespace elmeTia
{
    // Odpowiedzialna za komunikacje z serwerem FTP, zawiera metody do operacji: 
    // Pobrania, wysylania, usuwania, wyswietlania zawartosci katalogu itd.
    class Cl_KlientFTP
    {   
        public Cl_KlientFTP(){}
        public Cl_KlientFTP(string host, string uzytkownik, string haslo, bool trybPasywny)
        {
            this.host = host;
            this.username = uzytkownik;
            this.haslo = haslo;
            this.ftpsciezka = "ftp://"+this.host;
            this.trybPasywny = trybPasywny;
        }

        private string host;
        public string Host
        {
            get { return host; }
            set { host = value; }
        }

        private string username;
        public string Uzytkownik
        {
            get { return username; }
            set { username = value; }
        }

        private string haslo;
        public string Haslo
        {
            get { return haslo; }
            set { haslo = value; }
        }

        private string ftpsciezka;
        public string BiezacaSciezka
        {
            get {
                if (ftpsciezka.StartsWith("ftp://")) return ftpsciezka;
                else return "ftp://" + ftpsciezka;
            }
            set { ftpsciezka = value; }
        }

        private bool trybPasywny;   
    
        /// <summary>
        /// Metoda zwraca ArrayList z zawartoscia katalogu na serwerze FTP
        /// </summary>
        /// <returns></returns>
        public ArrayList PobierzZawartosc()
        {
            ArrayList lista = new ArrayList();

            try
            {
                // NLST returns bare names, one per line, for the current path only.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpsciezka);
                request.Method = "NLST";
                request.Credentials = new NetworkCredential(username, haslo);
                request.KeepAlive = false;
                // Passive mode is forced here and the trybPasywny setting is ignored, unlike in
                // the directory and delete requests.
                request.UsePassive = true;

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    Stream rStream = response.GetResponseStream();
                    using (StreamReader readStream = new StreamReader(rStream))
                    {
                        string katalogPlik = null;
                        while ((katalogPlik = readStream.ReadLine()) != null) lista.Add(katalogPlik);
                    }
                }

                return lista;
            }
            catch
            {                
                // Any failure, including a bad login or a missing folder, is reported as a
                // connection error with the original exception dropped.
                throw new Exception("Błąd połączenia z serwerem: " + host);
            }
        }

        /// <summary>
        /// Both flags start as true, meaning no transfer is running; the async methods set them to
        /// false and nothing in this class sets them back.
        /// </summary>
        private bool sciagniete = true;
        public bool ZakonczoneSciaganie
        {
            get { return sciagniete; }
            set { sciagniete = value; }
        }

        private bool wyslane = true;
        public bool ZakonczoneWysylanie
        {
            get { return wyslane; }
            set { wyslane = value; }
        }

        /// <summary>
        /// Metoda zwraca liste katalogów znajdujacych sie na serwerze we wskazanej lokalizacji
        /// </summary>
        /// <returns></returns>
        public ArrayList PobierzKatalogi()
        {
            ArrayList katalogi = new ArrayList();
            ArrayList lista = new ArrayList();

            try
            {
                //Pobranie informacji do plikach i katalogach w obecnym adresie
                FtpWebRequest requestNazwy = (FtpWebRequest)WebRequest.Create(ftpsciezka);
                requestNazwy.Method = "NLST";
                requestNazwy.Credentials = new NetworkCredential(username, haslo);
                requestNazwy.KeepAlive = false;
                requestNazwy.UsePassive = trybPasywny;
                //Pobranei informacji o rodzaju danych
                FtpWebRequest requestSzczegoly = (FtpWebRequest)WebRequest.Create(ftpsciezka);
                requestSzczegoly.Method = "LIST";
                requestSzczegoly.Credentials = new NetworkCredential(username, haslo);
                requestSzczegoly.KeepAlive = false;
                requestSzczegoly.UsePassive = trybPasywny;

                using (FtpWebResponse responseNazwy = (FtpWebResponse)requestNazwy.GetResponse())
                using (FtpWebResponse responseSzczegoly = (FtpWebResponse)requestSzczegoly.GetResponse())
                {
                    Stream streamNazwy = responseNazwy.GetResponseStream();
                    Stream streamSzczegoly = responseSzczegoly.GetResponseStream();

                    using (StreamReader readerNazwy = new StreamReader(streamNazwy))
                    {
                        string katalogPlik = null;
                        while ((katalogPlik = readerNazwy.ReadLine()) != null) lista.Add(katalogPlik);
                    }
                    using (StreamReader readerSzczegoly = new StreamReader(streamSzczegoly))
                    {
                        string katalogPlik = null;
                        while ((katalogPlik = readerSzczegoly.ReadLine()) != null)
                        {
                            // Rozdzielenie elementow tekstu (nazwa, dane techniczne)
                            // Dla katalogow zwracany jest string <DIR> pomiedzy danymi technicznymi a nazwą 
                            if (katalogPlik.Contains("<DIR>"))
                            {
                                //Sprawdzenie koncowki zwroconej informacji o katalogu 
                                foreach (string pozycja in lista)
                                {
                                    // The whole name after <DIR> must match, so a file whose name is
                                    // the tail of a folder name, such as "a" for "data", is not added.
                                    if (katalogPlik.Substring(katalogPlik.IndexOf("<DIR>") + 5).Trim() == pozycja) katalogi.Add(pozycja);
                                }
                            }

                        }
                    }
                }

                return katalogi;
            }
           catch
            {                
                throw new Exception("Błąd połączenia z serwerem: " + host);
            }
        }

        /// <summary>
        /// Metoda zmienia biezacy katalog na serwerze i zwraca jego zawartosc.
        /// </summary>
        /// <param name="katalog">Wskazany katalog do odswiezenia.</param>
        public ArrayList ZmienKatalog(string katalog, bool vrpTylkoKatalogi)
        {
            if (katalog.StartsWith("ftp://")) ftpsciezka = katalog;
            else ftpsciezka = "ftp://" + katalog;

            // true returns only folders, false returns every entry.
            if (vrpTylkoKatalogi)
                return PobierzKatalogi();
            else
                return PobierzZawartosc();
        }

        /// <summary>
        /// Metoda powoduje wyswietlenie listy obiektow wczesniejszego folderu.
        /// </summary>
        public ArrayList ZmienKatalogUp(bool vrpTylkoKatalogi)
        {
            // At the root the path is left unchanged, so going up from the top just lists the root
            // again.
            if (ftpsciezka != "ftp://" + host)
            {
                //Obsluga sciezki dla serwera
                ftpsciezka = ftpsciezka.Remove(ftpsciezka.LastIndexOf('/'), ftpsciezka.Length - ftpsciezka.LastIndexOf('/'));
               
                if (vrpTylkoKatalogi)
                    return PobierzKatalogi();
                else
                    return PobierzZawartosc();
            }
            else
            {
                if (vrpTylkoKatalogi)
                    return PobierzKatalogi();
                else
                    return PobierzZawartosc();
            }

        }

        /// <summary>
        /// Metoda usuwa wybrany plik.
        /// </summary>
        /// <param name="nazwaPliku">Nazwa pliku, ktorego usuniecie planujemy.</param>
        public string UsunPlik(string nazwaPliku)
        {
            try
            {
                //Operacja usunięcia pliku
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BiezacaSciezka + "/" + nazwaPliku);
                request.Method = "DELE";
                request.Credentials = new NetworkCredential(username, haslo);
                request.KeepAlive = false;
                request.UsePassive = trybPasywny;

                using (FtpWebResponse responser = (FtpWebResponse)request.GetResponse())
                {
                    Stream rStream = responser.GetResponseStream();

                    // Returns the server's text reply, for example "250 ...", for display.
                    return responser.StatusDescription;
                }
            }
            catch (Exception e)
            {                
                throw new Exception("Nie można usunąć pliku " + nazwaPliku + ". "+e.Message);
            }
        }

        /// <summary>
        /// Metoda pobierajaca plik z serwera FTP
        /// </summary>
        /// <param name="FTPnazwaPliku">Sciezka pliku, ktory zostanie pobrany z serwera FTP</param>
        /// <param name="nazwaPliku">Nazwa pliku po pobraniu</param>
        public void PobierzAsynchronicznie(string FTPnazwaPliku, string nazwaPliku )
        {
            WebClient klient = new WebClient();
            try
            {                
                // Like PobierzSynchronicznie, the remote name is resolved against the current
                // folder.
                Uri adres = new Uri(ftpsciezka + "/" + FTPnazwaPliku);
                FileInfo plik = new FileInfo(nazwaPliku);
                //Jezeli orginalny plik istnieje, proces zostaje przerwany
                if (plik.Exists) throw new Exception("Plik o nazwie "+nazwaPliku+" już istnieje");
                //Dodanie obslugi zdarzen
                klient.DownloadFileCompleted += new AsyncCompletedEventHandler(klient_DownloadFileCompleted);
                klient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(klient_DownloadProgressChanged);
                //Dodanie danych uwiezytelniajacych
                klient.Credentials = new NetworkCredential(username, haslo);
                //Pobranie
                klient.DownloadFileAsync(adres, nazwaPliku);
                // Set after the async call returns; the completion handler only raises DCompleted
                // and does not set this flag back.
                sciagniete = false;
            }
            catch(Exception ex)
            {
                // Released only on failure; on success the WebClient stays referenced through its
                // event handlers until the transfer ends.
                klient.Dispose();
                throw new Exception("Pobranie pliku niemożliwe. " + ex.Message);
            }
        }

        /// <summary>
        /// Metoda pobierajaca plik z serwera FTP
        /// </summary>
        /// <param name="FTPnazwaPliku">Sciezka pliku, ktory zostanie pobrany z serwera FTP</param>
        /// <param name="nazwaPliku">Nazwa pliku po pobraniu</param>
        /// <param name="worker">Obiekt BackgroudWorker</param>
        /// <param name="e">Argumenty do obiektu BackgroudWorker</param>
        public void PobierzSynchronicznie(string FTPnazwaPliku, string nazwaPliku, System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                //Anulacja procesu 
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                //Jezeli orginalny plik istnieje, proces zostaje przerwany
                nazwaPliku = nazwaPliku.Replace("faktury/", "");
                FileInfo plik = new FileInfo(nazwaPliku);
                if (plik.Exists) throw new Exception("Plik już istnieje");

                //Anulacja procesu 
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                //Obsluga operacji pobierania pliku z serwera FTP
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BiezacaSciezka + "/" + FTPnazwaPliku);
                request.Method = "RETR";
                request.Credentials = new NetworkCredential(username, haslo);
                request.KeepAlive = false;
                request.UsePassive = true;

                using (FtpWebResponse responser = (FtpWebResponse)request.GetResponse())
                using (Stream rStream = responser.GetResponseStream())
                {
                    //Bufor do zapisywania danych
                    const int buffer = 1024;
                    byte[] buforZapisu = new byte[buffer];

                    //Anulacja procesu 
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    //Tworzenie obsługi do zapisania pliku na dysku!            
                    using (FileStream fsZapis = new FileStream(nazwaPliku, FileMode.Create))
                    {
                        int odczyt = 0;
                        //Zapis pliku na dysku
                        do
                        {
                            // A read of 0 marks the end of the stream; writing 0 bytes on that last pass
                            // does nothing.
                            odczyt = rStream.Read(buforZapisu, 0, buforZapisu.Length);
                            fsZapis.Write(buforZapisu, 0, odczyt);
                        } while (odczyt != 0);

                        fsZapis.Flush();
                        fsZapis.Close();
                    }

                    rStream.Flush();
                    rStream.Close();
                    responser.Close();
                }
            }
            catch (Exception ex)
            {                
                throw new Exception("Nie można pobrać pliku " + nazwaPliku + ". " + ex.Message);
            }
        }

        
        /// <summary>
        /// Metoda wysylajaca plik na serwer FTP
        /// </summary>
        /// <param name="nazwaPliku">Nazwa i sciezka pliku do przeslania na serwer FTP</param>
        public void WyslijSynchronicznie(string FTPnazwaPliku, string nazwaPliku, System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                //Anulowanie procesu wysylania pliku
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                //Sprawdzenie czy nazwa pliku istnieje na serwerze
                ArrayList listaplikow = PobierzZawartosc();
                foreach (string plik in listaplikow)
                {
                    if (plik.Equals(FTPnazwaPliku))
                        throw new Exception("Plik już istnieje");
                }

                //Anulowanie procesu
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpsciezka + "/" + FTPnazwaPliku);
                request.Method = "STOR";
                request.Credentials = new NetworkCredential(username, haslo);
                request.KeepAlive = false;
                request.UsePassive = trybPasywny;
                
                //Anulowanie procesu
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                //Przeslanie pliku na serwer FTP
                // The file's bytes are sent unchanged; the whole file is held in memory.
                byte[] fileContents = File.ReadAllBytes(nazwaPliku);
                request.ContentLength = fileContents.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(fileContents, 0, fileContents.Length);
                }

            }
            catch (Exception ex)
            {                               
                throw new Exception("Nie można zapisać pliku " + nazwaPliku + ". " + ex.Message);
            }
        }

        /// <summary>
        /// Metoda wysylajaca plik na serwer FTP
        /// </summary>
        /// <param name="nazwaPliku">Nazwa i sciezka pliku do przeslania na serwer FTP</param>
        public void WyslijAsynchronicznie( string nazwaPliku)
        {
            //Obsluga operacji wysylania pliku na serwer FTP
            try
            {
                WebClient klient = new WebClient();               
                FileInfo plik = new FileInfo(nazwaPliku);
                // The target keeps only the local file name, placed in the current server folder.
                Uri adres = new Uri(BiezacaSciezka + "/" + plik.Name);
                klient.Credentials = new NetworkCredential(username, haslo);
                // Set to false only when the local file exists and the upload starts.
                wyslane = !plik.Exists;
                if (plik.Exists)
                {
                    klient.UploadFileCompleted += new UploadFileCompletedEventHandler(klient_UploadFileCompleted);
                    klient.UploadProgressChanged += new UploadProgressChangedEventHandler(klient_UploadProgressChanged);
                    klient.UploadFileAsync(adres, nazwaPliku);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        #region Obsluga zdarzenia pobierania pliku z serwera
        //Metody obslugujace zdarzenia zwiazane z procesem pobierania i wysylania pliku na serwer         
        public delegate void DProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e);
        /// <summary>
        /// The events pass on the WebClient events unchanged; handlers run wherever WebClient
        /// raises them, usually the thread that started the transfer.
        /// </summary>
        public event DProgressChangedEventHandler DProgressChanged;        
        protected virtual void OnDProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DProgressChanged != null)
                DProgressChanged(sender, e);
        }
        
        public delegate void DCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
        public event DCompletedEventHandler DCompleted;       
        protected virtual void OnDCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (DCompleted != null)
                DCompleted(sender, e);
        }
        #endregion

        #region Obsluga zdarzenia wysylania pliku na serwer FTP
        public delegate void UpCompletedEventHandler(object sender, UploadFileCompletedEventArgs e);
        public event UpCompletedEventHandler UpCompleted;
       
        protected virtual void OnUpCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            if (UpCompleted != null)
                UpCompleted(sender, e);
        }

        public delegate void UpProgressChangedEventHandler(object sender, UploadProgressChangedEventArgs e);
        public event UpProgressChangedEventHandler UpProgressChanged;
        
        protected virtual void OnUpProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            if (UpProgressChanged != null)
                UpProgressChanged(sender, e);
        }
        #endregion


        private void klient_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            OnUpCompleted(sender, e);
        }

        private void klient_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            OnUpProgressChanged(sender, e);
        }

        private void klient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            OnDProgressChanged(sender, e);
        }

        private void klient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            OnDCompleted(sender, e);
        }
    }
}
