/*
 * Reads and appends to the screen code files that CodeSnippet and EJWebControl work on.
 * GetFileContent opens an existing file (FileMode.Open throws when it is missing) and returns all
 * of its text. WriteContent appends the content plus a line break and does nothing for empty
 * input.
 */
using System;

namespace EJ.Web.Editors
{
    class Content
    {
        public static string GetFileContent(string path)
        {
            string fileContent = string.Empty;
            using (System.IO.FileStream fsSource = new System.IO.FileStream(path,
                System.IO.FileMode.Open))
            {
                using (System.IO.StreamReader srSource = new System.IO.StreamReader(fsSource))
                {
                    srSource.BaseStream.Position = 0;
                    fileContent = srSource.ReadToEnd();
                }
            }
            return fileContent;
        }
        public static void WriteContent(string content, string path)
        {
            if (!(content.Equals(string.Empty)))
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path, true))
                {
                    sw.WriteLine(content);
                }
            }

        }
    }
}
