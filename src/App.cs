/*
 * Keeps a shared list of forms and writes tagged console lines: Debug("done", "Test") prints
 * "[Test] done".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        // The open forms whose texts follow UiTextConfig.
        public static List<Form> TranslateForms = new List<Form>();

        public static void Debug(string message, string type)
        {
            Console.WriteLine("[" + type + "] " + message);
        }
    }
}
