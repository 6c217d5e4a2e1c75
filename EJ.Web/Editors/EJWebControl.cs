/*
 * Hosts the link in the LightSwitch screen designer's property sheet that takes the user to a
 * screen's JavaScript file. On initialization it finds the sibling property rows for the render
 * link and for the widget choice, then wires the link to an EditCommand. When clicked, the command
 * makes sure the code file exists in the project and appends or rewrites the widget's code block
 * through CodeSnippet. It then opens the file and records the widget in RenderedList.
 */
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.LightSwitch.Designers.ScreenDesigner.Definition.PropertyPages;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;



namespace EJ.Web.Editors
{
    /// <summary>
    /// Simply a UserControl that is used to redirect the user to the code behind.
    /// </summary>
    public class EJWebControl : Control
    {
        /// <summary>
        /// EditLabel is set while OnInitialized scans the sibling rows; filePath and key are filled
        /// each time the command runs.
        /// </summary>
        Label EditLabel;
        string filePath;
        string key;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The DataContext is the property entry this editor renders, supplied by the
            // DataTemplate that Editor parses.
            IBindablePropertyEntry entry = (IBindablePropertyEntry)DataContext;
            IContentItemControlSpecificPropertyValue propertyVal =
                         (IContentItemControlSpecificPropertyValue)entry.Entry.PropertyValue;
            IBindablePropertyEntry controlEntry = null;

            // The screen name comes from the designer view model's string form and is used both in
            // file names and in RenderedList keys.
            string screenName = ((propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.DesignerViewModel.ToString());
           
            DependencyObject propertyListView = VisualTreeHelper.GetParent(this);
            

            // The editor's parent is its own row, and the grandparent StackPanel holds every
            // property row of the content item. The siblings are therefore scanned to find the
            // render link and the Control property.
            foreach (var child in (VisualTreeHelper.GetParent(propertyListView) as StackPanel).Children)
            {
                string propName = ((child as ContentPresenter).Content as IBindablePropertyEntry).Entry.PropertyName;
                
                if (propName.EndsWith("CustomControlRender"))
                {
                    // The label sits three visual levels below the row, taking the first child
                    // each time; its Content holds the Hyperlink that receives the command.
                    EditLabel = (Label)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild
                    (VisualTreeHelper.GetChild(child as DependencyObject, 0), 0), 0);
                }
                else if (propName.EndsWith("ControlProperty:Control"))
                {
                    controlEntry = (child as ContentPresenter).Content as IBindablePropertyEntry;
                }
                
            }
            // The lambda captures controlEntry, so the widget value is read when the link is
            // clicked, not when the editor was built.
            EditCommand cmd = new EditCommand(() =>
            {
                DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
                EnvDTE.Project projWithFile = dte.ActiveDocument.ProjectItem.ContainingProject;
                ProjectItem projectItem;
                // Version strings 12.0 and 14.0 keep the code file beside the active screen
                // document, named after it plus .js and nested under it through DependentUpon.
                // Version 11.0 uses a UserCode folder holding the screen name plus .js.
                if (dte.Version == "12.0" || dte.Version == "14.0")
                {
                    if (!projWithFile.ProjectItems.Cast<ProjectItem>().Any(p => string.Equals(p.Name, "Screens", StringComparison.OrdinalIgnoreCase)))
                    {
                        projWithFile.ProjectItems.AddFolder("Screens", EnvDTE.Constants.vsProjectItemKindPhysicalFolder);
                    }
                    filePath = dte.ActiveDocument.FullName + ".js";
                    if (!File.Exists(filePath))
                    {
                        // File.Create returns an open stream; disposing it at once leaves an empty
                        // file that AddFromFile can add to the project.
                        using (File.Create(filePath)) { }

                        projectItem = dte.ActiveDocument.ProjectItem.ProjectItems.AddFromFile(filePath);
                        projectItem.Properties.Item("DependentUpon").Value = dte.ActiveDocument.Name;
                    }
                    Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, screenName, (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name, filePath), filePath);
                    dte.ActiveDocument.ProjectItem.ProjectItems.Item(screenName + ".lsml.js").Open(EnvDTE.Constants.vsViewKindPrimary).Visible = true;

                }
                else if (dte.Version == "11.0")
                {
                    if (!projWithFile.ProjectItems.Cast<ProjectItem>().Any(p => string.Equals(p.Name, "UserCode", StringComparison.OrdinalIgnoreCase)))
                    {
                        projWithFile.ProjectItems.AddFolder("UserCode", EnvDTE.Constants.vsProjectItemKindPhysicalFolder);
                    }
                    filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(projWithFile.FullName), "UserCode", screenName + ".js");
                    if (!File.Exists(filePath))
                    {
                        using (File.Create(filePath)) { }
                        projWithFile.ProjectItems.Item("UserCode").ProjectItems.AddFromFile(filePath);
                    }
                     Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, screenName, (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name, filePath), filePath);
                     projWithFile.ProjectItems.Item("UserCode").ProjectItems.Item(screenName + ".js").Open(EnvDTE.Constants.vsViewKindPrimary).Visible = true;
                   
                }
                // Runs after the file work so that GetCodeBlock compared against the previously
                // recorded widget. A version string outside the branches above skips the file but
                // still records the widget.
                key = screenName + (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name ;
                string controlString = string.Empty;
                if (controlEntry != null)
                {
                    controlString = (string)controlEntry.Entry.PropertyValue.Value;
                }
                else
                {
                    controlString = "ejReportViewer";
                }
                if (RenderedList.items.ContainsKey(key))
                {
                    RenderedList.items[key] = controlString;

                }
                else
                {
                    RenderedList.items.Add(key, controlString);
                }

                
            });
            (EditLabel.Content as Hyperlink).Command = cmd;
            
        }
    }
}
