using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;

namespace Example
{
    /// <summary>
    /// The designer's discovery of screen templates: the MEF exports of a design assembly.
    /// </summary>
    public static class TemplateCatalog
    {
        /// <summary>
        /// Returns the assembly's template factories keyed by their [Template] id. Only the types
        /// that implement IScreenTemplateFactory are cataloged, since the WPF types of a design
        /// assembly do not load under Mono.
        /// </summary>
        public static Dictionary<string, Lazy<IScreenTemplateFactory, IDictionary<string, object>>> Load(string assemblyName)
        {
            Type[] types;
            try
            {
                types = Assembly.Load(assemblyName).GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            var catalog = new TypeCatalog(types.Where(IsTemplateFactory));
            var container = new CompositionContainer(catalog);
            return container.GetExports<IScreenTemplateFactory, IDictionary<string, object>>()
                .ToDictionary(export => (string)export.Metadata["Id"]);
        }

        static bool IsTemplateFactory(Type type)
        {
            try
            {
                return typeof(IScreenTemplateFactory).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                // A type that holds a WPF type, such as a lambda closure of an editor control.
                return false;
            }
        }
    }
}
