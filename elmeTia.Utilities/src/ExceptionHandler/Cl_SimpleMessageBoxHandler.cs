/*
 * Shows an exception's message to the user, as a warning for InvalidOperationException and as an
 * error for every other type; the stack trace is not shown.
 */
using System;

namespace elmeTia.Utilities.ExceptionHandler
{
	public class Cl_SimpleMessageBoxHandler : I_HandleException
	{
		private Cl_ProgramMessages vrcMessages;

		public Cl_SimpleMessageBoxHandler(Cl_ProgramMessages vrpMessages)
		{
			vrcMessages = vrpMessages;
		}

		public void HandleException(Exception vrpException)
		{
			if (vrpException is InvalidOperationException)
			{
				vrcMessages.Warning(vrpException.Message, E_WhitespaceCharacterType.Dot);
			}
			else
			{
				vrcMessages.Error(vrpException.Message, E_WhitespaceCharacterType.Dot);
			}
		}
	}
}
