using System;
using System.Windows.Forms;
using LanguageInfo;

namespace Example
{
    /// <summary>
    /// Prints one line for each MyCultureInfo call, then runs a Form that calls ManufacturerCheck.
    /// Usage: Example.exe [CultureString] [TableFilePath] [ReturnStr]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string CultureString = args.Length > 0 ? args[0] : "zh-TW";
            Console.WriteLine("GetCultureInfo: " + MyCultureInfo.GetCultureInfo().Name);
            Console.WriteLine("GetAnyCultureInfo: " + MyCultureInfo.GetAnyCultureInfo(CultureString).Name);
            if (args.Length > 1)
            {
                string ReturnStr = args.Length > 2 ? args[2] : "en-US";
                Console.WriteLine("Table2CultureInfo: " + MyCultureInfo.Table2CultureInfo(args[1], ReturnStr).Name);
            }
            Console.WriteLine("OsTypeVersion: " + MyCultureInfo.OsTypeVersion());
            Console.WriteLine("DetectOs3264: " + MyCultureInfo.DetectOs3264());
            Console.WriteLine("GetSystemModelName: " + MyCultureInfo.GetSystemModelName());
            Console.WriteLine("GetManufacturer: " + MyCultureInfo.GetManufacturer());

            // Where the board maker is another, ManufacturerCheck closes the form as it loads.
            Form form = new Form();
            form.Load += delegate { MyCultureInfo.ManufacturerCheck(); };
            Application.Run(form);
            Console.WriteLine("ManufacturerCheck: closed");
        }
    }
}
