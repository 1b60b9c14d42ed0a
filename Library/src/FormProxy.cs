/*
 * Shows a borderless popup over an owner form with a caption and a status line while a web service
 * call is in progress, and on timeout enlarges itself to list options, two clickable links and the
 * elapsed time. The caller calls Start to place and show it without activating it, updates Status,
 * DateStart, DateNow and Timeout as the call goes on, and calls Stop to destroy its window. Every
 * repaint draws the whole face into an off-screen bitmap, and that pass also records the link
 * rectangles the mouse handlers test. A click on a link raises TimeoutRetry or TimeoutFail, and
 * throws when that event has no subscriber.
 */
namespace Library
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;
	using System.Windows.Forms;
	// Used for displaying status while calling a web service
	public class FormProxy : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Hidden control used only as a keyed table of display strings for the paint handler.
		/// </summary>
		private CtrlStringTable TableMess;

		/// <summary>
		/// Drawn at the top of the face with a mirrored, faded copy below it, and released in
		/// Dispose.
		/// </summary>
		private Bitmap b_image;
		public string the_status;
		private DateTime d_start, d_now;
		private bool time_out;
		/// <summary>
		/// Hit areas of the retry and fail links, empty until a paint runs with time_out set.
		/// </summary>
		private Rectangle mouse_retry, mouse_fail;
		private EventProxyTimeoutRetry timeout_retry;
		private EventProxyTimeoutFail timeout_fail;

		// Show the window without activating it
		private const int SW_SHOWNOACTIVATE = 4;

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (b_image != null)
				{
					b_image.Dispose();
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProxy));
			this.TableMess = new Library.CtrlStringTable();
			this.SuspendLayout();
			// 
			// TableMess
			// 
			this.TableMess.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.TableMess.Location = new System.Drawing.Point(204, 56);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new System.Drawing.Size(52, 16);
			this.TableMess.TabIndex = 0;
			this.TableMess.Table = new Library.StringTable(resources.GetString("TableMess.Table"));
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// FormProxy
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(264, 80);
			this.ControlBox = false;
			this.Controls.Add(this.TableMess);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProxy";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormProxy_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormProxy_MouseDown);
			this.MouseLeave += new System.EventHandler(this.FormProxy_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormProxy_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion

		#region Constructor
		// Constructor from XmlElement
		public FormProxy(XmlElement e)
		{
			InitializeComponent();
			// Push controls
			LangManager.PushControl(e, this);
		}
		// Constructor from source
		public FormProxy()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Load image resource
			AssemblyInfo info = new AssemblyInfo();
			string PathApp = info.RPath;
			string PathRes = "LibProxy.NETRes";
			string FileRes = PathApp + PathRes;

			// Without this resource file the parameterless constructor throws, so the form cannot
			// be built.
			if (File.Exists(FileRes))
			{
				ResLoad R = new ResLoad();
				b_image = R.LoadImage(FileRes + "|Globe.BMP");
			}
			else
			{
				throw (new Exception("Library.FormProxy - File \"" + FileRes + "\" is missing"));
			}
			// The paint handler reads the_status.Length, so the_status must hold a string, not
			// null, before the first paint.
			Status = String.Empty;
			// Set time
			DateStart = DateTime.Now;
			DateNow = DateTime.Now;
			// Going through the property sets the 264x80 size and the wait cursor.
			Timeout = false;
			// Set mouse
			mouse_retry = Rectangle.Empty;
			mouse_fail = Rectangle.Empty;
			// Event handling
			timeout_retry = null;
			timeout_fail = null;
			// Do not Scale
			Tag = "Popup";
		}
		#endregion

		#region Properties
		/// <summary>
		/// Invalidate followed by Update repaints at once, so the new text shows before control
		/// returns to the message loop.
		/// </summary>
		public string Status
		{
			set
			{
				the_status = value;
				Invalidate();
				Update();
			}

			get
			{
				return(the_status);
			}
		}
		/// <summary>
		/// Both dates feed only the elapsed time drawn in timeout mode, so they repaint only when
		/// time_out is set.
		/// </summary>
		public DateTime DateStart
		{
			set
			{
				d_start = value;
				if (time_out) { Invalidate(); Update(); }
			}
			get { return(d_start); } 
		}
		public DateTime DateNow
		{
			set
			{
				d_now = value;
				if (time_out) { Invalidate(); Update(); }
			}
			get { return(d_now); } 
		}
		/// <summary>
		/// Timeout mode grows the client height from 80 to 192 to make room for the text drawn from
		/// y 84 to 176, and drops the wait cursor so the links can be pointed at.
		/// </summary>
		public bool Timeout
		{
			set
			{
				time_out = value;
				if (time_out)
				{
					ClientSize = new Size(264, 192);
					Invalidate(); Update();
					Cursor = System.Windows.Forms.Cursors.Default;
				}
				else
				{
					ClientSize = new Size(264, 80);
					Invalidate(); Update();
					Cursor = System.Windows.Forms.Cursors.WaitCursor;
				}
			}
			get
			{ return(time_out); }
		}
		#endregion

		#region Events
		/// <summary>
		/// Handlers are combined into private fields that FormProxy_MouseDown invokes directly.
		/// </summary>
		public event EventProxyTimeoutRetry TimeoutRetry
		{
			add { timeout_retry = (EventProxyTimeoutRetry)(Delegate.Combine(timeout_retry, value)); }
			remove { timeout_retry = (EventProxyTimeoutRetry)(Delegate.Remove(timeout_retry, value)); }
		}
		public event EventProxyTimeoutFail TimeoutFail
		{
			add { timeout_fail = (EventProxyTimeoutFail)(Delegate.Combine(timeout_fail, value)); }
			remove { timeout_fail = (EventProxyTimeoutFail)(Delegate.Remove(timeout_fail, value)); }
		}
		#endregion

		#region Methods
		public void Start(Form f)
		{
			Start(f, 0, 0);
		}
		/// <summary>
		/// The handle is created and shown through WinAPI with SW_SHOWNOACTIVATE, so the popup
		/// appears at the point PopupUtility.Location gives without taking activation from the
		/// owner.
		/// </summary>
		public void Start(Form f, int x_pos, int y_pos)
		{
			Owner = f;
			Size SZ = this.Size;
			Point p = PopupUtility.Location(f, this, x_pos, y_pos);
			// Show Yourself
			CreateHandle();
			WinAPI.MoveWindow(Handle, p.X, p.Y, SZ.Width, SZ.Height, false);
			WinAPI.ShowWindow(Handle, SW_SHOWNOACTIVATE);

			// Restore Focus
			IntPtr h = WinAPI.GetFocus();
			WinAPI.SetFocus(IntPtr.Zero);
			WinAPI.SetFocus(h);
		}
		public void Stop()
		{
			// Only the window handle is destroyed; the form object and its image live on until
			// Dispose.
			DestroyHandle();
		}
		#endregion

		#region Event Handling - Paint
		/// <summary>
		/// Background erasing is skipped because the paint handler covers the whole client area
		/// with one bitmap, which avoids flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
		private void FormProxy_Paint(object sender, PaintEventArgs e)
		{
			int w, h, x, y; Brush br;
			Bitmap bmp, imgr;
			Graphics gr;
			Font font;
			Size sz; string s;

			sz = ClientSize; w = sz.Width; h = sz.Height;
			// All drawing goes to this bitmap first and is copied to the screen in one step at the
			// end.
			bmp = new Bitmap(w, h); gr = Graphics.FromImage(bmp);
			// Background
			br = new SolidBrush(Color.FromArgb(96, 96, 96));
			gr.FillRectangle(br, 0, 0, w, h); br.Dispose();
			// Enhance quality
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.InterpolationMode = InterpolationMode.HighQualityBilinear;
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			// Border
			Effects.Make3dEdge(gr, new Rectangle(0, 0, w, h));
			// Draw image
			imgr = new Bitmap(b_image);
			// The copy is flipped vertically and faded with a constant of 64 to form a reflection
			// under the original.
			imgr.RotateFlip(RotateFlipType.Rotate180FlipX);
			Imaging.AlphaFade(imgr, ImagingFade.FadeConstant, 64, 0);
			
			// Centers the image; for a 264-wide face and a 48-wide image, x = (264 - 48) / 2 =
			// 108.
			x = (w - b_image.Width) / 2; y = 4;
			gr.DrawImage(b_image, x, y); y += b_image.Height;
			gr.DrawImage(imgr, x, y);
			imgr.Dispose();

			// Caption
			Font F = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point);
			Brush B = new SolidBrush(Color.FromArgb(255, 255, 255));
			Brush b = new SolidBrush(Color.FromArgb(96, Color.Black));
			s = TableMess.Table["TextCaption"];
			// The caption is centered, then drawn twice: translucent black 2 pixels down and right
			// as a shadow, then white on top.
			sz = gr.MeasureString(s, F).ToSize(); x = (w - sz.Width) / 2; y = 12;
			gr.DrawString(s, F, b, x + 2, y + 2);
			gr.DrawString(s, F, B, x, y);
			B.Dispose(); b.Dispose(); F.Dispose();
			// Status
			if (the_status.Length > 0)
			{
				font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
				B = new SolidBrush(Color.FromArgb(255, 255, 255));
				s = the_status;
				// y = 62 places the status line near the bottom of the 80-pixel base area.
				sz = gr.MeasureString(s, font).ToSize(); x = (w - sz.Width) / 2; y = 66 - 4;
				gr.DrawString(s, font, B, x, y);
				B.Dispose(); font.Dispose();
			}
			// Info
			if (time_out)
			{
				Font Ft0, Ft, Ft2;
				Ft0 = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point);
				Ft = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
				Ft2 = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
				Brush Bs = new SolidBrush(Color.FromArgb(224, 224, 224));
				string p = "• ";
				Size Szp, Szr;
				Szp = gr.MeasureString(p, Ft).ToSize();
				string r = TableMess.Table["TextClickHere"];
				Szr = gr.MeasureString(r, Ft).ToSize();
				x = 0; y = 0;
				// Headline
				s = TableMess.Table["TextTimeout"];
				x = 4; y = 84;
				gr.DrawString(s, Ft0, Bs, x, y);
				// Option
				s = TableMess.Table["TextOption"];
				x = 4 + 16; y = 108;
				gr.DrawString(s, Ft, Bs, x, y);
				// Wait
				s = p + TableMess.Table["TextOptWait"];
				x = 4 + 24; y = 126;
				gr.DrawString(s, Ft, Bs, x, y);
				// Retry
				s = p + r + " " + TableMess.Table["TextOptRetry"];
				x = 4 + 24; y = 140;
				gr.DrawString(s, Ft, Bs, x, y);
				// The hit area covers only the click-here text: it starts after the measured
				// bullet width and takes the size of that text in the same font.
				mouse_retry = new Rectangle(x + Szp.Width, y, Szr.Width, Szr.Height);
				// Cancel
				s = p + r + " " + TableMess.Table["TextOptFail"];
				x = 4 + 24; y = 154;
				gr.DrawString(s, Ft, Bs, x, y);
				mouse_fail = new Rectangle(x + Szp.Width, y, Szr.Width, Szr.Height);
				Pen pn = new Pen(Bs, 0F);
				// Each link is underlined along the bottom pixel row of its hit area.
				gr.DrawLine(pn, mouse_retry.Left, (mouse_retry.Bottom) - 1, (mouse_retry.Right) - 1, (mouse_retry.Bottom) - 1);
				gr.DrawLine(pn, mouse_fail.Left, (mouse_fail.Bottom) - 1, (mouse_fail.Right) - 1, (mouse_fail.Bottom) - 1);
				pn.Dispose();
				// Time
				TimeSpan span = d_now - d_start;
				int tm, m2, m1;
				string sm, ss;
				// Whole seconds are split into minutes and seconds; 135 seconds gives 2 and 15.
				tm = (int)span.TotalSeconds;
				m2 = tm / 60; m1 = tm % 60;
				sm = TableMess.Table["TextMinutes"];
				ss = TableMess.Table["TextSeconds"];
				x = 4; y = 176;
				gr.DrawString("" + m2 + " " + sm + " " + m1 + " " + ss, Ft2, Bs, x, y);
				Bs.Dispose();
				Ft2.Dispose(); Ft.Dispose(); Ft0.Dispose();
			}
			// The face effect is applied last, over everything drawn.
			Effects.Make3dFace(gr, new System.Drawing.Rectangle(0, 0, w, h));
			// End of drawing
			gr.Dispose();
			// Paint
			e.Graphics.DrawImage(bmp, 0, 0);
			bmp.Dispose();
		}
		#endregion

		#region Event Handling - Mouse
		/// <summary>
		/// The hand cursor shows only over a link, and only in timeout mode.
		/// </summary>
		private void FormProxy_MouseMove(object sender, MouseEventArgs e)
		{
			if (time_out)
			{
				bool hot = false;
				if (mouse_retry.Contains(e.X, e.Y)) { hot = true; }
				if (mouse_fail.Contains(e.X, e.Y)) { hot = true; }
				if (hot)
				{
					Cursor = Cursors.Hand;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Any click hands activation back to the owner form before the links are checked.
		/// </summary>
		private void FormProxy_MouseDown(object sender, MouseEventArgs e)
		{
			// Activate window
			if (Owner != null)
			{
				Owner.Activate();
			}
			// Check options
			if (time_out)
			{
				// Retry and fail are tested separately, so a click inside both rectangles would
				// fire both.
				if (mouse_retry.Contains(e.X, e.Y))
				{
					if (timeout_retry != null)
					{
						timeout_retry();
					}
					else
					{
						throw (new Exception("Library.FormProxy - Web service retry request ignored"));
					}
				}
				if (mouse_fail.Contains(e.X, e.Y))
				{
					if (timeout_fail != null)
					{
						timeout_fail();
					}
					else
					{
						throw (new Exception("Library.FormProxy - Web service timed out"));
					}
				}
			}
		}
		/// <summary>
		/// Leaving the form resets the cursor, since no further MouseMove will clear a hand cursor.
		/// </summary>
		private void FormProxy_MouseLeave(object sender, EventArgs e)
		{
			if (time_out)
			{
				Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}
