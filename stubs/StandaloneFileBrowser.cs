// Stand-in for the StandaloneFileBrowser plug-in (native file dialogs): with no screen here, the
// dialog prints its title, folder and filters on standard output and reads the chosen path from
// standard input; an empty line or end of input is a cancel (empty array).
using System;
using System.Linq;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        // With multiselect, the line may hold several paths separated by the system's path separator.
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            Console.WriteLine(title + (string.IsNullOrEmpty(directory) ? "" : " (" + directory + ")") + " " +
                string.Join(" ", (extensions ?? new ExtensionFilter[0]).Select(f => "[" + f.Name + ": " + string.Join(", ", f.Extensions) + "]")));
            string line = Console.In.ReadLine();
            if (string.IsNullOrWhiteSpace(line)) return new string[0];
            return multiselect ? line.Split(System.IO.Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries) : new[] { line.Trim() };
        }
    }
}
