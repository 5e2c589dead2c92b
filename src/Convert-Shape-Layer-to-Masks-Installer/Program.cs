/*
 * Finds installation folders under a fixed Program Files folder whose names contain the
 * application's name, lets the user pick one when several match, and downloads a script into that
 * installation's scripts folder. Main runs top to bottom: scan, filter, choose, download. It ends
 * early after a keypress when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;

namespace Convert_Shape_Layer_to_Masks_Installer
{
    class Program
    {
        static void Main(string[] args)
        {
            // Falls back to an empty array, so a missing parent folder leads to the
            // no-installation exit instead of an exception.
            string[] directories = Directory.Exists(@"C:\Program Files\Adobe") ? Directory.GetDirectories(@"C:\Program Files\Adobe") : new string[0];
            List<string> AfterEffectsVersions = new List<string>();
            foreach (string s in directories)
            {
                if (s.Contains("After Effects"))
                {
                    // Only the folder name is kept, and the full path is rebuilt with Path.Combine
                    // at download time.
                    AfterEffectsVersions.Add(Path.GetFileName(s));
                }
            }
            if(AfterEffectsVersions.Count == 0)
            {
                Console.WriteLine("Error: No Installation of After Effects detected!");
                Console.ReadKey(true);
                return;
            }
            string installedLocation = "";
            if (AfterEffectsVersions.Count > 1)
            {
                Console.WriteLine("Enter the number which corresponds to which installation of After Effects you'd like to add the script to.");
                // The menu is 1-based: with two entries, entering 2 selects index 1.
                for(int i = 1; i <= AfterEffectsVersions.Count; i++)
                    Console.WriteLine($"[{i}] - {AfterEffectsVersions[i-1]}");
                Console.Write("? ");
                int choice;
                // Repeats on non-numeric or out-of-range input, so choice-1 is always a valid
                // index afterwards.
                while (!int.TryParse(Console.ReadLine(), out choice) || choice < 1 || choice > AfterEffectsVersions.Count)
                    Console.Write("? ");
                installedLocation = AfterEffectsVersions[choice-1];
            }
            else
            {
                installedLocation = AfterEffectsVersions[0];
            }
            Console.WriteLine("Downloading script...");
            // The SCRIPT_URL environment variable overrides the default source. A failed download
            // throws, so the success message is never printed.
            new WebClient().DownloadFile(Environment.GetEnvironmentVariable("SCRIPT_URL") ?? "https://downloads.example/scripts/convert-shape-layer-to-masks.jsx", Path.Combine(@"C:\Program Files\Adobe", installedLocation, "Support Files", "Scripts", "Convert Shape Layer to Masks.jsx"));
            Console.WriteLine("Successfully installed! Access the script in File > Scripts. You may need to restart After Effects.");
            Console.ReadKey(true);
        }
    }
}
