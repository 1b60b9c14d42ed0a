/*
 * Wraps a FormProxy dialog and a FormShadow overlay in one object that exists before either form
 * is shown. Status, DateStart, DateNow and Timeout are kept in fields, copied to the form whenever
 * it is shown, and copied again by DisplayOn, so values set while hidden appear once it opens. The
 * form's TimeoutRetry and TimeoutFail events switch Action from Wait to Retry or Fail, and
 * ManagerObj's wait loop polls that value. DisplayOff closes and disposes both forms and unhooks
 * the events.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
  public class ProxyPopup
  {
    private bool state;
    private FormShadow TheShadow;
    private FormProxy ThePopup;

    private string the_status;
    private DateTime d_start;
    private DateTime d_now;
    private bool time_out;

    private ProxyAction action;

    public ProxyPopup()
    {
      state = false;
      TheShadow = null;
      ThePopup = null;

      Status = string.Empty;
      // DateStart is set at construction, so elapsed time counts from when the object is created,
      // not from when it is displayed.
      DateStart = DateTime.Now;
      DateNow = DateTime.Now;
      Timeout = false;

      action = ProxyAction.Wait;
    }

    ~ProxyPopup()
    {
      DisplayOff();
    }

    public bool State
    {
      get
      {
        return state;
      }
    }

    public Form Form
    {
      get
      {
        return ThePopup;
      }
    }

    /// <summary>
    /// Returns zero while hidden, so ManagerObj's check against incoming message windows never
    /// matches a hidden popup.
    /// </summary>
    public IntPtr Handle
    {
      get
      {
        IntPtr answer = IntPtr.Zero;
        if (state)
        {
          answer = ThePopup.Handle;
        }
        return answer;
      }
    }

    public string Status
    {
      get
      {
        return the_status;
      }
      set
      {
        the_status = value;
        if (state)
        {
          ThePopup.Status = Status;
        }
      }
    }
    public DateTime DateStart
    {
      get
      {
        return d_start;
      }
      set
      {
        d_start = value;
        if (state)
        {
          ThePopup.DateStart = DateStart;
        }
      }
    }
    public DateTime DateNow
    {
      get
      {
        return d_now;
      }
      set
      {
        d_now = value;
        if (state)
        {
          ThePopup.DateNow = DateNow;
        }
      }
    }
    public bool Timeout
    {
      get
      {
        return time_out;
      }
      set
      {
        time_out = value;
        if (state)
        {
          ThePopup.Timeout = Timeout;
          TheShadow.ShadowTo(ThePopup);
        }
      }
    }
    public ProxyAction Action
    {
      get
      {
        return action;
      }
    }

    private void SubTimeoutRetry()
    {
      action = ProxyAction.Retry;
    }

    private void SubTimeoutFail()
    {
      action = ProxyAction.Fail;
    }

    public void DisplayOn(bool fade, Form the_form)
    {
      DisplayOn(fade, the_form, null);
    }

    /// <summary>
    /// Any forms already shown are closed first, so repeated calls never leave two pairs open. The
    /// state flag is set only at the end, so the setters used during setup write only to the
    /// fields.
    /// </summary>
    public void DisplayOn(bool fade, Form the_form, XmlElement e)
    {
      DisplayOff();

      TheShadow = new FormShadow();
      TheShadow.Start(the_form);

      ThePopup = new FormProxy();

			if (e != null)
			{
				LangManager.PullControl(e, ThePopup);
			}

      ThePopup.TimeoutRetry += SubTimeoutRetry;
      ThePopup.TimeoutFail += SubTimeoutFail;

      ThePopup.Status = Status;
      ThePopup.DateStart = DateStart;
      ThePopup.DateNow = DateNow;
      ThePopup.Timeout = Timeout;

      ThePopup.Start(the_form);
      TheShadow.ShadowTo(ThePopup);

      if (fade)
      {
        TheShadow.FadeIn(ThePopup);
      }
      else
      {
        // Without a fade, the popup appears at once fully opaque, with transparency off and the
        // shadow at 0.25.
        ThePopup.Opacity = 1.0;
        ThePopup.AllowTransparency = false;
        TheShadow.Opacity = 0.25;
      }

      Application.DoEvents();

      state = true;
    }

    public void DisplayOff()
    {
      DisplayOff(false);
    }

    /// <summary>
    /// Does nothing when hidden, so a second call, or the finalizer after a normal close, has no
    /// effect. The order is: hide or fade, let DoEvents repaint, stop, unhook the events, then
    /// dispose.
    /// </summary>
    public void DisplayOff(bool fade)
    {
      if (state)
      {
        if (fade)
        {
          TheShadow.FadeOut(ThePopup);
        }
        else
        {
          TheShadow.Opacity = 0.0;
          ThePopup.Opacity = 0.0;
        }
        Application.DoEvents();

        TheShadow.Stop();
        ThePopup.Stop();

        ThePopup.TimeoutRetry -= SubTimeoutRetry;
        ThePopup.TimeoutFail -= SubTimeoutFail;

        TheShadow.Dispose();
        ThePopup.Dispose();

        TheShadow = null;
        ThePopup = null;

        state = false;
      }
    }
  }
}
