using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Flag values combine bitwise, so Both equals 3 (X=2 | Y=1); test for a single axis with
    /// HasFlag or a mask, not equality.
    /// </summary>
    [Flags] public enum LedgerGridLines { None = 0, Y = 1, X = 2, Both = X | Y }
    [Flags] public enum LedgerAutoSelect { None = 0, Y = 1, X = 2, Both = X | Y }
    /// <summary>
    /// A cell's horizontal alignment; CtrlLedger.CellAlignX holds it as its int value, the one
    /// callers also give as a number (0 left, 1 center, 2 right).
    /// </summary>
    public enum LedgerAlignX { Left, Center, Right }
    public enum LedgerAlignY { Top, Center, Bottom }
    public delegate void EventLedgerScrolled();
    public delegate void EventLedgerCellOver(int x, int y);
    /// <summary>
    /// Callers receive the clicked cell's bounds and the pointer offset alongside its column and
    /// row indices.
    /// </summary>
    public delegate void EventLedgerCellClick(int x, int y, Rectangle cell_rectangle, Point mouse_offset, MouseButtons mouse_button);
    public delegate void EventLedgerCheckChange(int x, int y);
    public delegate void EventLedgerLinkClick(int x, int y, MouseButtons mouse_button);
}
