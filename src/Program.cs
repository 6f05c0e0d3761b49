/*
 * Starts the Linux build. It sets styles, initializes the shared view bindings and hooks the
 * native request handlers to their events, all before the Eto application on the Gtk platform runs
 * the formula writer form.
 */
using System;

namespace LogicPaletLinux
{
    public static class MainClass
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Styles.SetStyles();

            LogicPaletStdViews.MvvcBindings.Initialize();
            LogicPaletStdViews.MvvcBindings.InvocationOfNativeSubRequested += InvocationListener.NativeSubInvocationRequestHandlerAsync;
            LogicPaletStdViews.MvvcBindings.InvocationOfNativeFunctionRequested += InvocationListener.NativeFunctionInvocationRequestHandlerAsync;
            var app = new Eto.Forms.Application(Eto.Platforms.Gtk);
            var fmWriter = new LogicPaletStdViews.FormFormulaWriter();
            app.BadgeLabel = "LogicPalet";
            // The console logger for unhandled exceptions is attached only when the platform
            // reports that it is not Gtk.
            if(app.Platform.IsGtk == false)
            {
                app.UnhandledException += (sender, e) => {
                    Console.Write("LOGICPALET: AN UNHANDLED EXCEPTION OCCURED " + e.ExceptionObject.ToString());
                };
            }
            app.Run(fmWriter);
        }
    }
}
