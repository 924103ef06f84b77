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
                Assembly.Load("MakeHwf").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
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

            foreach (var name in new[] { missing, other })
            {
                var (output, error) = Run(name);

                Assert.StartsWith("MakeHwf (v2.4.0.0)", output);
                Assert.Contains("Error: unknown projectfile " + name, error);
            }
            Assert.Empty(Directory.GetFiles(folder, "*.hwf"));
        }
    }
}
