/*
 * Holds the license state shared with derived checkers and the steps around their Verification.
 * SwitchLicenseFile gets a path from GetLicenseFile, marks the check as a switch and calls
 * Verification, optionally restarting the program on success. GetVatNumber reads the company VAT
 * number from the database over a new or a shared connection. The derived check fills the fields,
 * and the properties at the end expose them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using elmeTia.Utilities.Security;
using elmeTia.Utilities.Utilities;
using elmeTia.Utilities;

namespace elmeTia.Utilities.License
{
	public abstract class Cl_LicenseBase
	{
		protected IEnumerable<I_LicenseDetails> vrcLicenseTypes;
		/// <summary>
		/// Once SwitchLicenseFile sets this, it stays true, so later checks take vrcLicenseFile as
		/// given instead of looking for the saved copy.
		/// </summary>
		protected bool vrcSwitchLicense;
		protected string vrcLicenseFile;
		protected string vrcVatNumber;
		protected string vrcCompanyName;
		protected int vrcNumberOfLicenses;
		protected string vrcPrivliges;
		protected string vrcVersion;
		protected int vrcErrorCode;
		/// <summary>
		/// Lets a VAT mismatch be offered a new file instead of failing at once.
		/// </summary>
		protected bool vrcConnect;
		protected I_Common vrcCommon;

		public abstract E_LicenseVerification Verification();

		public E_LicenseVerification SwitchLicenseFile(bool vrpRestart, bool vrpConnect)
		{
			return SwitchLicenseFile(vrpRestart, vrpConnect, string.Empty);
		}

		public E_LicenseVerification SwitchLicenseFile(bool vrpRestart, bool vrpConnect, string vrpProgramName)
		{
			vrcSwitchLicense = true;
			vrcConnect = vrpConnect;

			if (vrpProgramName != string.Empty)
			{
				vrcLicenseFile = GetLicenseFile(vrpProgramName);
			}
			else
			{
				vrcLicenseFile = GetLicenseFile();
			}

			// A cancelled dialog gives LicenseRejected without running Verification; a program
			// name only changes the dialog title.
			if (vrcLicenseFile.Trim().Length > 0)
			{
				E_LicenseVerification vrlResult = Verification();
				// With vrpRestart, a successful switch shows a notice and restarts the program;
				// without it, success only shows a notice, and any other verdict is passed back.
				if (vrpRestart && vrlResult == E_LicenseVerification.LicenseOK)
				{
					Cl_Message.Messages.Message(Cl_Utilities.vrsNewLicenseLoaded, E_WhitespaceCharacterType.Dot);
					Cl_ApplicationMethods vrlApp = new Cl_ApplicationMethods();
					vrlApp.RestartProgram();
					return E_LicenseVerification.LicenseOK;
				}
				else
				{
					if (vrlResult == E_LicenseVerification.LicenseOK)
					{
						Cl_Message.Messages.Message(Cl_Utilities.vrsSwitchSuccess, E_WhitespaceCharacterType.Dot);
					}
					return vrlResult;
				}
			}

			return E_LicenseVerification.LicenseRejected;
		}

		protected string GetLicenseFile()
		{
			return GetLicenseFile(string.Empty);
		}

		protected string GetLicenseFile(string vrpProgramName)
		{
			using (OpenFileDialog vrlOpen = new OpenFileDialog())
			{

				vrlOpen.Filter = Cl_Utilities.vrsOpenFileFilter;
				vrlOpen.FilterIndex = 1;
				if (vrpProgramName == string.Empty)
				{
					vrlOpen.Title = Cl_Utilities.vrsOpenFileTitle;
				}
				else
				{
					vrlOpen.Title = Cl_Utilities.vrsOpenFileTitlePlusName + vrpProgramName;
				}
				// The dialog starts in the program folder, and RestoreDirectory puts the current
				// directory back afterwards; cancelling returns an empty string.
				vrlOpen.InitialDirectory = Application.StartupPath;
				vrlOpen.RestoreDirectory = true;
				vrlOpen.Multiselect = false;

				if (vrlOpen.ShowDialog() == DialogResult.OK)
				{
					return vrlOpen.FileName;
				}
			}
			return string.Empty;
		}

		protected string GetVatNumber()
		{
			// The shared Cl_Connection.Connection is not opened here, so ExecuteScalar needs it
			// already open.
			if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
			{
				return GetVatNumberConnectionString();
			}
			return GetVatNumberConnection();
		}

		protected string GetVatNumberConnectionString()
		{
			string vrlVatNumber = string.Empty;
			using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
			{
				SqlCommand vrlCommand = vrlConnection.CreateCommand();
				vrlCommand.CommandType = CommandType.Text;
				vrlCommand.CommandText = Cl_Utilities.vrsGetVatNumberCommand;
				vrlConnection.Open();
				vrlVatNumber = Convert.ToString(vrlCommand.ExecuteScalar());
			}

			if (!string.IsNullOrEmpty(vrlVatNumber))
			{
				// A null or DBNull result becomes an empty string through Convert.ToString;
				// otherwise dashes and spaces are removed, so 12-34 56 becomes 123456.
				vrlVatNumber = vrlVatNumber.Replace("-", "").Replace(" ", "").Trim();
			}
			else
			{
				vrlVatNumber = string.Empty;
			}

			return vrlVatNumber;
		}

		protected string GetVatNumberConnection()
		{
			string vrlVatNumber = string.Empty;
			SqlCommand vrlCommand = Cl_Connection.Connection.CreateCommand();
			vrlCommand.CommandType = CommandType.Text;
			vrlCommand.CommandText = Cl_Utilities.vrsGetVatNumberCommand;
			vrlVatNumber = Convert.ToString(vrlCommand.ExecuteScalar());

			if (!string.IsNullOrEmpty(vrlVatNumber))
			{
				vrlVatNumber = vrlVatNumber.Replace("-", "").Replace(" ", "").Trim();
			}
			else
			{
				vrlVatNumber = string.Empty;
			}

			return vrlVatNumber;
		}

		public bool Demo { get; set; }
		public string VatNumber { get { return vrcVatNumber; } }
		public string CompanyName { get { return vrcCompanyName; } }
		public int NumberOfLicenses { get { return vrcNumberOfLicenses; } }
		public string Privliges { get { return vrcPrivliges; } }
		public string Version { get { return vrcVersion; } }
		/// <summary>
		/// The code of the last failed check; a later success leaves it unchanged.
		/// </summary>
		public int ErrorCode { get { return vrcErrorCode; } }
	}
}
