/*
 * Starts a Subiekt session through a GTClass object and ends it again. Polacz reads server,
 * database, login and authentication mode from a SQL Server connection string, sets them and the
 * operator credentials on ogt, and calls Uruchom, keeping the result in sub. Rozlacz and Dispose
 * both call Zakoncz on sub and clear it, so Polacz can open a new session afterwards. After
 * Dispose, ogt is null and Polacz returns 1.
 */
using System;
using InsERT;
using System.Data.SqlClient;

namespace elmeTia.Sfera
{
    class Cl_SferaGT : IDisposable
    {
        /// <summary>
        /// Public, so callers work on the session directly; it is null before a successful Polacz
        /// and after Rozlacz or Dispose.
        /// </summary>
        public Subiekt sub;
        private GT ogt;

        public Cl_SferaGT()
        {
            ogt = new InsERT.GTClass();
            sub = null;
        }

        /// <summary>
        /// Set once Dispose has run, so a repeated Dispose skips the cleanup branch.
        /// </summary>
        bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // free other managed objects that implement
                    // IDisposable only
                }

                if (sub != null)
                {
                    sub.Zakoncz();
                    sub = null;
                }
                ogt = null;
            }
            disposed = true; 
        }


        #region Polaczenia z Sfera
        /// <summary>
        /// Returns 0 on success, 1 after Dispose, and 2 while a session is already held, without
        /// touching it. Failures from parsing or starting are rethrown, and sub stays null, though
        /// ogt keeps the properties already set.
        /// </summary>
        public int Polacz(string subConnectionString, string subOperator, string subOperatorHaslo)
        {
            if (ogt == null)
              return 1;
            else if (sub != null)           
              return 2;
            else
            {
                try
                {
                    // The connection string is only parsed here (keys in any case, values as given), never opened.
                    SqlConnectionStringBuilder polaczenie = new SqlConnectionStringBuilder(subConnectionString);
                    ogt.Serwer = polaczenie.DataSource;
                    //Interpretacja stringa połączeniowego aby połączyć się z Bazą subiekta
                    string subBaza = polaczenie.InitialCatalog;
                    string subUzytkownik = polaczenie.UserID;
                    string subUzytkownikHaslo = polaczenie.Password;

                    // Integrated Security selects Windows login, and the login and password read
                    // above are then not relied on; otherwise they make the SQL (mixed) login.
                    if (!polaczenie.IntegratedSecurity) ogt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaMieszana;
                    else ogt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaWindows;

                    ogt.Baza = subBaza;
                    ogt.Uzytkownik = subUzytkownik;
                    // Only the database password goes through Szyfruj; the operator password below
                    // is passed as given.
                    ogt.UzytkownikHaslo = new DodatkiClass().Szyfruj(subUzytkownikHaslo);
                    ogt.Operator = subOperator;

                    ogt.OperatorHaslo = subOperatorHaslo;
                    // The two launch flags are combined into one Int32 mask with a bitwise OR.
                    sub = (Subiekt)ogt.Uruchom(0, (Int32)UruchomEnum.gtaUruchomNowy | (Int32)UruchomEnum.gtaUruchomWTle);
                    return 0;
                }
                catch (Exception e)
                {   
                    throw e;
                }
            }            
        }

        /// <summary>
        /// Same steps as the three-argument overload, then MagazynId is set on the new session. If
        /// that assignment throws, sub is already set, so Rozlacz is still needed before Polacz can
        /// run again.
        /// </summary>
        public int Polacz(string subConnectionString, string subOperator, string subOperatorHaslo, int subMagazynId)
        {            
            if (ogt == null)
                return 1;
            else if (sub != null)
                return 2;
            else
            {
                try
                {
                    SqlConnectionStringBuilder polaczenie = new SqlConnectionStringBuilder(subConnectionString);
                    ogt.Serwer = polaczenie.DataSource;
                    //Interpretacja stringa połączeniowego aby połączyć się z Bazą subiekta
                    string subBaza = polaczenie.InitialCatalog;
                    string subUzytkownik = polaczenie.UserID;
                    string subUzytkownikHaslo = polaczenie.Password;

                    if (!polaczenie.IntegratedSecurity) ogt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaMieszana;
                    else ogt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaWindows;

                    ogt.Baza = subBaza;
                    ogt.Uzytkownik = subUzytkownik;
                    ogt.UzytkownikHaslo = new DodatkiClass().Szyfruj(subUzytkownikHaslo);
                    ogt.Operator = subOperator;
                    
                    ogt.OperatorHaslo = subOperatorHaslo;                    
                    sub = (Subiekt)ogt.Uruchom(0, (Int32)UruchomEnum.gtaUruchomNowy | (Int32)UruchomEnum.gtaUruchomWTle);

                    sub.MagazynId = subMagazynId;
                    return 0;
                }
                catch (Exception e)
                {
                    throw e;               
                }
            }                     
        }

        /// <summary>
        /// With no open session this does nothing; once sub is cleared, Polacz no longer returns 2.
        /// </summary>
        public void Rozlacz()
        {
            try
            {
                if (sub != null)
                {
                    sub.Zakoncz();
                    sub = null;
                }
            }
            catch (Exception e)
            {
                throw e;                
            }
        }
        #endregion         
    }
}
