/*
 * Appends each exception as a text block to the file at the given path: a separator line, the
 * current time and the text from Cl_ExceptionHelper.
 */
using System;
using System.IO;
using System.Text;

namespace elmeTia.Utilities.ExceptionHandler
{
	public class Cl_SimpleLogToFileHandler : I_HandleException
	{
		private string vrcFilePath;
		private Cl_ExceptionHelper vrcExceptionHelper = new Cl_ExceptionHelper();

		public Cl_SimpleLogToFileHandler(string vrpFilePath)
		{
			vrcFilePath = vrpFilePath;
		}

		public void HandleException(Exception vrpException)
		{
			// FileMode.Append creates a missing file; open or write errors reach the caller, and
			// text is encoded with code page 1250.
			using (FileStream vrlFileStream = new FileStream(vrcFilePath, FileMode.Append))
			{
				StreamWriter vrlWriter = new StreamWriter(vrlFileStream, Encoding.GetEncoding(1250));
				vrlWriter.Write("#########################\r\nDate: {0}\r\n\r\n{1}",
								  DateTime.Now, vrcExceptionHelper.GetStringFromException(vrpException), vrpException.Message);
				vrlWriter.Flush();
				vrlWriter.Close();
			}
		}
	}
}
