/*
 * Answers requests from the shared view layer that need native GTK access. An object array carries
 * a command name in slot 0 and, for function requests, a result list in slot 1, with arguments
 * after those. The handlers read or change the Gtk.TextView behind an Eto RichTextArea and clear
 * slot 0 to signal that the request was taken.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gdk;
using Gtk;
using LogicPaletStd;
using LogicPaletStdViews;
using Eto.GtkSharp;
using Eto.Forms;

namespace LogicPaletLinux
{
    public partial class InvocationListener
    {
        public InvocationListener()
        {

        }
        /// <summary>
        /// Function requests expect e[1] to be an empty List&lt;object&gt; that receives the
        /// results. Any failed check sets e[1] to null and returns with e[0] untouched, so the
        /// caller can tell a refusal from an answer.
        /// </summary>
        internal static void NativeFunctionInvocationRequestHandlerAsync(object sender, object[] e)
        {
            if (e == null || e.Length < 2)
            {
                return;
            }
            if (sender == null)
            {
                e[1] = null;
            }
            if (e[0]?.GetType() != typeof(string))
            {
                e[1] = null;
            }
            if(e[1] is List<object> == false)
            {
                e[1] = null;
            }
            if(e[1] == null)
            {
                return;
            }

            var results = (List<object>)e[1];
            // A list that already holds items is refused the same way, so results are never
            // appended to an earlier answer.
            if(results.Count > 0)
            {
                e[1] = null;
                return;
            }

            if(sender is RichTextArea)
            {
                var ctl = (RichTextArea)sender;
                var gtkTextView = (Gtk.TextView)ctl.ControlObject;
                var gtkTextBuffer = gtkTextView.Buffer;
                switch (e[0].ToString())
                {
                    case "GetFormattedText":
                        // Serializing through a registered tagset keeps the text's formatting
                        // tags. The reply is three items: the bytes, the caret index and a null.
                        Gdk.Atom gtkAtomGetAs = gtkTextBuffer.RegisterSerializeTagset("LogicPalet");
                        results.Add(gtkTextBuffer.Serialize(gtkTextBuffer, gtkAtomGetAs, gtkTextBuffer.StartIter, gtkTextBuffer.EndIter));
                        results.Add(ctl.CaretIndex);
                        results.Add(null);
                        break;
                    case "SetFormattedText":
                        // Deserialization registers the same tagset name as GetFormattedText, so
                        // its bytes can be read back here.
                        Gdk.Atom gtkAtomSetAs = gtkTextBuffer.RegisterDeserializeTagset("LogicPalet");
                        try
                        {
                            // Arguments sit in e[2] to e[4]. A wrong type or a too-short array
                            // throws and lands in the catch, which reports false.
                            var textBytes = (byte[])e[2];
                            var caretIndex = (int?)e[3];
                            var selectionStartEnd = (Tuple<int, int>)e[4];
                            // Clearing first makes the deserialized bytes replace the buffer
                            // rather than sit before the old text.
                            gtkTextBuffer.Clear();
                            var gtkTextEnd = gtkTextBuffer.StartIter;
                            gtkTextBuffer.Deserialize(gtkTextBuffer, gtkAtomSetAs, ref gtkTextEnd, textBytes, (ulong)textBytes.Length);
                            // A null caret index leaves the caret where deserialization put it.
                            if (caretIndex != null)
                            {
                                ctl.CaretIndex = (int)caretIndex;
                            }
                            results.Add(true);
                        }
                        catch
                        {
                            results.Add(false);
                        }
                        break;
                }
            }
            else if (sender is TextBox)
            {
                // A TextBox sender only waits 50 ms on the calling thread before the request is
                // marked handled.
                Task.Delay(50).Wait();
            }
            // Any sender or command that gets this far, matched or not, has e[0] cleared and
            // counts as handled.
            e[0] = null;
        }

        /// <summary>
        /// Handles a native request where e[0] is the command name and the rest are its arguments. A
        /// null e[0] on return means the request was handled; a refused one keeps its e[0].
        /// </summary>
        internal static void NativeSubInvocationRequestHandlerAsync(object sender, object[] e)
        {
            if (e == null || e.Length < 1)
            {
                return;
            }
            // Only string command names from a known sender are accepted. Anything else is refused.
            if (sender == null || e[0]?.GetType() != typeof(string))
            {
                return;
            }

            if(sender is RichTextArea)
            {
                var ctl = (RichTextArea)sender;
                var gtkTextView = (Gtk.TextView)ctl.ControlObject;
                switch (e[0].ToString())
                {
                    case "ScrollToCaret":
                        // The insert mark is the caret; the view scrolls just enough to show it.
                        gtkTextView.ScrollToMark(gtkTextView.Buffer.InsertMark, 0, false, 0, 0);
                        break;
                }
            }
            else if (sender is TextBox)
            {
                // As in the function handler, a TextBox sender only waits 50 ms.
                Task.Delay(50).Wait();
            }
            e[0] = null;
        }
    }
}
