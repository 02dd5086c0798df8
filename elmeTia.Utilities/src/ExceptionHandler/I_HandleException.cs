/*
 * Single-method contract for handling an exception.
 */
using System;

namespace elmeTia.Utilities.ExceptionHandler
{
    /// <summary>
    /// Obsługa wyjątku.
    /// </summary>
    public interface I_HandleException
    {
        void HandleException(Exception vrpException);
    }
}
