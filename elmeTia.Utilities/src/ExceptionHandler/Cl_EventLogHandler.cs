/*
 * Writes exceptions to the Windows event log under a source named after the program. Before
 * writing, it registers that source in a log named by GetShortProgramName, moving it there if it
 * was registered to another log.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.ComponentModel;

namespace elmeTia.Utilities.ExceptionHandler
{
	public class Cl_EventLogHandler : I_HandleException
	{
		private I_ProgramName vrcProgramName;
		private Cl_ExceptionHelper vrcExceptionHelper = new Cl_ExceptionHelper();

		public Cl_EventLogHandler(I_ProgramName vrpProgramName)
		{
			vrcProgramName = vrpProgramName;
		}

		public void HandleException(Exception vrpException)
		{
			// Event log API failures are swallowed so logging never raises these four exception
			// types; InvalidOperationException is logged as a warning, anything else as an error.
			try
			{
				if (CheckSourceExists(vrcProgramName.ProgramName, GetShortProgramName()))
				{
					EventLog.WriteEntry(vrcProgramName.ProgramName, vrcExceptionHelper.GetStringFromException(vrpException),
											vrpException is InvalidOperationException ? EventLogEntryType.Warning : EventLogEntryType.Error);
				}
			}
			catch (ArgumentException){}
			catch (SecurityException){}
			catch (InvalidOperationException){}
			catch (Win32Exception){}
		}

		private bool CheckSourceExists(string vrpSource, string vrpLogName)
		{
			if (EventLog.SourceExists(vrpSource))
			{
				using (EventLog vrlEventLog = new EventLog { Source = vrpSource })
				{
					// A source bound to a different log is deleted so the next step recreates it
					// under vrpLogName.
					if (vrlEventLog.Log != vrpLogName)
					{
						EventLog.DeleteEventSource(vrpSource);
					}
				}
			}

			if (!EventLog.SourceExists(vrpSource))
			{
				try
				{
					EventLog.CreateEventSource(vrpSource, vrpLogName);
					if (!vrpLogName.StartsWith("."))
					{
						EventLog.WriteEntry(vrpSource, String.Format("Event Log Created '{0}'/'{1}'", vrcProgramName.ProgramName, vrpSource),
											EventLogEntryType.Information);
					}
				}
				catch(ArgumentException) when (!vrpLogName.StartsWith("."))
				{
					// If the log name is rejected, the attempt is retried once with a dot prefix;
					// a rejected dot-prefixed name reaches HandleException, which swallows it.
					return CheckSourceExists(vrpSource, String.Format(".{0}", vrpLogName));
				}
			}
			return EventLog.SourceExists(vrpSource);
		}

		private string GetShortProgramName()
		{
			string vrlProgramName = vrcProgramName.ProgramName;
			if ((vrlProgramName.StartsWith("inDodatki NAV - ") || vrlProgramName.StartsWith("inDodatki - ")))
			{
				// For names with either prefix, keeps the trimmed text after the prefix's dash,
				// found by searching from index 9; other names are used whole.
				vrlProgramName = vrlProgramName.Substring(vrlProgramName.IndexOf("-", 9) + 1).Trim();
			}

			return vrlProgramName;
		}
	}
}
