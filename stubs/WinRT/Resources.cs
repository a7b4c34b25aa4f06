// Stand-in for the phone OS: the app's string resources, read from Strings/<language>/Resources.resw
// packaged beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel.Resources
{
    public sealed class ResourceLoader
    {
        readonly Dictionary<string, string> strings;

        ResourceLoader(string name)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Strings");
            var language = CultureInfo.CurrentUICulture.Name;
            if (language.Length == 0 || !Directory.Exists(Path.Combine(folder, language)))
                language = "en-US";
            var file = Path.Combine(folder, language, name + ".resw");
            strings = File.Exists(file)
                ? XElement.Load(file).Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"))
                : new Dictionary<string, string>();
        }

        public static ResourceLoader GetForCurrentView() { return new ResourceLoader("Resources"); }

        public static ResourceLoader GetForCurrentView(string name) { return new ResourceLoader(name); }

        /// <summary>A key that the resources do not hold gives an empty string, as on the phone.</summary>
        public string GetString(string resource)
        {
            string value;
            return strings.TryGetValue(resource, out value) ? value : string.Empty;
        }
    }
}
