/*
 * Validates the program's license and turns the result into a verdict. Verification runs
 * CheckLicense and maps its integer code to a message, offering the user another file on failure.
 * CheckLicense reads licencja.txt from the startup folder, or a file the user picked, and decrypts
 * it. It checks the fields in order against the registered license types, the database VAT number,
 * an expiry date and the program version, storing them in the base fields. It then copies a newly
 * picked file over licencja.txt.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using elmeTia.Utilities.Security;
using elmeTia.Utilities.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.License;

namespace elmeTia.Utilities
{
	public class Cl_License : Cl_LicenseBase
	{
		public Cl_License(I_Common vrpCommon, IEnumerable<I_LicenseDetails> vrpLicenseTypes)
		{
			vrcCommon = vrpCommon;
			vrcLicenseTypes = vrpLicenseTypes;
			vrcSwitchLicense = false;
			vrcLicenseFile = string.Empty;
			vrcVatNumber = string.Empty;
			Demo = false;
			vrcPrivliges = string.Empty;
			vrcCompanyName = string.Empty;
			vrcNumberOfLicenses = 0;
			vrcVersion = string.Empty;
		}

		public override E_LicenseVerification Verification()
		{
			int vrlResult = CheckLicense();
			if (vrlResult == 1)
			{
				return E_LicenseVerification.LicenseOK;
			}

			string vrlMessage;
			switch (vrlResult)
			{
				case -1:
					vrlMessage = Cl_ErrorMessages.vrsNoLicenseFile;
					break;
				case -2:
					vrlMessage = Cl_ErrorMessages.vrsCannotReadLicense;
					break;
				case -3:
					vrlMessage = Cl_ErrorMessages.vrsWrongProgram;
					break;
				case -4:
					vrlMessage = Cl_ErrorMessages.vrsWrongVatNumber;
					break;
				case -5:
					vrlMessage = Cl_ErrorMessages.vrsLicenseExpired;
					break;
				case -6:
					vrlMessage = Cl_ErrorMessages.vrsWrongeLicenseDate;
					break;
				case -8:
					vrlMessage = Cl_ErrorMessages.vrsWrongLicenseNumber;
					break;
				case -9:
					vrlMessage = Cl_ErrorMessages.vrsSameLicenseFile;
					break;
				case -10:
					vrlMessage = Cl_ErrorMessages.vrsCannotCheckVersion;
					break;
				case -11:
					vrlMessage = Cl_ErrorMessages.GetWrongVersionError(vrcCommon.ProgramName);
					break;
				case -20:
					vrlMessage = Cl_ErrorMessages.vrsLicenseSaveFailed;
					break;
				default:
					vrlMessage = Cl_ErrorMessages.vrsWrongLicenseFile;
					break;
			}

			// The failing code is kept for ErrorCode; a later success does not clear it.
			vrcErrorCode = vrlResult;
			// A VAT mismatch returns WrongVAT without a prompt unless vrcConnect is set; every
			// other failure offers to load another file.
			if (vrlResult != -4 || vrcConnect)
			{
				if (Cl_Message.Messages.Question(vrlMessage + Environment.NewLine + Cl_Utilities.vrsLoadNewLicenseFileQuestion, E_WhitespaceCharacterType.QuestionMark))
				{
					// SwitchLicenseFile marks the check as a switch, clears vrcConnect and calls
					// Verification again, so the user can keep retrying, and a second VAT mismatch
					// then returns WrongVAT.
					return SwitchLicenseFile(false, false);
				}
			}
			else
			{
				return E_LicenseVerification.WrongVAT;
			}
			return E_LicenseVerification.LicenseRejected;
		}

		private int CheckLicense()
		{
			string vrlEnDecryptedFile;
			bool vrlSaveLicense = false;
			string vrlBackDirFile = Application.StartupPath + @"\licencja.txt";

			// On a switch, SwitchLicenseFile has already set vrcLicenseFile and the file is always
			// saved; otherwise an empty path from a cancelled dialog gives -1.
			if (!vrcSwitchLicense)
			{
				if (File.Exists(vrlBackDirFile))
				{
					vrcLicenseFile = vrlBackDirFile;
				}
				else
				{
					vrcLicenseFile = GetLicenseFile();

					if (vrcLicenseFile.Length > 0)
						vrlSaveLicense = true;
					else
						return -1;
				}
			}
			else
				vrlSaveLicense = true;

			try { vrlEnDecryptedFile = Cl_DataEncryption.DecryptFile(vrcLicenseFile); }
			catch (Exception) { return -2; }
			if (string.IsNullOrEmpty(vrlEnDecryptedFile))
				return -2;

			string vrlPattern = Cl_Utilities.vrsLicenseRegex;
			MatchCollection vrlMatches = Regex.Matches(vrlEnDecryptedFile, vrlPattern);

			// Each match's linia group is one field, known only by its position: a missing field
			// skips its check, and matches past the eighth are ignored.
			int vrlCounter = 1;
			foreach (Match vrlMatch in vrlMatches)
			{
				var vrlLine = vrlMatch.Groups["linia"].Value;
				switch (vrlCounter)
				{
					case 1:
						// The name must equal exactly one registered type; SingleOrDefault throws
						// if several do. The current license and system type are set before later
						// fields are checked, so they stay set if a later field rejects the file.
						var vrlTypeOfLicense = vrcLicenseTypes.SingleOrDefault(l => l.LicenseName == vrlLine);

						if (vrlTypeOfLicense == null)
							return -3;

						vrcCommon.CurrentLicense = vrlTypeOfLicense;
						
						Cl_ProgramProperties.SystemType = vrlTypeOfLicense.System;
						break;
					case 2:
						vrcVatNumber = GetVatNumber();

						// Queries the database here; the license value is trimmed, while the
						// database value comes back from GetVatNumber without dashes or spaces.
						if (vrcVatNumber != vrlLine.Trim())
							return -4;

						if (vrlLine.Trim() == Cl_Utilities.vrsDemoVatNumber)
							Demo = true;
						else
							Demo = false;
						break;
					case 3:
						vrcPrivliges = vrlLine;
						break;
					case 4:
						vrcCompanyName = vrlLine;
						break;
					case 5:
						vrcCompanyName = vrcCompanyName + Environment.NewLine + vrlLine;
						break;
					case 6:
						// An empty date means no expiry. A date before today gives -5, text not in
						// yyyy-MM-dd form gives -6, and today's date passes.
						if (vrlLine != string.Empty)
						{
							try
							{
								DateTime vrlDate = DateTime.ParseExact(vrlLine, "yyyy-MM-dd", null);

								if (vrlDate < DateTime.Today)
									return -5;
							}
							catch
							{
								return -6;
							}
						}
						break;
					case 7:
						// An empty count leaves vrcNumberOfLicenses unchanged; non-numeric text
						// gives -8.
						if (vrlLine != string.Empty)
						{
							try
							{
								vrcNumberOfLicenses = Convert.ToInt32(vrlLine);
							}
							catch
							{
								return -8;
							}
						}
						break;
					case 8:
						if (vrlLine != string.Empty)
						{
							try
							{
								vrcVersion = vrlLine;

								if (vrcVersion != vrcCommon.ProgramVersion)
									return -11;
							}
							catch
							{
								return -10;
							}
						}
						break;
				}
				vrlCounter += 1;
			}

			if (vrlSaveLicense)
			{
				try
				{
					FileInfo vrlFi = new FileInfo(vrlBackDirFile);
					byte[] vrlBackDirFileByte = null;

					if (vrlFi.Exists)
					{
						vrlFi.IsReadOnly = false;
						vrlBackDirFileByte = File.ReadAllBytes(vrlBackDirFile);
					}

					byte[] vrlLicenseFileByte = File.ReadAllBytes(vrcLicenseFile);


					// Picking licencja.txt itself, or a file with identical bytes, gives -9 and
					// nothing is copied; any I/O error in this block gives -20.
					if (vrlBackDirFile == vrcLicenseFile || (vrlBackDirFileByte != null && vrlBackDirFileByte.SequenceEqual(vrlLicenseFileByte)))
						return -9;

					File.Copy(vrcLicenseFile, vrlBackDirFile, true);
				}
				catch
				{
					return -20;
				}
			}

			return 1;
		}
	}
}
