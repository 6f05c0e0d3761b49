// Stand-in for Eto's Gtk platform: the base of every control handler, on a real Gtk widget.
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;

namespace Eto.GtkSharp.Forms
{
    using Gtk = global::Gtk;

    /// <summary>
    /// Maps Eto's control members onto the Gtk widget; members that neither Eto nor the program calls
    /// throw NotSupportedException.
    /// </summary>
    public abstract class GtkControl<TControl, TWidget> : WidgetHandler<TControl, TWidget>, Control.IHandler
        where TControl : Gtk.Widget
        where TWidget : Control
    {
        protected static NotSupportedException NotSupported => new NotSupportedException();

        /// <summary>
        /// The font that Gtk draws this widget's text in, so that sizes measured with it are real.
        /// </summary>
        public Font Font
        {
            get => new Font(new Drawing.FontHandler(Control.PangoContext.FontDescription));
            set => throw NotSupported;
        }

        public bool AllowDrop { get; set; }

        /// <summary>
        /// Sizes are Gtk size requests; -1 leaves a dimension to the widget's natural size.
        /// </summary>
        public Size Size
        {
            get => throw NotSupported;
            set => Control.SetSizeRequest(value.Width, value.Height);
        }

        public int Width
        {
            get => throw NotSupported;
            set => Control.WidthRequest = value;
        }

        public int Height
        {
            get => throw NotSupported;
            set => Control.HeightRequest = value;
        }

        public void Focus() => Control.GrabFocus();

        // Eto calls these while it builds and shows a window; Gtk needs nothing from them.
        public void OnPreLoad(EventArgs e) { }
        public void OnLoad(EventArgs e) { }
        public void OnLoadComplete(EventArgs e) { }
        public void SetParent(Container oldParent, Container newParent) { }
        public void SuspendLayout() { }
        public void ResumeLayout() { }

        public void OnUnLoad(EventArgs e) => throw NotSupported;
        public void AddGesture(Gesture item) => throw NotSupported;
        public bool CaptureMouse() => throw NotSupported;
        public void ClearGestures() => throw NotSupported;
        public void DoDragDrop(DataObject data, DragEffects allowedEffects, Image image, PointF cursorOffset) => throw NotSupported;
        public Window GetNativeParentWindow() => throw NotSupported;
        public SizeF GetPreferredSize(SizeF availableSize) => throw NotSupported;
        public void Invalidate(bool invalidateChildren) => throw NotSupported;
        public void Invalidate(Rectangle rect, bool invalidateChildren) => throw NotSupported;
        public void MapPlatformCommand(string systemCommand, Command command) => throw NotSupported;
        public PointF PointFromScreen(PointF point) => throw NotSupported;
        public PointF PointToScreen(PointF point) => throw NotSupported;
        public void ReleaseMouseCapture() => throw NotSupported;
        public void RemoveGesture(Gesture item) => throw NotSupported;
        public void UpdateLayout() => throw NotSupported;
        public Color BackgroundColor { get => throw NotSupported; set => throw NotSupported; }
        public Cursor Cursor { get => throw NotSupported; set => throw NotSupported; }
        public bool Enabled { get => throw NotSupported; set => throw NotSupported; }
        public bool HasFocus => throw NotSupported;
        public bool Visible { get => throw NotSupported; set => throw NotSupported; }
        public string ToolTip { get => throw NotSupported; set => throw NotSupported; }
        public bool IsMouseCaptured => throw NotSupported;
        public Point Location => throw NotSupported;
        public IEnumerable<string> SupportedPlatformCommands => throw NotSupported;
        public int TabIndex { get => throw NotSupported; set => throw NotSupported; }
        public bool TabStop { get => throw NotSupported; set => throw NotSupported; }
        public IEnumerable<Control> VisualControls => (Widget as Container)?.Controls ?? new Control[0];
        public ContextMenu ContextMenu { get => throw NotSupported; set => throw NotSupported; }
        public Color TextColor { get => throw NotSupported; set => throw NotSupported; }
    }

    /// <summary>
    /// A control with one content control, held in a Gtk.Alignment whose padding is the panel's.
    /// </summary>
    public abstract class GtkPanel<TControl, TWidget> : GtkControl<TControl, TWidget>, Panel.IHandler
        where TControl : Gtk.Widget
        where TWidget : Panel
    {
        Control content;

        protected readonly Gtk.Alignment Alignment = new Gtk.Alignment(0, 0, 1, 1);

        /// <summary>
        /// The Gtk container that receives the content's widget.
        /// </summary>
        protected virtual Gtk.Container ContentContainer => Alignment;

        public Control Content
        {
            get => content;
            set
            {
                if (content != null) ContentContainer.Remove((Gtk.Widget)content.ControlObject);
                content = value;
                if (content != null) ContentContainer.Add((Gtk.Widget)content.ControlObject);
            }
        }

        public Padding Padding
        {
            get => throw NotSupported;
            set => Alignment.SetPadding((uint)value.Top, (uint)value.Bottom, (uint)value.Left, (uint)value.Right);
        }

        public Size MinimumSize { get => throw NotSupported; set => throw NotSupported; }
        public Size ClientSize { get => throw NotSupported; set => throw NotSupported; }
        public bool RecurseToChildren => true;
    }
}
