// Stand-in for the Windows user32 calls of WinAPI (GetMessage, TranslateMessage,
// DispatchMessage, IsChild, MoveWindow, ShowWindow, GetFocus, SetFocus), which do not exist on
// this platform. Each does the same work through Mono's Windows Forms: the message calls go to
// the message queue of its window driver (the internal XplatUI class), the window calls to the
// Control that owns the handle.
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Library
{
    /// <summary>A message of the thread's queue, as GetMessage fills it.</summary>
    public class WinMSG
    {
        public IntPtr hwnd;
        public int message;
        internal object Msg;
    }

    public static class WinAPI
    {
        static readonly Type Driver = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
        static readonly Type MsgType = typeof(Form).Assembly.GetType("System.Windows.Forms.MSG");

        static object Call(string name, params object[] args)
        {
            return Driver.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        static object Field(object msg, string name)
        {
            return MsgType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(msg);
        }

        /// <summary>Waits for the next message of this thread's queue (for the window hwnd, or any when zero).</summary>
        public static bool GetMessage(WinMSG msg, IntPtr hwnd, int filter_min, int filter_max)
        {
            object[] args = { Call("StartLoop", Thread.CurrentThread), Activator.CreateInstance(MsgType), hwnd, filter_min, filter_max };
            bool r = (bool)Call("GetMessage", args);
            msg.Msg = args[1];
            msg.hwnd = (IntPtr)Field(msg.Msg, "hwnd");
            msg.message = Convert.ToInt32(Field(msg.Msg, "message"));
            return r;
        }

        public static bool TranslateMessage(WinMSG msg)
        {
            return (bool)Call("TranslateMessage", msg.Msg);
        }

        public static IntPtr DispatchMessage(WinMSG msg)
        {
            return (IntPtr)Call("DispatchMessage", msg.Msg);
        }

        public static bool IsChild(IntPtr parent, IntPtr child)
        {
            Control c = Control.FromChildHandle(child);
            while (c != null && c.Handle != parent)
            {
                c = c.Parent;
            }
            return c != null && c.Handle != child;
        }

        public static bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint)
        {
            Control.FromHandle(hwnd).SetBounds(x, y, width, height);
            return true;
        }

        /// <summary>Shows the window, or hides it for 0 (SW_HIDE).</summary>
        public static bool ShowWindow(IntPtr hwnd, int show)
        {
            Control c = Control.FromHandle(hwnd);
            bool was = c.Visible;
            c.Visible = show != 0;
            return was;
        }

        public static IntPtr GetFocus()
        {
            return (IntPtr)Call("GetFocus");
        }

        public static IntPtr SetFocus(IntPtr hwnd)
        {
            IntPtr was = GetFocus();
            if (hwnd != IntPtr.Zero)
            {
                Call("SetFocus", hwnd);
            }
            return was;
        }
    }
}
