using System;
using System.Windows.Forms;

namespace LormeLor
{
    static class Program
    {
        public static string TheAppVersion = "1.8.0";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any control is created, or it throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            ControlPanelForm controlPanel = new ControlPanelForm();
            // The message loop ends when the form returned by AppForm closes.
            Application.Run(controlPanel.AppForm());
        } 

    } // end of Program class
} // end of LormeLor
