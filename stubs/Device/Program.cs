/*
 * The device program: a console phone (a stand-in, not part of the app) that starts the app's
 * MainLauncher on the Android stand-in's Device, reads one command a line from standard input,
 * and prints the screen after each. It ends when the app closes, on "quit" or at the end of input.
 * Commands: type VIEW TEXT, tap VIEW, check VIEW, row N, menu TITLE, back, press BUTTON,
 * date YYYY-MM-DD, photo FILE, photo (cancels the camera), show, wait TEXT, quit.
 */
using System;
using System.IO;

namespace Valrovel.Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "valrovel-device");
            var device = new Android.Device(folder);
            Console.WriteLine("Valrovel on the device stand-in; data folder " + device.DataFolder);
            device.Start(typeof(WELTADOR.Valrovel.Apps.Droid.Resource).Assembly);
            Console.Write(device.Screen());
            string line;
            while (!device.Closed && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                try
                {
                    device.Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Console.Write(device.Screen());
            }
        }
    }
}
