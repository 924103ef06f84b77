using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace LANRITRO.MakeHwf
{
    /// <summary>
    /// Entry class; prints the tool name and version on every run before looking at the arguments.
    /// </summary>
    class Program
    {
        #region Handles

        /// <summary>
        /// Handle für Location
        /// </summary>
        private static String _location;
        /// <summary>
        /// Handle für Version
        /// </summary>
        private static FileVersionInfo _version;
        #endregion


        /// <summary>
        /// Diese Methode wird als erstes bei Programmausführung aufgerufen.
        /// Hierbei handelt es sich um die Main-Methode des Programms
        /// </summary>
        /// <param name="args">*.Var-Dateien per Parameter übergeben</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main(string[] args)
        {
            #region Method
            #region Ausführung

            // Ermittlung von Informationen zur Version
            var assy = typeof(Program).Assembly;
            // Ermittle den Pfad zur Assembly
            _location = new Uri(assy.EscapedCodeBase).LocalPath;
            // Die Datei-Version holen
            _version = FileVersionInfo.GetVersionInfo(Program._location);
            // Zeige was erstellt wird (+ Version)
            Console.WriteLine("{0} (v{1})", Path.GetFileNameWithoutExtension(Program._location), _version.FileVersion);

            if (args.Length.Equals(0))
            {
                // Shows the file name with its extension, while the title line above drops it.
                Console.WriteLine("usage: {0} \"projectfile\"", Path.GetFileName(Program._location));
                Console.WriteLine("       where projectfile is OpenPCS-projectfile (*.VAR)");
            }
            else
            {
                string ext;
                // Parameterübergabe in Anführungszeichen?
                if (!((ext = Path.GetExtension(args[0])) == null
                                || args.Length != 1 || !File.Exists(args[0])
                                || !ext.Equals(".var", StringComparison.InvariantCultureIgnoreCase)))
                {
                    WriteHwfFile(args[0]);
                }
                else
                {
                    // oder nicht in Anführungszeichen, daher zuerst zusammenfügen
                    string fileName = string.Join(" ", args);
                    // some filenames contain blanks and arrive split into several parameters
                    ext = Path.GetExtension(fileName);
                    // Arguments are rejoined with single blanks, e.g. "My" and "Project.var" give
                    // "My Project.var"; a lone argument that failed above is tested again
                    // unchanged.
                    if ((ext != null && File.Exists(fileName) && ext.Equals(".var", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        WriteHwfFile(fileName);
                    }
                    else
                    {
                        // Zeige was erstellt wird (+ Version)
                        Console.WriteLine("{0} (v{1})", Path.GetFileNameWithoutExtension(Program._location), _version.FileVersion);
                        // The error goes to standard error, while the title goes to standard
                        // output.
                        Console.Error.WriteLine("       Error: unknown projectfile {0}", fileName);
                    }
                }
            }
            #endregion
            #endregion
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void WriteHwfFile(string fileName)
        {
            #region Method
            #region Ausführung

            // Projektdatei als Text lesen
            // Read the project file as text
            string text = File.ReadAllText(fileName);
            // Kommentare (* ... *) entfernen, auch über mehrere Zeilen; Deklarationen darin zählen nicht
            // Drop comments (* ... *), also across lines; declarations inside them do not count
            text = Regex.Replace(text, @"\(\*.*?\*\)", " ", RegexOptions.Singleline);
            // Jede Deklaration "Name AT %Adresse : Typ [:= Wert];" ergibt eine Zeile "Name;Adresse;Typ"
            // Every declaration "Name AT %Address : Type [:= Value];" gives one line "Name;Address;Type"
            var declarations = Regex.Matches(text, @"(\w+)\s+AT\s*(%[^\s:;]+)\s*:\s*([^;:]+?)\s*(?::=[^;]*)?;", RegexOptions.IgnoreCase);
            // HWF-Datei neben der Projektdatei schreiben, eine ältere wird ersetzt
            // Write the HWF file beside the project file, replacing an older one
            using (var writer = new StreamWriter(Path.ChangeExtension(fileName, ".hwf"), false))
            {
                foreach (Match declaration in declarations)
                {
                    writer.WriteLine("{0};{1};{2}", declaration.Groups[1].Value, declaration.Groups[2].Value, declaration.Groups[3].Value);
                }
            }
            #endregion
            #endregion
        }
    }
}
