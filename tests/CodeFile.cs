using System;
using System.IO;

namespace EJ.Design.Tests
{
    static class CodeFile
    {
        /// <summary>
        /// Runs a render-code click on a temporary code file that holds the given text, and returns
        /// the file's text after it.
        /// </summary>
        public static string AfterClick(string fileText, Action<string> click)
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, fileText);
                click(path);
                return File.ReadAllText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
