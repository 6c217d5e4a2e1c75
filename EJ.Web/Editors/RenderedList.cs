/*
 * Maps screen name plus control name to the widget last written for that control, held in memory.
 */
using System.Collections.Generic;

namespace EJ.Web.Editors
{
    class RenderedList
    {
        public static  Dictionary<string, string> items = new Dictionary<string, string>();
    }
}
