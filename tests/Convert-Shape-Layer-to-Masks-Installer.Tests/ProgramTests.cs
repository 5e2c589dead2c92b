/*
 * Runs the built installer as a child process in a temporary working folder and checks its console
 * output and the files it leaves behind. Run supplies menu answers through standard input and sets
 * SCRIPT_URL to a local temp file, so the installed script's content is known. Each test builds
 * its own folder layout first.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Convert_Shape_Layer_to_Masks_Installer.Tests
{
    public class ProgramTests
    {
        // Standard input is no console, so the closing Console.ReadKey throws: judge by output and files, not exit code.
        static string Run(string folder, string input)
        {
            string script = Path.GetTempFileName();
            File.WriteAllText(script, "placeholder");
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Convert-Shape-Layer-to-Masks-Installer.dll"))
            { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            // The file URI ties the installed script's content to the placeholder text written
            // above.
            info.Environment["SCRIPT_URL"] = new Uri(script).AbsoluteUri;
            Process process = Process.Start(info);
            process.StandardInput.Write(input);
            // Closing standard input marks the end of the answers, so the program cannot wait for
            // more.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void InstallsIntoTheChosenInstallation()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string adobe = Path.Combine(folder, @"C:\Program Files\Adobe");
            foreach (string year in new[] { "2024", "2025" })
                Directory.CreateDirectory(Path.Combine(adobe, "Adobe After Effects " + year, "Support Files", "Scripts"));
            Directory.CreateDirectory(Path.Combine(adobe, "Adobe Photoshop 2025"));
            // The answers are one invalid entry, then 3, which is beyond the two After Effects
            // folders, then a valid 2.
            string output = Run(folder, "abc\n3\n2\n");
            // The menu text after "[2] - " names the picked folder, whatever order the program
            // lists them in.
            string chosen = output.Split("[2] - ")[1].Split('\n')[0];
            Assert.Equal("placeholder", File.ReadAllText(Path.Combine(adobe, chosen, "Support Files", "Scripts", "Convert Shape Layer to Masks.jsx")));
            // Only the script file was written anywhere under the Adobe folder.
            Assert.Single(Directory.GetFiles(adobe, "*", SearchOption.AllDirectories));
            Assert.DoesNotContain("Photoshop", output);
            Assert.Contains("Successfully installed!", output);
        }

        [Fact]
        public void ReportsNoAfterEffects()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string output = Run(folder, "");
            Assert.Contains("Error: No Installation of After Effects detected!", output);
            Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
        }
    }
}
