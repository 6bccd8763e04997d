/*
 * Deletes bin and obj folders (any casing) below the current directory when they contain a debug
 * or release folder at any depth, then waits for a key. Recursion stops at each bin or obj folder,
 * whether kept or deleted; failures are logged per folder and the walk continues.
 */
using System;
using System.Linq;
using System.IO;

namespace BinObjCleaner
{
    class Program
    {
        static void Main(string[] args)
        {
            CleanBinObj(new DirectoryInfo(Directory.GetCurrentDirectory()));
            Console.WriteLine("Cleaning Complete");
            Console.WriteLine("Press any key to exit");
            Console.ReadKey();
        }

        private static void CleanBinObj(DirectoryInfo dirInfo)
        {           
            foreach (DirectoryInfo directory in dirInfo.GetDirectories())
            {
                try
                {
                    if (directory.Name.ToLower().Equals("bin") || directory.Name.ToLower().Equals("obj"))
                    {
                        // No attributes are skipped, so hidden debug or release folders still
                        // count, and unreadable subfolders throw into the handlers below.
                        var options = new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive, IgnoreInaccessible = false, AttributesToSkip = 0 };
                        var debugFolders = directory.EnumerateDirectories("debug", options);
                        var releaseFolders = directory.EnumerateDirectories("release", options);
                        // Count() runs each lazy search; bin/x64/Debug matches, while a bin with
                        // no such folder is kept.
                        if (debugFolders.Count() > 0 || releaseFolders.Count() > 0)
                        {
                            Console.WriteLine("Deleting " + directory.FullName);
                            directory.Delete(true);
                        }
                    }
                    else
                    {
                        CleanBinObj(directory);
                    }

                }
                catch (UnauthorizedAccessException)
                {
                    Console.WriteLine("Access Denied: " + directory.FullName);
                }
                catch (Exception ex)
                {
                    // Other errors are only logged, so a failed delete may leave a partly removed
                    // folder.
                    Console.WriteLine("Error Deleting Directory:{0} {1}", directory.FullName, ex.Message);
                }
            }
        }
    }
}
