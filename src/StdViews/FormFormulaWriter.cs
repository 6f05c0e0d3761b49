using System;
using System.Collections.Generic;
using Eto.Forms;

namespace LogicPaletStdViews
{
    /// <summary>
    /// The main window: a text area where a formula is written, partly by clicking symbol buttons,
    /// with an undo that goes back through snapshots of the formatted text.
    /// </summary>
    public class FormFormulaWriter : Form
    {
        private readonly RichTextArea mainTextArea;

        /// <summary>
        /// Formatted text and caret as "GetFormattedText" returned them, the latest last.
        /// </summary>
        private readonly List<List<object>> snapshots = new List<List<object>>();

        /// <summary>
        /// Set while a snapshot is restored, so the restore takes no snapshot of its own.
        /// </summary>
        private bool restoring = false;

        public FormFormulaWriter()
        {
            Style = "FormFormulaWriterFormStyle1";
            Title = "Formula Writer";

            mainTextArea = new RichTextArea { Style = "FormFormulaWriterMainTxtAreaStyle1" };
            mainTextArea.TextChanged += (sender, e) => TakeSnapshot();
            var scrollAroundMainTextArea = new Scrollable { Style = "FormFormulaWriterScrollAroundMainTextAreaStyle1", Content = mainTextArea };

            // The small buttons come first: the large button style reads the size they set.
            var symbolRow1 = SymbolRow(false, "¬", "∧", "∨", "→", "↔");
            var symbolRow2 = SymbolRow(false, "∀", "∃", "(", ")");
            var largeRow = SymbolRow(true, "Between(*,*,*)");
            var undoButton = new Button { Style = "FormFormulaWriterLargeButtonStyle1", Text = "Undo" };
            undoButton.Click += (sender, e) => Undo();
            largeRow.Items.Add(undoButton);

            var buttonsLayout = new DynamicLayout { Style = "FormFormulaWriterButtonsDynamicLayoutStyle1" };
            buttonsLayout.AddRow(symbolRow1);
            buttonsLayout.AddRow(symbolRow2);
            buttonsLayout.AddRow(largeRow);

            Content = new StackLayout
            {
                Style = "FormFormulaWriterStackLayoutStyle2",
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Items =
                {
                    scrollAroundMainTextArea,
                    new GroupBox { Style = "FormFormulaWriterGroupBoxStyle1", Text = "Symbols", Content = buttonsLayout }
                }
            };

            TakeSnapshot();
        }

        /// <summary>
        /// A row of symbol buttons, small or large, each writing its own text.
        /// </summary>
        private StackLayout SymbolRow(bool large, params string[] symbols)
        {
            var row = new StackLayout { Style = "FormFormulaWriterStackLayoutStyle1", Orientation = Orientation.Horizontal };
            foreach (string symbol in symbols)
            {
                var button = new Button { Style = large ? "FormFormulaWriterLargeButtonStyle1" : "FormFormulaWriterSmallButtonStyle1", Text = symbol };
                button.Click += (sender, e) => InsertSymbol(symbol);
                row.Items.Add(button);
            }
            return row;
        }

        /// <summary>
        /// Inserts the text at the caret as one change, puts the focus back in the text area and
        /// keeps the caret in view.
        /// </summary>
        private void InsertSymbol(string text)
        {
            mainTextArea.SelectedText = text;
            mainTextArea.Focus();
            MvvcBindings.InvokeNativeSub(mainTextArea, "ScrollToCaret");
        }

        private void TakeSnapshot()
        {
            if (restoring) return;
            List<object> formattedText = MvvcBindings.InvokeNativeFunction(mainTextArea, "GetFormattedText");
            if (formattedText != null) snapshots.Add(formattedText);
        }

        /// <summary>
        /// Goes back to the snapshot before the latest one, which then becomes the latest; does
        /// nothing when there is none.
        /// </summary>
        private void Undo()
        {
            if (snapshots.Count < 2) return;
            snapshots.RemoveAt(snapshots.Count - 1);
            List<object> previous = snapshots[snapshots.Count - 1];
            restoring = true;
            MvvcBindings.InvokeNativeFunction(mainTextArea, "SetFormattedText", previous[0], previous[1], null);
            restoring = false;
        }
    }
}
