/*
 * Unit tests for the smaller helpers: file and event-log exception handlers, the exception text
 * builder, reflection over Cl_DictionaryType fields, text encryption, message punctuation and
 * appearance presets. Thrown gives each exception a real stack trace, so the log test can look for
 * the throwing method's name. The nested classes provide inputs: Cl_Kinds mixes dictionary-type
 * and plain fields, Cl_TestMessages exposes a protected helper, and Cl_NoName returns an empty
 * program name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using elmeTia.Utilities;
using elmeTia.Utilities.AppearanceManager;
using elmeTia.Utilities.ExceptionHandler;
using elmeTia.Utilities.Extensions;
using elmeTia.Utilities.Reflection;
using elmeTia.Utilities.Security;
using Xunit;

namespace Tests.Utilities
{
    public class UtilitiesTests
    {
        /// <summary>
        /// Only the two Cl_DictionaryType fields should be collected; the int field Other must be
        /// skipped, which is why the dictionary and list each hold exactly two entries.
        /// </summary>
        private class Cl_Kinds
        {
            public static Cl_DictionaryType Order = new Cl_DictionaryType(1, "Zamówienie");
            public static Cl_DictionaryType Invoice = new Cl_DictionaryType(2, "Faktura");
            public static int Other = 5;
        }

        /// <summary>
        /// Exists only to reach the protected AddWhitespaceCharacterAtTheEnd from the test.
        /// </summary>
        private class Cl_TestMessages : Cl_ProgramMessages
        {
            public Cl_TestMessages() : base(null) { }
            public string End(string vrpMessage, E_WhitespaceCharacterType vrpType) => AddWhitespaceCharacterAtTheEnd(vrpMessage, vrpType);
        }

        private static Exception Thrown(Exception vrpException)
        {
            // An exception that is created but never thrown has no stack trace; throwing and
            // catching it here fills the trace in, with this method in it.
            try { throw vrpException; } catch (Exception ex) { return ex; }
        }

        [Fact]
        public void LogToFile_AppendsEachExceptionInCodePage1250()
        {
            // GetTempFileName creates an empty file, and the handler must append to it; each entry
            // carries one "Date: " header, so a count of 2 shows nothing was overwritten.
            string vrlPath = Path.GetTempFileName();
            var vrlHandler = new Cl_SimpleLogToFileHandler(vrlPath);

            vrlHandler.HandleException(Thrown(new InvalidOperationException("Błąd zapisu zamówienia")));
            vrlHandler.HandleException(Thrown(new ArgumentException("Żółty")));

            // Read back in code page 1250 so the Polish letters in the messages compare equal to
            // the expected text.
            string vrlLog = File.ReadAllText(vrlPath, Encoding.GetEncoding(1250));
            File.Delete(vrlPath);
            Assert.Equal(2, Regex.Matches(vrlLog, "Date: ").Count);
            Assert.Contains("Błąd zapisu zamówienia:", vrlLog);
            Assert.Contains("Żółty:", vrlLog);
            Assert.Contains(nameof(Thrown), vrlLog);
        }

        [Fact]
        public void ExceptionHelper_ListsWholeInnerChainOutermostFirst()
        {
            var vrlException = new Exception("zewnętrzny", new InvalidOperationException("środkowy", new ArgumentException("wewnętrzny")));

            string vrlText = new Cl_ExceptionHelper().GetStringFromException(vrlException);

            int vrlOuter = vrlText.IndexOf("zewnętrzny:"), vrlMiddle = vrlText.IndexOf("środkowy:"), vrlInner = vrlText.IndexOf("wewnętrzny:");
            // The outer message must start the text at position 0, followed by the middle one and
            // then the inner one, each followed by a colon.
            Assert.True(vrlOuter == 0 && vrlMiddle > vrlOuter && vrlInner > vrlMiddle, vrlText);
        }

        [Fact]
        public void ReflectionManager_TurnsDictionaryTypeFieldsIntoDictionaryAndList()
        {
            var vrlDictionary = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_Kinds));
            var vrlList = Cl_ReflectionManager.CreateListDictionaryTypeFromClass(typeof(Cl_Kinds));

            Assert.Equal(2, vrlDictionary.Count);
            Assert.Equal("Zamówienie", vrlDictionary[1]);
            Assert.Equal("Faktura", vrlDictionary[2]);
            Assert.Equal(new[] { Cl_Kinds.Order, Cl_Kinds.Invoice }, vrlList);
        }

        private class Cl_NoName : I_ProgramName
        {
            public string ProgramName => "";
        }

        [Fact]
        public void EventLogHandler_SourceCannotBeCreated_SwallowsTheFailure()
        {
            // An empty program name means the event source cannot be created; the test passes as
            // long as HandleException does not throw.
            new Cl_EventLogHandler(new Cl_NoName()).HandleException(Thrown(new InvalidOperationException("Błąd")));
        }

        [Theory]
        [InlineData("Program testowy\r\n1234567890\r\nPełne\r\nFirma Żółć sp. z o.o.\r\n\r\n2030-12-31\r\n3\r\n1.0.0.0")]
        [InlineData("28304 zamówień")] // its ciphertext begins with the bytes of a UTF-16 byte order mark
        public void DataEncryption_EncryptedTextDecryptsBack(string vrpText)
        {
            string vrlEncrypted = Cl_DataEncryption.EncryptText(vrpText);

            // NotEqual shows the text was actually transformed, and the round trip must restore it
            // exactly, including line breaks, an empty line and Polish letters.
            Assert.NotEqual(vrpText, vrlEncrypted);
            Assert.Equal(vrpText, Cl_DataEncryption.DecryptText(vrlEncrypted));
        }

        [Fact]
        public void ProgramMessages_EndsMessageWithRequestedPunctuationOnce()
        {
            var vrlMessages = new Cl_TestMessages();

            // Surrounding spaces are trimmed before the dot is added, a message already ending in
            // "!" is left alone even when a dot is requested, and None leaves the text unchanged.
            Assert.Equal("Zapisano.", vrlMessages.End(" Zapisano ", E_WhitespaceCharacterType.Dot));
            Assert.Equal("Zapisano!", vrlMessages.End("Zapisano!", E_WhitespaceCharacterType.Dot));
            Assert.Equal("Zapisać?", vrlMessages.End("Zapisać", E_WhitespaceCharacterType.QuestionMark));
            Assert.Equal("Zakończono eksport", vrlMessages.End("Zakończono eksport", E_WhitespaceCharacterType.None));
        }

        [Fact]
        public void AppearancePreset_SetsItsColours()
        {
            var vrlAppearance = new AppearanceObject();

            // The LightRed preset must set the background to white, the second gradient colour to
            // light pink and the text to black.
            vrlAppearance.SetPreset(E_AppearancePreset.LightRed);

            Assert.Equal(new[] { Color.White, Color.LightPink, Color.Black }, new[] { vrlAppearance.BackColor, vrlAppearance.BackColor2, vrlAppearance.ForeColor });
        }
    }
}
