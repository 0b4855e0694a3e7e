using System;
using System.IO;
using System.Text;

namespace elvelia.FunctionClass
{
    /// <summary>
    /// A shortcut to a program (used for the start-up entry of the software settings). Save
    /// writes it as a freedesktop desktop entry, a small "[Desktop Entry]" text file, at the
    /// path given (whatever its extension): it starts Path ("mono" for a .exe) in
    /// WorkingDirectory.
    /// </summary>
    public class Shortcut
    {
        /// <summary>Program the shortcut starts.</summary>
        public string Path;

        /// <summary>Folder the program starts in.</summary>
        public string WorkingDirectory;

        /// <summary>Comment shown for the shortcut.</summary>
        public string Description;

        public void Save(string slink)
        {
            if (string.IsNullOrEmpty(slink))
            {
                throw new ArgumentNullException("slink");
            }
            string sexe = Path ?? string.Empty;
            string sexec = "\"" + sexe.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            if (sexe.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                sexec = "mono " + sexec;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("[Desktop Entry]\n");
            sb.Append("Type=Application\n");
            sb.Append("Name=" + System.IO.Path.GetFileNameWithoutExtension(slink) + "\n");
            if (!string.IsNullOrEmpty(Description))
            {
                sb.Append("Comment=" + Description + "\n");
            }
            sb.Append("Exec=" + sexec + "\n");
            if (!string.IsNullOrEmpty(WorkingDirectory))
            {
                sb.Append("Path=" + WorkingDirectory + "\n");
            }
            sb.Append("Terminal=false\n");
            File.WriteAllText(slink, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
