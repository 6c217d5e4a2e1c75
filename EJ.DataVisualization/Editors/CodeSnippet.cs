/*
 * Produces and maintains the JavaScript block for a data visualization control in a screen's code
 * file. GetCodeBlock looks for the render pattern built from the screen and control names. When
 * the pattern is missing, it returns the formatted template for the caller to append. When the
 * pattern is present and the control recorded in RenderedList differs from the current one, it
 * replaces the block in place. Content reads and appends files, and the provider and editor
 * classes put the editor control onto the property page.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
namespace EJ.DataVisualization.Editors
{
    class CodeSnippet
    {
        /// <summary>
        /// Returns text to append, or an empty string whenever the pattern already exists, so the
        /// caller's WriteContent call adds nothing in that case. The file at filePath must already
        /// exist, because Content.GetFileContent opens it with FileMode.Open.
        /// </summary>
        public static string GetCodeBlock(Microsoft.LightSwitch.Designers.PropertyPages.ViewModel.IBindablePropertyEntry controlEntry, string screenName, string controlName, string filePath) 
        {
            string finalString = string.Empty;
            string newBlock = string.Empty;
            string oldBlock = string.Empty;
            int startpos = 0;
            string renderedControl = "";
            string key = screenName + controlName;
            // The key is screen name followed by control name, the same key the templates and the
            // edit link store under. When the key is absent, renderedControl is left null.
            RenderedList.items.TryGetValue(key, out renderedControl);
            int endPos = 0;
            int length;
          
            if (Content.GetFileContent(filePath).Contains(GetPattern(screenName, controlName)))
            {
                if (renderedControl != null)
                {
                    // The file is rewritten only when a control was recorded for this key and it
                    // differs from the control now selected in the property entry. With no record,
                    // or with the same control, the file is left as it is.
                    if (renderedControl != (string)controlEntry.Entry.PropertyValue.Value)
                    {
                        startpos = Content.GetFileContent(filePath).IndexOf(GetPattern(screenName, controlName));
                        finalString = Content.GetFileContent(filePath).Substring(startpos + GetPattern(screenName, controlName).Length);
                        length = finalString.IndexOf(Resources.EJVisualizationResource.BookMark);
                        // The old block runs from the start of the pattern up to, but not
                        // including, the first bookmark after it, or to the end of the file when
                        // no bookmark follows. For example, a pattern at 100 of length 20 with a
                        // bookmark 50 characters after it gives endPos 170 and a 70-character old
                        // block.
                        length = length < 0 ? finalString.Length : length;
                        endPos = length + startpos + GetPattern(screenName, controlName).Length;
                        oldBlock = Content.GetFileContent(filePath).Substring(startpos, endPos - startpos);
                        newBlock = string.Format(GetCodeTemplate((string)controlEntry.Entry.PropertyValue.Value), screenName, controlName);
                        // Replace swaps every occurrence of the old block text, and the whole file
                        // is then rewritten with the result.
                        finalString = Content.GetFileContent(filePath).Replace(oldBlock, newBlock);
                        System.IO.StreamWriter file = new System.IO.StreamWriter(filePath);
                        file.Write(finalString);
                        file.Close();
                    }
                }
                return string.Empty;
            }
            return string.Format(GetCodeTemplate((string)controlEntry.Entry.PropertyValue.Value), screenName, controlName);
        }

        /// <summary>
        /// The pattern marks where a control's block starts in the code file. RenderFormat is
        /// formatted with the screen name and control name as arguments 0 and 1.
        /// </summary>
        private static string GetPattern(string screenName, string controlName)
        {
            return string.Format(Resources.EJVisualizationResource.RenderFormat, screenName, controlName);
        }
        /// <summary>
        /// Maps a control name to its code template resource, which callers format with the screen
        /// name and control name. Any name not listed falls back to the Empty resource.
        /// </summary>
        private static string GetCodeTemplate(string controlname)
        {
            switch (controlname)
            {
                case "ejBulletGraph":
                    return Resources.EJVisualizationResource.ejBulletGraph;
                case "ejChart":
                    return Resources.EJVisualizationResource.ejChart;
                case "ejChart3D":
                    return Resources.EJVisualizationResource.ejChart3D;
                case "ejChartCombination":
                    return Resources.EJVisualizationResource.ejChartCombination;
                case "ejChartLive":
                    return Resources.EJVisualizationResource.ejChartLive;
                case "ejChartMultipleAxes":
                    return Resources.EJVisualizationResource.ejChartMultipleAxes;
                case "ejRangeNavigator":
                    return Resources.EJVisualizationResource.ejRangeNavigator;
                case "ejRangeNavigatorNumeric":
                    return Resources.EJVisualizationResource.ejRangeNavigatorNumeric;
                case "ejTreeMap":
                    return Resources.EJVisualizationResource.ejTreeMap;
                case "ejMap":
                    return Resources.EJVisualizationResource.ejMap;
            }
            return Resources.EJVisualizationResource.Empty;
        }
    }
    class Content
    {
        public static string GetFileContent(string path)
        {
            string content = string.Empty;
            // FileMode.Open throws if the file is absent, so callers create the file first.
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    reader.BaseStream.Position = 0;
                    content = reader.ReadToEnd();
                }
            }
            return content;
        }

        public static void WriteContent(string content, string path)
        {
            // Empty content is skipped. Otherwise the text is appended with a trailing line break,
            // and the file is created if needed.
            if (!content.Equals(string.Empty))
            {
                using (StreamWriter writer = new StreamWriter(path,true))
                {
                    writer.WriteLine(content);
                }
            }
        }
    }
    class Editor : Microsoft.LightSwitch.Designers.PropertyPages.UI.IPropertyValueEditor
    {
        /// <summary>
        /// The template holds only an EJDataVisualizationControl, so the property page shows that
        /// control as the editor.
        /// </summary>
        private const string ControlTemplate = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:ctl=\"clr-namespace:EJ.DataVisualization.Editors;assembly=EJ.DataVisualization.Design\"> <ctl:EJDataVisualizationControl/></DataTemplate>";
        public object Context { get { 
            return null; 
        } }

        public System.Windows.DataTemplate GetEditorTemplate(Microsoft.LightSwitch.Designers.PropertyPages.IPropertyEntry entry)
        {
            return System.Windows.Markup.XamlReader.Parse(ControlTemplate) as System.Windows.DataTemplate;
        }

    }
    class RenderedList
    {
        /// <summary>
        /// Maps screen name plus control name to the control name last rendered into code. Because
        /// it is static, the templates and the edit link share it for the life of the process, and
        /// it starts empty.
        /// </summary>
        public static Dictionary<string, string> items = new Dictionary<string, string>();
    }
    class EditCommand : System.Windows.Input.ICommand
    {
        private readonly System.Action _clickAction;

        /// <summary>
        /// Subscriptions are discarded because CanExecute always returns true.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public EditCommand(System.Action a)
        {
            _clickAction = a;
        }

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            _clickAction.Invoke();
        }
    }
    [System.ComponentModel.Composition.Export(typeof(Microsoft.LightSwitch.Designers.PropertyPages.UI.IPropertyValueEditorProvider))]
    [Microsoft.LightSwitch.Designers.PropertyPages.UI.PropertyValueEditorTypeAttribute("System.String")]   
    [Microsoft.LightSwitch.Designers.PropertyPages.UI.PropertyValueEditorNameAttribute("Syncfusion.LightSwitch.DataVisualization:Control")]
    class EJControlProvider : Microsoft.LightSwitch.Designers.PropertyPages.UI.IPropertyValueEditorProvider
    {
        public Microsoft.LightSwitch.Designers.PropertyPages.UI.IPropertyValueEditor GetEditor(Microsoft.LightSwitch.Designers.PropertyPages.IPropertyEntry entry)
        {
            return new Editor();
        }
    }
}
