/*
 * Defines a bool-returning callback signature that receives a System.Drawing Graphics object.
 */
using System.Drawing;

namespace Library {

    public delegate bool CallbackPageDraw(int p, Graphics g, int rx, int ry, Canvas c);
}
