// Stand-in for the Infragistics.Win presentation layer (UI elements, draw filters and appearances),
// which no registry here serves. Only the members that WinChartinWinGrid calls.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawImageBackground = 1
    }

    public enum HAlign { Default, Center }

    public enum VAlign { Default, Top }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    public struct UIElementDrawParams
    {
        internal UIElementDrawParams(UIElement element, Graphics graphics)
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; }
        public Graphics Graphics { get; }
    }

    /// <summary>
    /// A painted part of a control: Rect is its rectangle in the control's coordinates, ClipRect
    /// the part of it that is visible, and its context the object it shows.
    /// </summary>
    public class UIElement
    {
        private readonly object _context;

        internal UIElement(Rectangle rect, Rectangle clipRect, object context)
        {
            Rect = rect;
            ClipRect = clipRect;
            _context = context;
        }

        public Rectangle Rect { get; }
        public Rectangle ClipRect { get; }

        public object GetContext(Type type)
        {
            return type.IsInstanceOfType(_context) ? _context : null;
        }
    }

    /// <summary>The element that paints a grid cell's value.</summary>
    public class EditorWithTextDisplayTextUIElement : UIElement
    {
        internal EditorWithTextDisplayTextUIElement(Rectangle rect, Rectangle clipRect, object context)
            : base(rect, clipRect, context)
        {
        }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    public class UIElementEventArgs : EventArgs
    {
        internal UIElementEventArgs(UIElement element)
        {
            Element = element;
        }

        public UIElement Element { get; }
    }

    public class Appearance
    {
        public Image Image { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
    }
}
