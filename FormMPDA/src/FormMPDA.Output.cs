/*
 * Builds the form's output views (summary grid, graph, printed canvas and preview) on demand and
 * clears them again when their inputs change. Each Do method returns at once if its Valid flag is
 * set; otherwise it first calls the step it depends on, does its work and sets the flag. Summary,
 * graph choice and output depend on DoValue, graph display on graph choice, and preview on output.
 * The No methods clear the flags in the same order, and each cascades only when its own flag was
 * set, so repeated calls do nothing more. UrlSubstitute fills placeholders in a URL template with
 * escaped person, product and input values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Library;

namespace FormMPDA
	{
	public partial class FormMPDA : Library.ProdForm
		{

		/// <summary>
		/// Returns false, leaving the grid untouched, when DoValue fails; after a successful build
		/// later calls reuse the grid until NoSummary clears ValidSummary.
		/// </summary>
		private bool DoSummary()
			{
			if (!ValidSummary && DoValue())
				{
				Application.DoEvents();

				DataOut.GetBoolean("BOY");

				Library.StringTable SummaryStrings = GetStringTable();
				LabelSummaryHead.Text = ProdName + " " + SummaryStrings["GridSummaryValues"];

				// Suspend is paired with Resume at the end. Each block of cell writes below is
				// preceded by its own font settings: double size for the two group titles, 1.25
				// times for column labels, and normal size for data.
				GridSummary.Reset();
				GridSummary.Suspend();
				GridSummary.CanScrollV = true;
				GridSummary.CanScrollH = true;
				GridSummary.HotTracking = true;
				GridSummary.TipActive = true;

				GridSummary.CellAlignX = (int)Library.LedgerAlignX.Left;

				GridSummary.FontName = GridSummary.Font.Name;
				GridSummary.FontSize = (int)(GridSummary.Font.Size * 2.0F);
				GridSummary.FontBold = false;
				GridSummary[4, 1] = SummaryStrings["GridSummaryIllustrated"];
				// The title in column 4 of row 1 spans four columns, covering the illustrated
				// columns 4 to 7; the guaranteed title below spans columns 8 to 11.
				GridSummary.SetSpan(4, 1, 4, 1);
				GridSummary[8, 1] = SummaryStrings["GridSummaryGuaranteed"];
				GridSummary.SetSpan(8, 1, 4, 1);

				GridSummary.FontName = GridSummary.Font.Name;
				GridSummary.FontSize = (int)(GridSummary.Font.Size * 1.25F);
				GridSummary.FontBold = false;
				GridSummary[1, 5] = SummaryStrings["GridSummaryAt"];
				GridSummary[1, 6] = SummaryStrings["GridSummaryAge"];
				GridSummary[2, 5] = SummaryStrings["GridSummaryContract"];
				GridSummary[2, 6] = SummaryStrings["GridSummaryYear"];
				GridSummary[3, 5] = SummaryStrings["GridSummaryPurchase"];
				GridSummary[3, 6] = SummaryStrings["GridSummaryPayment"];
				GridSummary[4, 2] = SummaryStrings["GridSummaryAccount"];
				GridSummary[4, 3] = SummaryStrings["GridSummaryValue"];
				GridSummary[4, 4] = SummaryStrings["GridSummaryWith"];
				GridSummary[4, 5] = SummaryStrings["GridSummaryAnnuitization"];
				GridSummary[4, 6] = SummaryStrings["GridSummaryBonus"];
				GridSummary[5, 5] = SummaryStrings["GridSummaryAccount"];
				GridSummary[5, 6] = SummaryStrings["GridSummaryValue"];
				GridSummary[6, 5] = SummaryStrings["GridSummarySurrender"];
				GridSummary[6, 6] = SummaryStrings["GridSummaryValue"];
				GridSummary[7, 5] = SummaryStrings["GridSummaryAnnual"];
				GridSummary[7, 6] = SummaryStrings["GridSummaryWithdrawal"];
				GridSummary[8, 2] = SummaryStrings["GridSummaryAccount"];
				GridSummary[8, 3] = SummaryStrings["GridSummaryValue"];
				GridSummary[8, 4] = SummaryStrings["GridSummaryWith"];
				GridSummary[8, 5] = SummaryStrings["GridSummaryAnnuitization"];
				GridSummary[8, 6] = SummaryStrings["GridSummaryBonus"];
				GridSummary[9, 5] = SummaryStrings["GridSummaryAccount"];
				GridSummary[9, 6] = SummaryStrings["GridSummaryValue"];
				GridSummary[10, 5] = SummaryStrings["GridSummarySurrender"];
				GridSummary[10, 6] = SummaryStrings["GridSummaryValue"];
				GridSummary[11, 5] = SummaryStrings["GridSummaryAnnual"];
				GridSummary[11, 6] = SummaryStrings["GridSummaryWithdrawal"];

				// Rows 1 to 6 hold the headings, so data rows start at HeadingSize + 1, which is
				// row 7. Each heading row is sized to fit its text.
				GridSummary.HeadingSize = 6;
				GridSummary.YSize(1, GridSummary.YAuto(1));
				GridSummary.YSize(2, GridSummary.YAuto(2));
				GridSummary.YSize(3, GridSummary.YAuto(3));
				GridSummary.YSize(4, GridSummary.YAuto(4));
				GridSummary.YSize(5, GridSummary.YAuto(5));
				GridSummary.YSize(6, GridSummary.YAuto(6));

				GridSummary.CellAlignX = (int)Library.LedgerAlignX.Right;

				GridSummary.FontName = GridSummary.Font.Name;
				GridSummary.FontSize = (int)(GridSummary.Font.Size * 1.0F);
				GridSummary.FontBold = false;

				int AgeStart = DataOut.GetInt32("AgeStart");
				int AgeStop = DataOut.GetInt32("AgeStop");
				int YearlyRows = Profile.GetInt32("Age().Years");
				// A profile value of 0 falls back to 20 yearly rows.
				if (YearlyRows == 0) YearlyRows = 20;

				// With iTime = i - AgeStart + 1, the first two entries are the ages in contract
				// years 20 and 30; AgeStart 60 gives 79 and 89. An entry inside the yearly range
				// adds no extra row, because the loop's first test already holds.
				int[] Ages =
					{
					AgeStart + 20 - 1,
					AgeStart + 30 - 1,
					95, // 95
					};

				int t1 = DataOut.GetInt32("GLapse");
				int t2 = DataOut.GetInt32("ILapse");
				int r = 0;
				// The first YearlyRows years each get a row; after that only the years listed in
				// Ages do. With AgeStart 60 and YearlyRows 10, rows show 60 to 69, then 79, 89 and
				// 95, if each is below AgeStop.
				for (int i = AgeStart; i < AgeStop; i++)
					if (i < AgeStart + YearlyRows || Array.IndexOf(Ages, i) != -1)
						{
						// r counts grid rows already used, blank spacers included, so k is the
						// next free row.
						int k = GridSummary.HeadingSize + 1 + r;

						if (i >= AgeStart + YearlyRows)
							{
							// Blank Row
							GridSummary.YSize(k, (int)(GridSummary.Font.Size * 0.5F));
							// A spacer uses up a grid row of its own, so both r and k move on
							// before the data row. With AgeStart 60 and YearlyRows 10, age 69
							// fills row 16; for age 79, r is 10, so row 17 is the spacer and row
							// 18 holds the data.
							r++;
							k++;
							}

						int iAt = i;
						// iTime is the 1-based contract year, so the first age shown is year 1.
						int iTime = i - AgeStart + 1;

						GridSummary[1, k] = iAt.ToString();
						GridSummary[2, k] = iTime.ToString();

						// Every value is read at index i, the age. Columns 4 to 7 take the
						// I-prefixed series and columns 8 to 11 the G-prefixed series, matching
						// the two spanned titles.
						GridSummary[3, k] = TextForm.SetReal(DataOut.GetDecimal("AP", i), 0);

						GridSummary[4, k] = TextForm.SetReal(DataOut.GetDecimal("IAVB", i), 0);
						GridSummary[5, k] = TextForm.SetReal(DataOut.GetDecimal("IAV", i), 0);
						GridSummary[6, k] = TextForm.SetReal(DataOut.GetDecimal("ISV", i), 0);
						GridSummary[7, k] = TextForm.SetReal(DataOut.GetDecimal("IW", i), 0);

						GridSummary[8, k] = TextForm.SetReal(DataOut.GetDecimal("GAVB", i), 0);
						GridSummary[9, k] = TextForm.SetReal(DataOut.GetDecimal("GAV", i), 0);
						GridSummary[10, k] = TextForm.SetReal(DataOut.GetDecimal("GSV", i), 0);
						GridSummary[11, k] = TextForm.SetReal(DataOut.GetDecimal("GW", i), 0);

						GridSummary.YSize(k, GridSummary.YAuto(k));
						r++;
						}

				// Column widths scale with the font factor, so a factor of 1.5 makes column 1 48
				// units wide and each value column 120.
				float FS = GetFontFactor(GetFontSize());
				GridSummary.XSize(1, (int)(32 * FS));
				GridSummary.XSize(2, (int)(46 * FS));

				GridSummary.XSize(3, (int)(80 * FS));

				GridSummary.XSize(4, (int)(80 * FS));
				GridSummary.XSize(5, (int)(80 * FS));
				GridSummary.XSize(6, (int)(80 * FS));
				GridSummary.XSize(7, (int)(80 * FS));

				GridSummary.XSize(8, (int)(80 * FS));
				GridSummary.XSize(9, (int)(80 * FS));
				GridSummary.XSize(10, (int)(80 * FS));
				GridSummary.XSize(11, (int)(80 * FS));

				GridSummary.Resume();

				ValidSummary = true;
				}

			return ValidSummary;
			}

		/// <summary>
		/// Picks the graph named by the selected radio control's tag, matching names without regard
		/// to case.
		/// </summary>
		private bool DoGraphMake()
			{
			if (!ValidGraphMake && DoValue())
				{
				QuoteDirty = true;

				Application.DoEvents();

				string Tag = RadioNameTagGet(ControlGraph());
				// An empty tag leaves ValidGraphMake false, so this returns false and the next
				// call tries again.
				if (Tag.Length > 0)
					{
					bool HasGraph = false;
					foreach (Library.Graph g in GraphList)
						if (string.Compare(Tag, g.Name, true) == 0)
							{
							TheGraph = g;
							HasGraph = true;
							break;
							}
					// A tag that matches no listed graph gives an empty Graph, so the description
					// label and the display always have an object to use.
					if (!HasGraph) TheGraph = new Library.Graph();

					LabelGraphText.Text = TheGraph.Description;

					ValidGraphMake = true;
					}
				}

			return ValidGraphMake;
			}

		private bool DoGraphShow()
			{
			// Depends on DoGraphMake rather than DoValue, so a graph is chosen before it is shown.
			if (!ValidGraphShow && DoGraphMake())
				{
				Application.DoEvents();

				GraphDisplay(TheGraph);

				ValidGraphShow = true;
				}

			return ValidGraphShow;
			}

		/// <summary>
		/// Checks that the agent and client names are filled in, then renders the selected print
		/// pages onto TheCanvas, either through the remote service or by local invocation,
		/// depending on p_mode.
		/// </summary>
		private bool DoOutput()
			{
			if (!ValidOutput && DoValue())
				{
				QuoteDirty = true;

				Application.DoEvents();

				bool Invalid = false;
				try
					{
					Library.StringTable ErrorString = GetStringTable();

					if (DataPerson.GetString("AgentName").Length == 0)
						throw (new Library.Validation(ErrorString["ValidAgentName"], TextAgentNameFirst));

					if (DataPerson.GetString("ClientName").Length == 0)
						throw (new Library.Validation(ErrorString["ValidClientName"], TextClientNameFirst));

					PullDataOptPrint(false);
					}
				catch (Validation ex)
					{
					// Invalid is set here when a name check fails, so the canvas is kept and
					// ValidOutput stays false; the user is taken to the tab and field named in the
					// exception.
					Invalid = true;

					TabMain.SelectedTab = ex.FormTab;

					ex.FormControl.Focus();
					string Heading = GetStringTable()["ValidHeading"];
					MyMessageBox.Show(this, ex.Message, Heading, MessageBoxButtons.OK, MessageBoxIcon.Warning, GetFontFactor(GetFontSize()), GetLangElement());
					}

				if (!Invalid)
					{
					TheCanvas.Reset();

					bool Do = false;
					string[] List = DataOptPrint.ListValue();
					// Printing runs only if some option key beginning with "Page" has the value 1.
					// Otherwise the canvas stays empty after Reset, yet the output still counts as
					// valid.
					foreach (string v in List)
						if (v.StartsWith("Page") && DataOptPrint.GetInt32(v) == 1) { Do = true; break; }

					if (Do)
						{
						Cursor = Cursors.WaitCursor;
						if (p_mode == Library.ProxyMode.Service)
							{
							ProdPrintLoad.Service(
								this, p_setup,
								this.ServiceURL, this.ServiceTimeout, this.ServiceGate, this.ServiceKey,
								ProdIndex, "JPEG",
								DataPerson, DataIn, DataOut,
								DataOptPrint, TheCanvas);
							}
						else
							{
							ProdPrintLoad.Invoke(RPath, Profile.GetString("ObjPrint"),
							Profile,
							DataPerson, DataIn, DataOut,
							DataOptPrint, TheCanvas);
							}
						Cursor = null;
						}
					// Runs whether or not any page was printed.
					PullDataPreview(false);

					ValidOutput = true;
					}
				}

			return ValidOutput;
			}

		private bool DoPreview()
			{
			if (!ValidPreview && DoOutput())
				{
				// The canvas width is treated as twips, 1440 to the inch, so a width of 12240
				// gives 8.5 inches. The preview's pixels per inch for that width becomes the
				// canvas draw resolution.
				int PixelsPerInch = PreviewPrint.PixelPerInch((decimal)TheCanvas.PageMaxWidth / 1440);
				TheCanvas.DrawResolution = PixelsPerInch;
				Cursor = Cursors.WaitCursor;

				TheCanvas.ToPreview(PreviewPrint);
				Cursor = null;

				ValidPreview = true;
				}

			return ValidPreview;
			}

		/// <summary>
		/// Clearing the product clears the values, and through NoValue every view built from them.
		/// </summary>
		private void NoProduct()
			{
			QuoteDirty = true;

			if (ValidProduct)
				{
				ValidProduct = false;

				NoValue();
				}
			}

		private void NoValue()
			{
			QuoteDirty = true;

			if (ValidValue)
				{
				ValidValue = false;

				// Graph display and preview are cleared inside NoGraphMake and NoOutput, so all
				// five views built on the values are reset here.
				NoSummary();
				NoGraphMake();
				NoOutput();
				}
			}

		private void NoSummary()
			{
			if (ValidSummary)
				{
				ValidSummary = false;

				GridSummary.Reset();
				}
			}

		private void NoGraphMake()
			{
			QuoteDirty = true;

			if (ValidGraphMake)
				{
				ValidGraphMake = false;

				TheGraph = new Library.Graph();

				NoGraphShow();
				}
			}

		private void NoGraphShow()
			{
			if (ValidGraphShow)
				{
				ValidGraphShow = false;

				GraphDisplay(null);
				}
			}

		private void NoOutput()
			{
			QuoteDirty = true;

			if (ValidOutput)
				{
				ValidOutput = false;

				TheCanvas.Reset("");

				NoPreview();
				}
			}

		private void NoPreview()
			{
			if (ValidPreview)
				{
				ValidPreview = false;

				PreviewPrint.Reset();
				}
			}

		/// <summary>
		/// Each placeholder is replaced by exact text match, and every value is escaped with
		/// MyUrlEscape.Out before it goes in.
		/// </summary>
		private string UrlSubstitute(string t)
			{
			t = t.Replace("$ProductName", Library.MyUrlEscape.Out(DataProduct.GetString("ProductName")));

			t = t.Replace("$ClientName", Library.MyUrlEscape.Out(DataPerson.GetString("ClientName")));

			string[] ClientSex = { "Male", "Female" };
			// ClientSex is used as an index, so only 0 (Male) and 1 (Female) map to a value; any
			// other number throws.
			string ClientSexValue = ClientSex[DataPerson.GetInt32("ClientSex")];
			t = t.Replace("$ClientSex", Library.MyUrlEscape.Out(ClientSexValue));

			string ClientDOB = string.Empty;
			if (DataPerson.TestValue("ClientDOB"))
				{
				DateTime DOB = DataPerson.GetDateTime("ClientDOB");
				// The "d" format gives the short date pattern of the current culture. When no DOB
				// is stored, the placeholder becomes an empty string.
				ClientDOB = DOB.ToString("d");
				}
			t = t.Replace("$ClientDOB", Library.MyUrlEscape.Out(ClientDOB));
			t = t.Replace("$ClientAge", Library.MyUrlEscape.Out(DataPerson.GetInt32("ClientAge").ToString()));

			t = t.Replace("$StateCode", Library.MyUrlEscape.Out(DataIn.GetString("PropStateCode")));
			t = t.Replace("$StateName", Library.MyUrlEscape.Out(DataIn.GetString("PropStateName")));

			string[] PolicyType = { "No", "Yes" };
			// Type works the same way: 0 gives "No" and 1 gives "Yes".
			string PolicyTypeValue = PolicyType[DataIn.GetInt32("Type")];
			t = t.Replace("$PolicyType", Library.MyUrlEscape.Out(PolicyTypeValue));

			t = t.Replace("$SinglePremium", Library.MyUrlEscape.Out(DataIn.GetDecimal("Premium").ToString()));

			return t;
			}
		}
	}
