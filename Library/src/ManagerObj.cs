/*
 * Runs one SOAP request on the UI thread while keeping the window responsive. Service starts the
 * asynchronous call on ManagerSoap, then pumps Windows messages itself until the completion
 * callback marks a shared AsyncState as done. A ProxyPopup measures elapsed time against Timeout
 * and, once the limit passes, lets the user pick Retry, which repeats the whole call with a new
 * popup, or Fail, which makes Service throw. Keyboard and mouse input aimed at the parent form is
 * dropped during the wait, and Parent, Status and LangElement are read anew on each call.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Library
{
	public class ManagerObj
	{
		private Timer TheTimer;

		private ManagerSoap Soap;

		/// <summary>
		/// Passed to BeginService as the async state; the callback sets Done, which may happen on
		/// another thread, and the pump loop checks it after each message.
		/// </summary>
		private class AsyncState
		{
			public bool Done;

			public AsyncState()
			{
				Done = false;
			}
		}

		private bool UsePopup;

		public string Status;
		public Form Parent;
		public XmlElement LangElement;

		public ManagerObj(ManagerSoap Soap, bool UsePopup)
		{
			this.TheTimer = new Timer();
			this.TheTimer.Interval = 100;
			this.TheTimer.Tick += new EventHandler(this.TheTimer_Tick);

			this.Soap = Soap;
			this.UsePopup = UsePopup;

			Status = string.Empty;
			Parent = null;
			LangElement = null;
		}

		public string Url
		{
			get
			{
				return Soap.Url;
			}
			set
			{
				Soap.Url = value;
			}
		}

		public int Timeout
		{
			get
			{
				return Soap.Timeout;
			}
			set
			{
				Soap.Timeout = value;
			}
		}

		/// <summary>
		/// Blocks until the reply arrives and returns EndService's string. Errors raised by
		/// EndService propagate only after the popup has closed.
		/// </summary>
		public string Service(string Data, string Key)
		{
			string answer = string.Empty;

			Cursor the_save_cursor = null;

			if (Parent != null)
			{
				// The saved cursor is put back in the outer finally, so it is restored on return,
				// on the timeout exception and on any other error.
				the_save_cursor = Parent.Cursor;

				Parent.Cursor = Cursors.WaitCursor;
			}
			// The running 100 ms timer posts WM_TIMER messages, so GetMessage below wakes at least
			// that often even when there is no input, and the Done and clock checks keep running.
			TheTimer.Enabled = true;

			bool retry = false;
			try
			{
				do
				{
					retry = false;

					// Each pass builds a new popup, so DateStart and the Timeout flag start over
					// on a retry.
					ProxyPopup ThePopup = new ProxyPopup();
					ThePopup.Status = Status;

					try
					{
						if (UsePopup)
						{
							// When UsePopup is false the popup stays hidden and only appears once
							// the time limit is passed.
							ThePopup.DisplayOn(true, Parent, LangElement);
						}

						AsyncState FinalState = new AsyncState();

						Application.DoEvents();

						IAsyncResult FinalAR = Soap.BeginService(Data, Key, new AsyncCallback(ServiceCallback), FinalState);

						// Action leaves Wait only through the popup's Retry or Fail choice; a
						// finished call leaves through the break instead.
						while (ThePopup.Action == ProxyAction.Wait)
						{
							WinMSG TheMsg = new WinMSG();

							WinAPI.GetMessage(TheMsg, IntPtr.Zero, 0, 0);
						
							// Messages for the popup itself always pass. Key, mouse and non-client
							// mouse messages for the parent or any of its child windows are
							// dropped, while everything else, such as painting, is still
							// dispatched.
							bool process = true;
							if (TheMsg.hwnd != ThePopup.Handle)
							{
								if (Parent != null)
								{
									if ((TheMsg.hwnd == Parent.Handle) || WinAPI.IsChild(Parent.Handle, TheMsg.hwnd))
									{
										const int WM_KEYFIRST = 0x0100;
										const int WM_KEYLAST = 0x0108;
										const int WM_MOUSEFIRST = 0x0200;
										const int WM_MOUSELAST = 0x0208;
										const int WM_NCMOUSEFIRST = 0xA0;
										const int WM_NCMOUSELAST = 0xA9;
										if ((TheMsg.message >= WM_NCMOUSEFIRST && TheMsg.message <= WM_NCMOUSELAST) ||
											(TheMsg.message >= WM_KEYFIRST && TheMsg.message <= WM_KEYLAST) ||
											(TheMsg.message >= WM_MOUSEFIRST && TheMsg.message <= WM_MOUSELAST))
										{
											process = false;
	                  }
									}
								}
							}

							if (process)
							{
	              WinAPI.TranslateMessage(TheMsg);
								WinAPI.DispatchMessage(TheMsg);
							}
							if (FinalState.Done)
							{
								answer = Soap.EndService(FinalAR);
								break;
							}

							// The clock check runs once per pumped message. With the default
							// Timeout of 60000, the first message seen more than 60000 ms after
							// DateStart sets the flag, and the !Timeout guard keeps this from
							// happening twice.
							DateTime dnow = DateTime.Now;
							if (ThePopup.DateNow != dnow)
							{
								ThePopup.DateNow = dnow;

								if (!ThePopup.Timeout)
								{
									int ms = (int)(ThePopup.DateNow - ThePopup.DateStart).TotalMilliseconds;
									if (ms > Timeout)
									{
										ThePopup.Timeout = true;
										if (!ThePopup.State)
										{
											// A hidden popup is shown here without a fade, so even
											// a caller that disabled popups gets the Retry/Fail
											// choice.
											ThePopup.DisplayOn(false, Parent);
										}
									}
								}
							}
						}
					}
					catch
					{
						throw;
					}
					finally
					{
						if (ThePopup.State)
						{
							bool show_fade = true;
							// A timed-out popup closes at once; one closed because the reply
							// arrived fades out.
							if (ThePopup.Timeout)
							{
								show_fade = false;
							}
							ThePopup.DisplayOff(show_fade);
						}
					}

					// Builds a short description of the request for the exception text. For
					// example, a Data root with Gate, Service and Command children gives their
					// Data attributes. Parse errors and missing children are swallowed, which
					// leaves the text empty.
					if (ThePopup.Action == ProxyAction.Fail)
					{
						string the_text = string.Empty;
						try
						{
							XmlDocument TheXml = new XmlDocument();
							TheXml.XmlResolver = null;
							TheXml.LoadXml(Data);

							if (TheXml["Ping"] != null)
							{
								the_text = string.Format(" {{\"Ping\" request}}");
							}
							else if (TheXml["Log"] != null)
							{
								the_text = string.Format(" {{\"Log\" request}}");
							}
							else if (TheXml["Data"] != null)
							{
								string gate = TheXml["Data"]["Gate"].GetAttribute("Data");
								string service = TheXml["Data"]["Service"].GetAttribute("Data");
								string command = TheXml["Data"]["Command"].GetAttribute("Data");

								the_text = string.Format(" {{Gate=\"{0}\" Service=\"{1}\" Command=\"{2}\"}}",
									gate,
									service,
									command);
							}
						}
						catch
						{
						}

						throw new Exception("Web service timed out" + the_text);
					}
					if (ThePopup.Action == ProxyAction.Retry)
					{
						retry = true;
					}
				} while (retry);
			}
			finally
			{
				TheTimer.Enabled = false;

				if (Parent != null)
				{
					Parent.Cursor = the_save_cursor;
				}
			}

			return answer;
		}

		/// <summary>
		/// Only raises the flag; EndService runs later in the pump loop on the UI thread.
		/// </summary>
		private void ServiceCallback(IAsyncResult asyncResult)
		{
			((AsyncState)asyncResult.AsyncState).Done = true;
		}

		private void TheTimer_Tick(object sender, EventArgs e)
		{
		}
	}
}
