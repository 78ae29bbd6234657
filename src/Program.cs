using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    static class Program
    {
        // Takes one optional argument, the session file.
        [STAThread]
        static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : "session.json";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmRinkaLt(LoadSession(file), file));
        }

        // The session saved in the file, or a new one named after it.
        internal static AppSession LoadSession(string file)
        {
            if (File.Exists(file)) return JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file));
            string name = Path.GetFileNameWithoutExtension(file);
            return new AppSession(name, name, new AppSettings());
        }
    }
}
