// The stand-in phone's console: `dotnet run --project stubs/AndroidHost -- --photos <folder> [--data <folder>]
// [--share-apps pkg/Activity,...]`,
// then one step a line on standard input (tap, type, back, dialog, result, wait, screen, quit,
// broadcast). The UI queue keeps running while the phone waits for the next line.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidHost
{
    /// <summary>Reads the options, starts the phone and runs the steps typed.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string photos = null;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--photos" && i + 1 < args.Length)
                {
                    photos = args[++i];
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else if (args[i] == "--share-apps" && i + 1 < args.Length)
                {
                    // Installed apps that take a shared video: package/Activity, comma-separated.
                    foreach (string app in args[++i].Split(','))
                    {
                        string[] names = app.Split('/');
                        Android.Content.PM.PackageManager.ShareTargets.Add(new Android.Content.PM.ResolveInfo(
                            new Android.Content.PM.ActivityInfo(names[0], names.Length > 1 ? names[1] : "", names[0])));
                    }
                }
                else
                {
                    Console.Error.WriteLine("usage: AndroidHost [--photos DIR] [--data DIR] [--share-apps pkg/Activity,...]");
                    return 2;
                }
            }
            Phone phone = new Phone();
            Console.Write(phone.Start(photos, data));
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            while (!phone.HasQuit)
            {
                string step;
                if (lines.TryTake(out step, 100))
                {
                    Console.WriteLine("> " + step.Trim());
                    Console.Write(phone.Step(step));
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
                else
                {
                    phone.Wait(0);
                }
            }
            return 0;
        }
    }
}
