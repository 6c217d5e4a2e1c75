/*
 * Hosts the edit link shown on the property page for a data visualization control and wires it to
 * generate screen code. On initialization it walks the sibling property rows to find the link's
 * label and the entry that holds the selected control name. Clicking the link makes sure the
 * screen's JavaScript file exists in the project, then appends or rewrites the control's block
 * through CodeSnippet.GetCodeBlock and opens the file. Finally it records the selected control in
 * RenderedList, so a later click with the same selection leaves the file unchanged.
 */
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using Microsoft.LightSwitch.Designers.ScreenDesigner.Definition.PropertyPages;
using Microsoft.LightSwitch.Designers.ScreenDesigner.Definition;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using System;
using System.Linq;

namespace EJ.DataVisualization.Editors
{
    public class EJDataVisualizationControl : Control
    {
        private Label EditLabel;
        private string filePath;
        private string key;
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The DataContext is taken to be this property's entry. Its value carries the content
            // item, whose designer view model string is used as the screen name.
            IBindablePropertyEntry propertyEntry = this.DataContext as IBindablePropertyEntry;
            IContentItemControlSpecificPropertyValue propertyVal = propertyEntry.Entry.PropertyValue as IContentItemControlSpecificPropertyValue;

            IBindablePropertyEntry controlEntry = null;
            var screenName = (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.DesignerViewModel.ToString();
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            // The grandparent is treated as the StackPanel of property rows, each a
            // ContentPresenter whose Content is an IBindablePropertyEntry, and both lookups below
            // rely on that layout.
            DependencyObject grandParent = VisualTreeHelper.GetParent(parent);
            for (int i = 0; i < (grandParent as StackPanel).Children.Count; i++)
            {

                ContentPresenter child = (grandParent as StackPanel).Children[i] as ContentPresenter;
                string propertyName = (child.Content as IBindablePropertyEntry).Entry.PropertyName;
                if (propertyName.EndsWith("CustomControlRender"))
                {
                    // The render property's row holds the label whose content is the hyperlink,
                    // three single-child levels below the presenter.
                    EditLabel = (Label)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(child, 0), 0), 0);
                }
                else if (propertyName.EndsWith("ControlProperty:Control"))
                {
                    // This row holds the selected control name, which GetCodeBlock reads when the
                    // link is clicked.
                    controlEntry = child.Content as IBindablePropertyEntry;
                }
            }
            {
                EditCommand editEJView = new EditCommand(() =>
                {
                    DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
                    Project project = dte.ActiveDocument.ProjectItem.ContainingProject;
                    // Versions 12.0 and 14.0 keep the code file beside the active document, and
                    // 11.0 keeps it under the project's UserCode folder. Any other version writes
                    // nothing but still updates RenderedList.
                    switch (dte.Version)
                    {
                        case ("12.0"):
                        case ("14.0"):
                             if (!project.ProjectItems.Cast<ProjectItem>().Any(p => string.Equals(p.Name, "Screens", StringComparison.OrdinalIgnoreCase)))
                             {
                                 project.ProjectItems.AddFolder("Screens", EnvDTE.Constants.vsProjectItemKindPhysicalFolder);
                             }
                            filePath = dte.ActiveDocument.FullName + ".js";
                            if (!System.IO.File.Exists(filePath))
                            {
                                // Creating and closing an empty file lets GetFileContent open it,
                                // since that method uses FileMode.Open.
                                using (System.IO.File.Create(filePath)) ;
                                ProjectItem item = dte.ActiveDocument.ProjectItem.ProjectItems.AddFromFile(filePath);
                                // DependentUpon nests the new file under the active document in
                                // the project.
                                item.Properties.Item("DependentUpon").Value = dte.ActiveDocument.Name;
                            }
                            Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, screenName, (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name, filePath), filePath);
                            dte.ActiveDocument.ProjectItem.ProjectItems.Item(screenName + ".lsml.js").Open(EnvDTE.Constants.vsViewKindPrimary).Visible = true;
                            break;
                        case ("11.0"):
                            if (!project.ProjectItems.Cast<ProjectItem>().Any(p => string.Equals(p.Name, "UserCode", StringComparison.OrdinalIgnoreCase)))
                            {
                                project.ProjectItems.AddFolder("UserCode", EnvDTE.Constants.vsProjectItemKindPhysicalFolder);
                            }
                            filePath = Path.Combine(Path.GetDirectoryName(project.FullName), "UserCode", screenName + ".js");
                            if (!System.IO.File.Exists(filePath))
                            {
                                using (System.IO.File.Create(filePath)) ;
                                project.ProjectItems.Item("UserCode").ProjectItems.AddFromFile(filePath);
                            }
                            Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, screenName, (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name, filePath), filePath);
                            project.ProjectItems.Item("UserCode").ProjectItems.Item(screenName + ".js").Open(EnvDTE.Constants.vsViewKindPrimary).Visible = true;
                            break;
                    }
                    // Recording the selection after writing is what lets the next click skip the
                    // rewrite when the control has not changed.
                    key = screenName + (propertyVal as IContentItemScreenDesignerPropertyValue<object>).ContentItem.Name;
                    if (RenderedList.items.ContainsKey(key))
                    {
                        RenderedList.items[key] = (string)controlEntry.Entry.PropertyValue.Value;
                    }
                    else
                    {
                        RenderedList.items.Add(key, (string)controlEntry.Entry.PropertyValue.Value);
                    }
                });
                (EditLabel.Content as Hyperlink).Command = editEJView;
            }
        }
    }
}
