// The example program: builds a scene, plays it for some seconds and applies a timed input script.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// --edit may appear anywhere and is removed before the positional arguments are read;
        /// without a scene name the usage goes to standard error and the exit code is 1.
        /// </summary>
        public static int Main(string[] args)
        {
            bool edit = args.Contains("--edit");
            string[] a = args.Where(x => x != "--edit").ToArray();
            if (a.Length == 0)
            {
                Console.Error.WriteLine("usage: Example SCENE [SECONDS] [SCRIPTFILE|-] [--edit]");
                return 1;
            }
            // SECONDS defaults to 60 and must use a dot for decimals.
            float seconds = a.Length > 1 ? float.Parse(a[1], CultureInfo.InvariantCulture) : 60f;
            // A script argument of "-" reads standard input; splitting on '\n' leaves any '\r',
            // which Run's Trim removes.
            string[] script = a.Length < 3 ? null : a[2] == "-" ? Console.In.ReadToEnd().Split('\n') : File.ReadAllLines(a[2]);
            Console.WriteLine("== scene " + a[0] + (edit ? " (edit mode)" : "") + ", " + seconds.ToString(CultureInfo.InvariantCulture) + " s");
            Host.Start(a[0], edit);
            Host.Run(seconds, script);
            Console.WriteLine("== end t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " scene=" + SceneManager.GetActiveScene().name
                + (EngineHost.quitRequested ? " (quit)" : ""));
            return 0;
        }
    }
}
