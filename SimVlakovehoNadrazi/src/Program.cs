/*
 * Runs the Windows Forms message loop on the single main window from FormHlavni.GetFormHlavni,
 * with visual styles enabled.
 */
using System;
using System.Windows.Forms;

namespace SimVlakovehoNadrazi
{
    static class Program
    {
        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(FormHlavni.GetFormHlavni());
        }
    }
}
