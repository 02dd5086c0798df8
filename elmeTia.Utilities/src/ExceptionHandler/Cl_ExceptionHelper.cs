/*
 * Turns an exception and its chain of inner exceptions into one text, each as its message, a
 * colon, a line break and its stack trace, separated by blank lines.
 */
using System;
using System.Text;

namespace elmeTia.Utilities.ExceptionHandler
{
	public class Cl_ExceptionHelper
	{
		private void GetInnerExceptionString(Exception vrpEx, StringBuilder vrpSb)
		{
			// Recurses down the chain, so the text runs from the outermost exception to the
			// innermost.
			if (vrpEx.InnerException != null)
			{
				vrpSb.Append(Environment.NewLine).Append(Environment.NewLine);
				GetException(vrpEx.InnerException, vrpSb);
				GetInnerExceptionString(vrpEx.InnerException, vrpSb);
			}
		}

		private void GetException(Exception vrpEx, StringBuilder vrpSb)
		{
			vrpSb.Append(vrpEx.Message + ":" + Environment.NewLine + vrpEx.StackTrace);
		}

		public string GetStringFromException(Exception vrpException)
		{
			StringBuilder vrlSb = new StringBuilder();

			GetException(vrpException, vrlSb);
			GetInnerExceptionString(vrpException, vrlSb);

			return vrlSb.ToString();
		}
	}
}
