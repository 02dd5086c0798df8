/*
 * Combines the message box and event log handlers: the user sees the message first, then it is
 * logged, so if showing it throws, nothing is logged.
 */
using System;

namespace elmeTia.Utilities.ExceptionHandler
{
	public class Cl_StandardLog : I_HandleException
	{
		protected Cl_EventLogHandler vrcLogHandler;
		protected Cl_SimpleMessageBoxHandler vrcMessageBoxHandler;

		public Cl_StandardLog(I_ProgramName vrpProgramName, Cl_ProgramMessages vrpProgramMessages)
		{
			vrcLogHandler = new Cl_EventLogHandler(vrpProgramName);
			vrcMessageBoxHandler = new Cl_SimpleMessageBoxHandler(vrpProgramMessages);
		}

		public void HandleException(Exception vrpException)
		{
			vrcMessageBoxHandler.HandleException(vrpException);
			vrcLogHandler.HandleException(vrpException);
		}
	}
}
