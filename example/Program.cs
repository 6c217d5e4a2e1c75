/*
 * Lists or runs the screen templates of a design assembly from the command line. Main loads the
 * assembly's template factories keyed by id. With one argument it prints one line per template.
 * With a template id it builds a ScreenTemplateHost, lets the template's Generate fill it, prints
 * the content tree through Print and writes the collected code-behind to a file. The collection
 * and entity names are optional and go together.
 */
using System;
using System.IO;
using System.Linq;
using LightSwitch.StandIn;
using Microsoft.LightSwitch.Model.Storage;

namespace Example
{
    /// <summary>
    /// Does the designer's Add Screen step: lists a design assembly's templates, or generates a
    /// screen from one and writes the screen's code file.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Only 1, 2 or 4 arguments are accepted; 3 is refused because a collection name is
            // useless without its entity name.
            if (args.Length == 0 || args.Length == 3 || args.Length > 4)
            {
                Console.Error.WriteLine("usage: Example.exe <design assembly> [<template id> [<collection> <entity>]]");
                return 2;
            }
            var templates = TemplateCatalog.Load(args[0]);
            if (args.Length == 1)
            {
                // Sorting by id keeps the listing stable. A template is created for each factory
                // only to read its display name, description and root data source.
                foreach (var export in templates.OrderBy(t => t.Key).Select(t => t.Value))
                {
                    var template = export.Value.CreateScreenTemplate();
                    // A template whose [Template] attribute gives no edit mode has a null
                    // ScreenEditMode in its metadata, printed as "none".
                    Console.WriteLine("{0}: {1} - {2}; root {3}, edit mode {4}, platform {5}",
                        export.Metadata["Id"], template.DisplayName, template.Description, template.RootDataSource,
                        export.Metadata["ScreenEditMode"] ?? "none", export.Metadata["Platform"]);
                }
                return 0;
            }
            if (!templates.ContainsKey(args[1]))
            {
                // Exit code 1 marks an unknown id, apart from 2 for bad usage.
                Console.Error.WriteLine("unknown template id {0}; known ids: {1}", args[1], string.Join(", ", templates.Keys.OrderBy(k => k)));
                return 1;
            }
            var screenTemplate = templates[args[1]].Value.CreateScreenTemplate();
            // With just a template id both names are null, so the host has no primary data source.
            var host = new ScreenTemplateHost(screenTemplate, args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null);
            screenTemplate.Generate(host);
            Console.WriteLine("Screen {0}", host.ScreenName);
            Print(host, host.ScreenTabPagesContentItem, "  ");
            // ScreenName comes from the template's ScreenNameFormat with the collection name
            // filled in. The file lands in the current directory and replaces any file of that
            // name.
            string codeFile = host.ScreenName + ".lsml.js";
            // One line per code-behind entry plus a final newline. With no entries the file holds
            // only a newline.
            File.WriteAllText(codeFile, string.Join(Environment.NewLine, host.CodeBehind) + Environment.NewLine);
            Console.WriteLine("Wrote {0}", codeFile);
            return 0;
        }

        /// <summary>
        /// Depth first: the item's line, then its control property values, then each child two
        /// spaces deeper.
        /// </summary>
        static void Print(ScreenTemplateHost host, ContentItem item, string indent)
        {
            Console.WriteLine("{0}{1} ({2}){3}{4}{5}", indent, item.Name, item.Kind,
                item.DataSource != null ? " bound to " + item.DataSource.Name : "",
                item.View != null ? " view " + item.View : "",
                host.ExpandedItems.Contains(item) ? " expanded" : "");
            // Keys are (item, control id, property name), so Item2 is the control id and Item3 the
            // property name. The whole dictionary is scanned for each item.
            foreach (var value in host.ControlPropertyValues.Where(v => v.Key.Item1 == item))
            {
                Console.WriteLine("{0}  {1} {2} = {3}", indent, value.Key.Item2, value.Key.Item3, value.Value);
            }
            foreach (var child in item.ChildItems)
            {
                Print(host, child, indent + "  ");
            }
        }
    }
}
