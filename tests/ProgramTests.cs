/*
 * These tests run the MakeHwf program in-process by invoking its assembly's entry point with
 * argument arrays, capturing console output and error in string writers. Each test builds a fresh
 * temporary folder, writes a project file into it, runs the program and checks the .hwf file
 * expected beside it. That file holds one line per addressed declaration, as name;address;type.
 * Declarations without an address and those inside comments are dropped.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace LANRITRO.MakeHwf.Tests
{
    /// <summary>
    /// Runs MakeHwf through its own entry point, as a user's run does; all tests stay in this one
    /// class, so that the console redirection never runs in parallel.
    /// </summary>
    public class ProgramTests
    {
        #region Hilfsmethoden

        /// <summary>
        /// Startet das Programm mit den Parametern und liefert Standardausgabe und Standardfehler
        /// </summary>
        private static (string Out, string Error) Run(params string[] args)
        {
            var output = new StringWriter();
            var error = new StringWriter();
            var oldOut = Console.Out;
            var oldError = Console.Error;
            Console.SetOut(output);
            Console.SetError(error);
            try
            {
                // Main is invoked statically (null target) with the whole args array as its single
                // parameter. Any exception it throws arrives wrapped in a
                // TargetInvocationException.
                Assembly.Load("MakeHwf").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restoring inside finally keeps a failing run from leaving the console redirected
                // for the next test.
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
            return (output.ToString(), error.ToString());
        }

        /// <summary>
        /// Legt einen neuen temporären Ordner an
        /// </summary>
        private static string NewFolder()
        {
            // Each call gets a new, uniquely named folder, so one test's .hwf files never appear
            // in another test's folder.
            return Directory.CreateTempSubdirectory("MakeHwf").FullName;
        }
        #endregion

        [Fact]
        public void NoArgumentsPrintsVersionAndUsage()
        {
            var (output, _) = Run();

            Assert.StartsWith("MakeHwf (v2.4.0.0)", output);
            Assert.Contains("usage: MakeHwf.dll \"projectfile\"", output);
        }

        [Fact]
        public void UnknownProjectFileIsReportedOnStandardError()
        {
            var folder = NewFolder();
            var missing = Path.Combine(folder, "nosuch.var");
            var other = Path.Combine(folder, "Anlage.txt");
            File.WriteAllText(other, "Start AT %IX0.0 : BOOL;");

            // Both a path that does not exist and an existing file without the .var extension must
            // be rejected the same way.
            foreach (var name in new[] { missing, other })
            {
                var (output, error) = Run(name);

                Assert.StartsWith("MakeHwf (v2.4.0.0)", output);
                Assert.Contains("Error: unknown projectfile " + name, error);
            }
            // Neither rejected name may leave a .hwf file behind.
            Assert.Empty(Directory.GetFiles(folder, "*.hwf"));
        }

        [Fact]
        public void ProjectFileGivesHwfFileBesideIt()
        {
            var folder = NewFolder();
            // The upper-case extension is still accepted; the output keeps the base name, so
            // Anlage.VAR yields Anlage.hwf.
            var project = Path.Combine(folder, "Anlage.VAR");
            File.WriteAllLines(project, new[]
            {
                "Start AT %IX0.0 : BOOL; (* Taster *)",
                "Counter : INT;",
                "(* Old AT %IX1.0 : BOOL; *)",
                "Speed AT %IW2 : INT := 0;",
            });

            Run(project);

            // Start loses its trailing comment, Counter has no AT address, Old lies inside a
            // comment, and Speed loses its ":= 0" initializer.
            Assert.Equal(new[] { "Start;%IX0.0;BOOL", "Speed;%IW2;INT" },
                File.ReadAllLines(Path.Combine(folder, "Anlage.hwf")));
        }

        [Fact]
        public void NameWithBlankArrivingSplitIsJoinedAgain()
        {
            var folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "My Plant.var"), "Motor AT %QX0.1 : BOOL;");

            // The blank splits the path into two arguments; the program must join them with a
            // space to find "My Plant.var".
            Run(Path.Combine(folder, "My"), "Plant.var");

            Assert.Equal(new[] { "Motor;%QX0.1;BOOL" }, File.ReadAllLines(Path.Combine(folder, "My Plant.hwf")));
        }

        [Fact]
        public void DeclarationRulesAndReplacedHwfFile()
        {
            var folder = NewFolder();
            var project = Path.Combine(folder, "Rules.var");
            var hwf = Path.Combine(folder, "Rules.hwf");
            // The block comment spans several lines. "at" is lower case with no blanks around the
            // colon, and the initializer ":=TRUE" must be cut off.
            File.WriteAllText(project,
                "VAR_GLOBAL\n(* Alt\n   Old AT %IX1.0 : BOOL;\n*)\nLamp at %QX0.0:BOOL:=TRUE;\nEND_VAR\n");

            Run(project);
            Assert.Equal(new[] { "Lamp;%QX0.0;BOOL" }, File.ReadAllLines(hwf));

            // without an addressed variable the older file is replaced by an empty one
            File.WriteAllText(project, "VAR\nCounter : INT;\nEND_VAR\n");
            // A second run over the same project overwrites the existing .hwf file.
            Run(project);
            Assert.Equal("", File.ReadAllText(hwf));
        }
    }
}
