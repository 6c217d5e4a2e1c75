/*
 * Produces or rewrites the JavaScript block tied to one screen and control. GetCodeBlock looks up
 * the chosen widget in GetCodeTemplate, fills that template with the screen and control names, and
 * searches the current file for the block's start marker built by GetPattern. If the marker is
 * absent, it returns a new block for the caller to append. If the marker is present, it leaves the
 * block alone, or replaces it in place when RenderedList holds a different widget for the same
 * key. Callers must update RenderedList only after this call.
 */
using EJ.Web.Resources;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using System;
using System.Linq;

namespace EJ.Web.Editors
{
    class CodeSnippet
    {
        /// <summary>
        /// Returns the text to append, or an empty string when the file already holds the block. A
        /// null controlEntry falls back to the report viewer template. filePath must name an
        /// existing file, because every read opens it with FileMode.Open.
        /// </summary>
        public static string GetCodeBlock( IBindablePropertyEntry controlEntry, string screenName, string controlName, string filePath)
        {
            string finalString = string.Empty;
            string oldBlock, newBlock;
            int startIndex;
            int length;
            string renderedControl="";
            // Same key format that EJWebControl and the screen templates use in RenderedList:
            // screen name directly followed by control name.
            string keyString = screenName + controlName;
            string controlString = string.Empty;
            if (controlEntry != null)
            {
                controlString = (string)controlEntry.Entry.PropertyValue.Value;
            }
            else
            {
                controlString = "ejReportViewer";
            }
            RenderedList.items.TryGetValue(keyString, out renderedControl);
            if (Content.GetFileContent(filePath).Contains(GetPattern(screenName, controlName)))
            {
                
                // Only rewrites when the widget recorded for this screen and control differs from
                // the one chosen now; a missing key leaves renderedControl null and the file untouched.
                if (renderedControl != null && renderedControl != controlString)
                {
                    startIndex = Content.GetFileContent(filePath).IndexOf(GetPattern(screenName, controlName));
                    finalString = Content.GetFileContent(filePath).Substring(startIndex + GetPattern(screenName, controlName).Length);
                    length = finalString.IndexOf(EJControlResource.BookMark);
                    length = length < 0 ? finalString.Length : length;
                    // Turns the bookmark's offset into an end index within the whole file.
                    // Example: the marker found at 100 with length 20 and the bookmark 50
                    // characters after it give 50 + 100 + 20 = 170, so oldBlock is the 70
                    // characters from 100, starting at the marker and stopping just before the
                    // bookmark; with no bookmark the block runs to the end of the file.
                    length = length + startIndex + GetPattern(screenName, controlName).Length;
                    oldBlock = Content.GetFileContent(filePath).Substring(startIndex, length - startIndex);
                    newBlock = string.Format(GetCodeTemplate(controlString), screenName, controlName);
                    // Replace swaps every occurrence of the old text, and each GetFileContent call
                    // rereads the file from disk.
                    finalString = Content.GetFileContent(filePath).Replace(oldBlock, newBlock);

                    // The single-argument StreamWriter overwrites the file with the whole
                    // rewritten text rather than appending.
                    System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(filePath);
                    objStreamWriter.Write(finalString);
                    objStreamWriter.Close();
                   
                }
                // The empty return makes Content.WriteContent skip its append, so the block
                // already in the file is not duplicated.
                return string.Empty;
            }
            return string.Format(GetCodeTemplate(controlString), screenName, controlName);
        }
        static String GetPattern(String screenName, String controlName)
        {
            return string.Format(EJControlResource.RenderFormat, screenName, controlName);
        }

        /// <summary>
        /// Maps a widget name to its resource template, whose {0} and {1} receive the screen and
        /// control names; any unlisted name yields the Empty resource.
        /// </summary>
        static string GetCodeTemplate(string controlname)
        {
            switch (controlname)
            {
                case "ejDatePicker":
                    return EJControlResource.ejDatePicker;
                case "ejTimePicker":
                    return EJControlResource.ejTimePicker;
                case "ejDateTimePicker":
                    return EJControlResource.ejDateTimePicker;

                case "ejNumericTextBox":
                    return EJControlResource.ejNumericTextBox;
                case "ejCurrencyTextBox":
                    return EJControlResource.ejCurrencyTextBox;
                case "ejPercentageTextBox":
                    return EJControlResource.ejPercentageTextBox;

                case "ejMaskEdit":
                    return EJControlResource.ejMaskEdit;

                case "ejRating":
                    return EJControlResource.ejRating;
                case "ejSlider":
                    return EJControlResource.ejSlider;
                case "ejProgressBar":
                    return EJControlResource.ejProgressBar;

                case "ejAutoComplete":
                    return EJControlResource.ejAutoComplete;
                case "ejDropDownList":
                    return EJControlResource.ejDropDownList;

                case "ejTagCloud":
                    return EJControlResource.ejTagCloud;
                case "ejSchedule":
                    return EJControlResource.ejSchedule;

                case "ejCircularGauge":
                    return EJControlResource.ejCircularGauge;
                case "ejLinearGauge":
                    return EJControlResource.ejLinearGauge;
                case "ejDigitalGauge":
                    return EJControlResource.ejDigitalGauge;

                case "ejRTE":
                    return EJControlResource.ejRTE;

                case "ejGrid":
                    return EJControlResource.ejGrid;

                case "ejReportViewer":
                    return EJControlResource.ejReportViewer;
                default:
                    return EJControlResource.Empty;


            }
        }
    }
}
