/*
 * Registers named Eto style callbacks for the GTK backend; each one sets margins, padding, sizes,
 * fonts or window hints on any widget whose Style is set to that name. Button sizes come from
 * measuring a set of captions with the widget's font, so every button sharing a style gets the
 * same size whatever its own text. Several callbacks share state that lives beyond SetStyles: the
 * captured formula writer handler feeds FormsPreferredSize, the small-button dimensions are
 * computed once by the small-button style, and the homework button size is computed once by the
 * first homework button style. Order of styling therefore matters: styles that read this state see
 * null, a fallback or an exception until the style that fills it has run.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Eto.GtkSharp.Forms;
using Eto.GtkSharp.Forms.Menu;
using Eto.GtkSharp.Forms.ToolBar;
using Eto.GtkSharp.Forms.Controls;
using Eto.GtkSharp;
using Eto.GtkSharp.Forms.Cells;
using LogicPaletStd;
using System;
using Gdk;
using Size = Eto.Drawing.Size;

namespace LogicPaletLinux
{
    public static class Styles
    {
        /// <summary>
        /// Holds the formula writer form's handler once its style has run, and stays null until
        /// then; FormsPreferredSize reads it, so other forms take their size from this form.
        /// </summary>
        private static FormHandler formulaWriter = null;

        /// <summary>
        /// Asks GTK for the formula writer window's minimum and natural sizes and returns the
        /// minimum. Any exception, including the one raised while formulaWriter is still null,
        /// yields 100x100 instead.
        /// </summary>
        private static Size FormsPreferredSize
        {
            get
            {
                try
                {
                    Gtk.Requisition r_natural;
                    Gtk.Requisition r_min;
                    formulaWriter.Control.GetPreferredSize(out r_min, out r_natural);
                    return new Size(r_min.Width, r_min.Height);
                }
                catch
                {
                    return new Size(100, 100);
                }
            }
        }

        private static int CalculateLeftBufferSpacingFormOnlineHomework()
        {
            Size requiredButtonSize = GetRequiredButtonSize(SystemFonts.Default(), "Forward", "Refresh", "Writer", "Import", "Submit");
            double dLineHeight = SystemFonts.Default().LineHeight;
            // Each list row is counted as the rounded-up font line height plus 6 pixels.
            int intLineHeight = (int)System.Math.Ceiling(dLineHeight) + 6;
            int intLstvStatusLineHeight = (int)System.Math.Ceiling(SystemFonts.StatusBar().LineHeight) + 4;
            int intSpaceAvailable = ((FormsPreferredSize.Height - 10) - requiredButtonSize.Height - 10 - intLstvStatusLineHeight) / 2;
            // Integer division drops the partial row, so intExtra is the largest multiple of the
            // row height that fits.
            int intExtra = intSpaceAvailable / intLineHeight * intLineHeight;
            int intRest = intSpaceAvailable - intExtra;
            int intCorrectionValue = -10;
            // Lubuntu uses a smaller correction than the default -10.
            if (OSInfo.LinuxDistribution == OSInfo.EnumDistribution.Lubuntu) intCorrectionValue = -8;
            if (requiredButtonSize.Height < 32) intRest = intRest + intCorrectionValue;
            // A negative remainder is lifted by one row height so the padding is not negative when
            // the correction is smaller than a row.
            if (intRest < 0) intRest = intRest + intLineHeight;
            return intRest;
        }

        public static void SetStyles()
        {
            Style.Add<ButtonMenuItemHandler>("MenuItemFixGtkToolTipBug", handler =>
            {
                // The following line implements that Tooltips are shown for Menu Items
                handler.Control.TooltipText = handler.Widget.ToolTip;
            });

            Style.Add<CheckMenuItemHandler>("MenuItemFixGtkToolTipBug", handler =>
            {
                // The following line implements that Tooltips are shown for Menu Items
                handler.Control.TooltipText = handler.Widget.ToolTip;
            });

            Style.Add<MenuBarHandler>("MyMenuBarStyle", handler =>
            {
            });

            Style.Add<ToolBarHandler>("MyToolBarStyle", handler =>
            {
            });

            Style.Add<ProgressBarHandler>("MyProgressBarStyle1", handler =>
            {
                handler.Control.MarginBottom = 3;
                handler.Widget.Width = 30;
            });

            Style.Add<ProgressBarHandler>("MyProgressBarStyle2", handler =>
            {
                handler.Control.MarginStart = 11;
                handler.Control.MarginEnd = 11;
                handler.Control.MarginBottom = 5;
            });

            Style.Add<LabelHandler>("MyStatusLabelStyle1", handler =>
            {
                handler.Control.MarginStart = 3;
                handler.Control.MarginBottom = 3;
                handler.Control.MarginEnd = 3;

                // Pango cuts long status text at the end with an ellipsis, so the label does not
                // grow wider than its space.
                handler.Control.Ellipsize = Pango.EllipsizeMode.End;
            });

            Style.Add<LabelHandler>("MyStatusLabelStyle2", handler =>
            {
                handler.Control.MarginStart = 2;
                handler.Control.MarginEnd = 2;
                handler.Control.MarginTop = 3;
                handler.Control.MarginBottom = 3;

                handler.Control.Ellipsize = Pango.EllipsizeMode.End;

            });

            Style.Add<TreeGridViewHandler>("FormProofAssistantTreeGridViewStyle1", handler =>
            {
                // Turns off grid lines on the proof assistant's tree grid.
                handler.Widget.GridLines = GridLines.None;
            });

            Style.Add<GridColumnHandler>("FormProofAssistantTreeGridColumnStyle1", handler =>
            {
            });

            Style.Add<ImageTextCellHandler>("FormProofAssistantImageTextCellStyle1", handler =>
            {
            });

            Style.Add<Form>("FormProofAssistantFormStyle1", widget =>
            {
                // The proof assistant window takes the formula writer's minimum size, or 100x100
                // if that form has not been styled.
                widget.Size = FormsPreferredSize;
                widget.SizeChanged += (sender, e) => { };
            });

            Style.Add<Button>("FormProofAssistantButtonStyle1", widget =>
            {
                // Sized to the widest and tallest of these captions, so all proof assistant
                // buttons match.
                widget.Size = GetRequiredButtonSize(widget.Font, "Proposition Rule", "Case Distinction", "Activate Branch", "New KE Proof", "Unmark Nodes");
            });

            Style.Add<StackLayout>("FormProofAssistantStackLayoutStyle1", widget =>
            {
                widget.Spacing = 5;
                // Padding is left, top, right, bottom: 7 px at the sides, 9 above and 4 below.
                widget.Padding = new Padding(7, 9, 7, 4);
            });

            Style.Add<DynamicLayout>("FormProofAssistantLeftLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(0, 0, 10, 0);
            });

            Style.Add<DynamicLayout>("FormProofAssistantMainLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(10, 10, 10, 0);
            });

            Style.Add<DynamicLayout>("FormProofAssistantStatusBarLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(8, 2, 8, 1);
            });






            Style.Add<DialogHandler>("FormLPDialogFormStyle1", handler =>
            {
                handler.Widget.Maximizable = false;

                // Only the maximum fields count, because the MaxSize hint is the only hint passed;
                // the dialog can be at most 300 high and 6000 wide.
                Gdk.Geometry geometry = new Gdk.Geometry();
                geometry.MaxHeight = 300;
                geometry.MaxWidth = 6000;
                handler.Control.SetGeometryHints(null, geometry, Gdk.WindowHints.MaxSize);
            });

            Style.Add<DialogHandler>("FormLPDialogFormStyle2", handler =>
            {
            });


            Style.Add<TextBox>("FormLPDialogTextBoxStyle1", widget =>
            {
            });

            Style.Add<LabelHandler>("FormLPDialogLabelStyle1", handler =>
            {
                // The label copies the font of the TextBox kept in its Tag; if the Tag is null or
                // not a TextBox, the exception is swallowed and the default font stays.
                try { handler.Widget.Font = ((TextBox)handler.Widget.Tag).Font; }
                catch { }

                // The label width in characters follows the text length, clamped to 50..100. A
                // 20-character text gives 50, a 130-character text gives 100, and a missing text
                // leaves 0 and becomes 50.
                int length = 0;
                try { length = ((TextBox)handler.Widget.Tag).Text.Length; }
                catch { }
                if (length < 50) length = 50;
                if (length > 100) length = 100;
                handler.Control.MaxWidthChars = length;
                // Setting both WidthChars and MaxWidthChars fixes the requested width, so longer
                // text wraps at word boundaries.
                handler.Control.WidthChars = length;
                handler.Widget.Wrap = WrapMode.Word;
            });

            Style.Add<Button>("FormLPDialogButtonStyle1", widget =>
            {
                widget.Size = GetRequiredButtonSize(widget.Font, "OK", "Cancel");
            });





            // These locals are captured by the closures below and keep their values after
            // SetStyles returns. The height and width stay null until a small button is styled,
            // and the AB and large button styles read .Value, so a small button must be styled
            // before them.
            int? formulaWriterHeightSmallButton = null;
            int? formulaWriterWidthSmallButton = null;
            int formulaWriterButtonSpacing = 4;

            Style.Add<FormHandler>("FormFormulaWriterFormStyle1", handler =>
            {
                // Records the handler for FormsPreferredSize; until this runs, that property falls
                // back to 100x100.
                formulaWriter = handler;
            });

            Style.Add<Eto.GtkSharp.Forms.Controls.TextBoxHandler>("FormFormulaWriterTxtBoxABStyle1", handler =>
            {
                handler.Widget.Height = 27;
                handler.Widget.AllowDrop = true;
            });

            Style.Add<Button>("FormFormulaWriterButtonABStyle1", widget =>
            {
                // Clearing the minimum size lets the shared small-button dimensions take effect
                // even when they are below the default minimum.
                widget.MinimumSize = Size.Empty;
                widget.Height = formulaWriterHeightSmallButton.Value;
                widget.Width = formulaWriterWidthSmallButton.Value;
            });

            Style.Add<RichTextAreaHandler>("FormFormulaWriterMainTxtAreaStyle1", handler =>
            {
                handler.Widget.AllowDrop = true;
                handler.Control.Indent = 6;
            });

            Style.Add<ScrollableHandler>("FormFormulaWriterScrollAroundMainTextAreaStyle1", handler =>
            {
                handler.Widget.Height = 150;
            });

            Style.Add<Button>("FormFormulaWriterSmallButtonStyle1", widget =>
            {
                // The size is measured only once, with the font of the first small button styled,
                // and then reused for every small button.
                if (formulaWriterHeightSmallButton == null || formulaWriterWidthSmallButton == null)
                {
                    Size innerSize = GetRequiredButtonSize(widget.Font, "Between(*,*,*)", "[({");
                    formulaWriterHeightSmallButton = innerSize.Height;
                    // Two small buttons plus the spacing between them should match the measured
                    // width. Example: inner width 121 and spacing 4 give ceil(117/2) = 59.
                    formulaWriterWidthSmallButton = (int)System.Math.Ceiling((innerSize.Width - formulaWriterButtonSpacing) / 2.0);
                    // Prints the chosen font and height to the console on the first computation
                    // only.
                    System.Console.WriteLine("@@@ DEFAULT BUTTON FONT: " + widget.Font.FamilyName + " " + widget.Font.Size.ToString());
                    System.Console.WriteLine("@@@ SMALL BUTTON HEIGHT: " + formulaWriterHeightSmallButton);
                }

                widget.MinimumSize = Size.Empty;
                widget.Size = new Size(formulaWriterWidthSmallButton.Value, formulaWriterHeightSmallButton.Value);
            });

            Style.Add<Button>("FormFormulaWriterLargeButtonStyle1", widget =>
            {
                widget.MinimumSize = Size.Empty;
                widget.Height = formulaWriterHeightSmallButton.Value;
                // A large button spans two small buttons and the gap between them, e.g. 2*59+4 =
                // 122, so it lines up with a row of small ones.
                widget.Width = (2 * formulaWriterWidthSmallButton.Value) + formulaWriterButtonSpacing;
            });

            Style.Add<StackLayout>("FormFormulaWriterStackLayoutStyle1", widget =>
            {
                widget.Spacing = formulaWriterButtonSpacing;
                // The left padding equals the button spacing, so the first button is indented like
                // the gaps between the buttons.
                widget.Padding = new Padding(formulaWriterButtonSpacing, 2, 0, 2);
            });

            Style.Add<StackLayout>("FormFormulaWriterStackLayoutStyle2", widget =>
            {
                widget.Spacing = 0;
                widget.Padding = new Padding(0, 2, 0, 2);
            });

            Style.Add<DynamicLayout>("FormFormulaWriterButtonsDynamicLayoutStyle1", widget =>
            {
                widget.Spacing = new Size(5, 0);
            });

            Style.Add<GroupBox>("FormFormulaWriterGroupBoxStyle1", widget =>
            {
            });



            // Shared homework button size, computed by the first FormOnlineHomeworkButtonStyle1
            // widget and read by the other homework styles; null until then.
            Size? homeworkSizeUpperButton = null;

            Style.Add<FormHandler>("FormOnlineHomeworkFormStyle1", handler =>
            {
                // On Elementary only the height is taken from FormsPreferredSize and the width is
                // left alone; elsewhere both are set.
                if (OSInfo.LinuxDistribution == OSInfo.EnumDistribution.Elementary) handler.Widget.Height = FormsPreferredSize.Height;
                else handler.Widget.Size = FormsPreferredSize;

                // The minimum width holds two upper buttons plus 35 pixels; it is set only if a
                // homework button was styled before the form.
                if (homeworkSizeUpperButton != null)
                {
                    int height = 150;
                    int width = (2 * homeworkSizeUpperButton.Value.Width) + 35;
                    handler.Widget.MinimumSize = new Size(width, height);
                }
            });

            Style.Add<ButtonHandler>("FormOnlineHomeworkButtonStyle1", handler =>
            {
                if (homeworkSizeUpperButton == null)
                {
                    // Every upper homework button gets the size of the largest of these captions,
                    // measured with the first such button's font.
                    homeworkSizeUpperButton = GetRequiredButtonSize(handler.Widget.Font, "Forward", "Refresh", "Writer", "Import", "Submit");
                }
                handler.Widget.Size = homeworkSizeUpperButton.Value;
            });

            Style.Add<ButtonHandler>("FormOnlineHomeworkButtonStyle2", handler =>
            {
                // Unlike Style1, this style never measures; it copies the size only once Style1
                // has computed it.
                if (homeworkSizeUpperButton != null) handler.Widget.Size = homeworkSizeUpperButton.Value;
            });

            Style.Add<PanelHandler>("FormOnlineHomeworkPanelAroundBrowserStyle1", handler =>
            {
                handler.Widget.Padding = new Padding(0, 1, 0, 1);
            });

            Style.Add<PanelHandler>("FormOnlineHomeworkPanelAroundListBoxStyle1", handler =>
            {
                // Bottom padding from the leftover-height calculation, so the list box ends on a
                // whole row.
                handler.Widget.Padding = new Padding(0, 0, 0, CalculateLeftBufferSpacingFormOnlineHomework());
            });

            Style.Add<PanelHandler>("FormOnlineHomeworkPanelAroundListBoxStyle2", handler =>
            {
                handler.Widget.Padding = new Padding(0, 0, 0, CalculateLeftBufferSpacingFormOnlineHomework());
            });

            Style.Add<ListBoxHandler>("FormOnlineHomeworkListBoxStyle1", handler =>
            {
                // The list box is as wide as two upper buttons plus 10 pixels, and keeps its own
                // width if no button size exists yet.
                if (homeworkSizeUpperButton != null) handler.Widget.Width = (2 * homeworkSizeUpperButton.Value.Width) + 10;

            });






            Style.Add<Form>("FormLogonFormStyle1", widget =>
            {
                // The logon window gets a fixed 370x190 size.
                widget.Size = new Size(370, 190);
            });

            Style.Add<LabelHandler>("FormLogonLabelStyle1", handler =>
            {
                handler.Control.MarginStart = 2;
                handler.Control.MarginEnd = 2;
            });

            Style.Add<DynamicLayout>("FormLogonButtonsLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(6, 5, 1, 5);
            });

            Style.Add<Form>("FormHelpFormStyle1", widget =>
            {
                widget.Size = FormsPreferredSize;
            });

            Style.Add<Form>("FormGeoWorldFormStyle1", widget =>
            {
            });

            Style.Add<ButtonHandler>("FormGeoWorldButtonStyle1", handler =>
            {
                // The minimum size is cleared first so the fixed 40-pixel width applies.
                handler.Widget.MinimumSize = Size.Empty;
                handler.Widget.Width = 40;
                handler.Widget.Text = "Value";
                // The measured size includes 20 pixels of padding, so "Val" is used when "Value"
                // itself is wider than 50 pixels in this font.
                if (GetRequiredButtonSize(handler.Widget.Font, "Value").Width > 70) handler.Widget.Text = "Val";
                // The button is also given focus when this style is applied.
                handler.Widget.Focus();
            });

            Style.Add<DynamicLayout>("FormGeoWorldFigureBarLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(10, 0, 10, 0);
            });

            Style.Add<DynamicLayout>("FormGeoWorldStatusBarLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(6, 2, 8, 1);
            });





            Style.Add<Form>("FormDecaWorldFormStyle1", widget =>
            {
                widget.Size = FormsPreferredSize;
            });

            Style.Add<DynamicLayout>("FormDecaWorldUniverseLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(11, 1, 11, 1);
            });

            Style.Add<DynamicLayout>("FormDecaWorldTableLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(10, 8, 10, 10);
                widget.Spacing = new Size(10, 0);
            });

            Style.Add<DynamicLayout>("FormDecaWorldTableLayoutStyle2", widget =>
            {
                widget.Padding = new Padding(10, 0, 10, 5);
                widget.Spacing = new Size(10, 0);
            });

            Style.Add<DynamicLayout>("FormDecaWorldStatusBarLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(8, 2, 7, 1);
            });

            Style.Add<ToolBarHandler>("FormDecaWorldToolBarStyle1", handler =>
            {
                handler.Control.MarginStart = 3;
            });

            Style.Add<ButtonToolItemHandler>("FormDecaWorldButtonToolItemStyle1", handler =>
            {
            });




            Style.Add<Form>("FormWhyTrueFalseFormStyle1", widget =>
            {
                widget.Size = FormsPreferredSize;
            });

            Style.Add<DynamicLayout>("FormWhyTrueFalseMainLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(12, 11, 12, 1);
            });

            Style.Add<DynamicLayout>("FormWhyTrueFalseStatusBarLayoutStyle1", widget =>
            {
                widget.Padding = new Padding(9, 6, 8, 1);
            });

            Style.Add<ToolBarHandler>("FormWhyTrueFalseToolBarStyle1", handler =>
            {
                handler.Control.MarginStart = 0;
            });
        }

        /// <summary>
        /// Returns the component-wise maximum of the measured, rounded-up sizes of all strings,
        /// plus 20 pixels of width and 10 of height. Width and height may come from different
        /// strings. Example: "OK" at 18x15 and "Cancel" at 44x16 give 44x16, then 64x26. With no
        /// strings the result is 20x10.
        /// </summary>
        public static Size GetRequiredButtonSize(Font font, params string[] strings)
        {
            Size size = Size.Empty;
            foreach (string str in strings)
            {
                // Size.Max keeps the larger width and the larger height separately, and
                // Size.Ceiling rounds the fractional measurement up so text is never clipped.
                size = Size.Max(size, Size.Ceiling(font.MeasureString(str)));
            }
            size = size + new Size(20, 10);
            return size;
        }
    }
}
