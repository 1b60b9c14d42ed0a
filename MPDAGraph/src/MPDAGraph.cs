/*
 * Builds one of three annuity illustration graphs for a client and writes a narrative text to go
 * with it. DoGraph first checks the "Graph" option against the comma-separated "GraphList" in the
 * output packet. It then applies layout and theme and reads the start, stop, break and expire
 * ages. Per-year output values are indexed by age, so the point plotted for age N+1 comes from
 * index N. The chosen case adds its series over an age range, fills them year by year and composes
 * the description, and column and row scaling run only after every value is set.
 */
using System;
using System.Drawing;
using Library;
namespace MPDAGraph
{
	public class MPDAGraph : ProdGraph
	{
		/// <summary>
		/// These ages are read again from the output packet on every DoGraph call, so nothing from
		/// an earlier call is carried over.
		/// </summary>
		int AgeStart;
		int AgeStop;
		int AgeBreak;
		int AgeExpire;
		public MPDAGraph()
		{
			// Version, comment and path metadata come from the assembly's attributes through
			// AssemblyInfo.
			AssemblyInfo Assembly = new AssemblyInfo();
			VNum = Assembly.Version.ToString();
			Comment = Assembly.Description;
			RPath = Assembly.RPath;
			VNum = "1";
		}
		public override void DoGraph(ProdProfile Profile,Packet DataPerson,Packet DataIn,Packet DataOut,Packet DataOption,Graph TheGraph)
		{
			TheGraph.Reset();
			TheGraph.TitleX = 0.50F;
			TheGraph.TitleY = 0.10F;
			TheGraph.LegendX = 0.80F;
			TheGraph.LegendY = 0.15F;
			int CurrentYear;
			// Get option
			string TheOption = DataOption.GetString("Graph").Trim();
			if(TheOption.Length > 0)
			{
				// Check available
				string TheList = DataOut.GetString("GraphList").Trim();
				if(TheList.Length > 0)
				{
					// The match ignores case because both sides are upper-cased, but entries are
					// not trimmed after the split. With "AccountValue,TotalPaid", the option
					// "totalpaid" matches, while a list written as "AccountValue, TotalPaid" would
					// not match it.
					if(System.Array.IndexOf(TheList.ToUpper().Split(','),TheOption.ToUpper()) == -1)
					{
						throw(new Exception("Graph \"" + TheOption + "\" not available"));
					}
				}
				else
				{
					throw(new Exception("Graph \"" + TheOption + "\" not available"));
				}
			}
			else
			{
				throw(new Exception("Invalid \"Graph\""));
			}
			// Get layout
			if(DataOption.TestValue("Layout"))
			{
				TheGraph.Layout = DataOption.GetString("Layout");
			}
			// Theme
			switch(DataOption.GetInt32("Theme"))
			{
				case 0:
					TheGraph.ColorOfBase = Color.FromArgb(96,255,255);
					break;
				case 1:
					TheGraph.ColorOfMask = Color.FromArgb(255,0,255);
					TheGraph.BackdropFade(Color.White,Color.FromArgb(232,232,232));
					TheGraph.ColorOfLabel = Color.Black;
					TheGraph.ColorOfLegend = Color.Black;
					TheGraph.ColorOfTitle = Color.Black;
					TheGraph.ColorOfBase = Color.FromArgb(96,255,255);
					break;
				default:
					throw(new Exception("Invalid \"Theme\""));
			}
			// Title
			TheGraph.TitleText(new string[]{DataPerson.GetString("ClientName")},0.05F);
			AgeStart = DataOut.GetInt32("AgeStart");
			AgeStop = DataOut.GetInt32("AgeStop");
			AgeBreak = DataOut.GetInt32("GraphAgeBreak");
			AgeExpire = DataOut.GetInt32("GraphAgeExpire");
			string BreakAge = TextForm.SetInteger(AgeBreak);
			string BreakYears = TextForm.SetInteger(AgeBreak - AgeStart);
			string TotalPaidBreak;
			string GuaranteedBreak;
			string ValueBreak;
			string InterestEarned;
			// When the break age equals the start age, no year has passed and index AgeBreak - 1
			// would fall before the start. The single premium is used instead as the paid,
			// guaranteed and projected amount, with no interest.
			if(AgeBreak == AgeStart)
			{
				TotalPaidBreak = TextForm.SetDollar(DataIn.GetDecimal("Premium"),0);
				GuaranteedBreak = TotalPaidBreak;
				ValueBreak = TotalPaidBreak;
				InterestEarned = "$0";
			}
			else
			{
				TotalPaidBreak = TextForm.SetDollar(DataOut.GetDecimal("TP",AgeBreak - 1),0);
				GuaranteedBreak = TextForm.SetDollar(DataOut.GetDecimal("GAVB",AgeBreak - 1),0);
				ValueBreak = TextForm.SetDollar(DataOut.GetDecimal("IAVB",AgeBreak - 1),0);
				// Interest is the projected value minus the total paid at the break age; for
				// example, 12,500 projected against 10,000 paid gives "$2,500".
				InterestEarned = TextForm.SetDollar(DataOut.GetDecimal("IAVB",AgeBreak - 1) - DataOut.GetDecimal("TP",AgeBreak - 1),0);
			}
			string ExpireAge = TextForm.SetInteger(AgeExpire);
			string ExpireYears = TextForm.SetInteger(AgeExpire - AgeStart + 1);
			string TotalPaidExpire = TextForm.SetDollar(DataOut.GetDecimal("TP",AgeExpire - 1),0);
			string GuaranteedExpire = TextForm.SetDollar(DataOut.GetDecimal("GAVB",AgeExpire - 1),0);
			string ValueExpire = TextForm.SetDollar(DataOut.GetDecimal("IAVB",AgeExpire - 1),0);
			decimal TotalIncome = 0;
			// Income is summed over the indices from the break age up to one before the expire
			// age; break 65 and expire 67 add the values at indices 65 and 66.
			for(CurrentYear=AgeBreak;CurrentYear < AgeExpire;CurrentYear++)
			{
				TotalIncome = TotalIncome + DataOut.GetDecimal("IW",CurrentYear);
			}
			string TotalIncomeExpire = TextForm.SetDollar(TotalIncome,0);
			// Assume that contract value will be exhausted if it is less than the income paid
			bool ValueExhausted = false;
			// The total paid is parsed back from its formatted whole-dollar string, so the
			// comparison uses the rounded figure.
			if(TotalIncome > TextForm.GetDecimal(TotalPaidExpire))
			{
				ValueExhausted = true;
			}
			// Assume that the contract value is still positive, and if greater than the initial
			// value was supported by the income stream
			bool ValueSupported = false;
			bool ValueExtended = false;
			// A value that grows after the break age sets ValueSupported and one that shrinks sets
			// ValueExtended. If the two values are equal, both stay false and neither closing
			// paragraph is added.
			if(TextForm.GetDecimal(ValueExpire) > TextForm.GetDecimal(ValueBreak))
			{
				ValueSupported = true;
			}
			if(TextForm.GetDecimal(ValueExpire) < TextForm.GetDecimal(ValueBreak))
			{
				ValueExtended = true;
			}
			string Line0 = string.Empty;
			switch(TheOption.ToUpper())
			{
				case "ACCOUNTVALUE":
					// Series cover ages AgeStart + 1 through AgeBreak. With start 60 and break 65,
					// the loop fills ages 61 to 65 from indices 60 to 64.
					TheGraph.DataAdd("Guaranteed Value",AgeStart + 1,AgeBreak,Color.FromArgb(255,96,96),2);
					TheGraph.DataAdd("Projected Value",AgeStart + 1,AgeBreak,Color.FromArgb(96,96,255),2);
					for(CurrentYear=AgeStart;CurrentYear < AgeBreak;CurrentYear++)
					{
						TheGraph.SetValue("Guaranteed Value",CurrentYear + 1,DataOut.GetDouble("GAVB",CurrentYear));
						TheGraph.SetValue("Projected Value",CurrentYear + 1,DataOut.GetDouble("IAVB",CurrentYear));
					}
					Line0 = Line0 +
						"Based on total premiums of " + TotalPaidBreak +
						" and no withdrawals, your contract value will accumulate to at least " +
						GuaranteedBreak + " at age " + BreakAge +
						", represented by the red area of the graph.\r\n\r\nAt age " + BreakAge +
						" the projected value would be " + ValueBreak +
						" if the current interest rate remains constant for the next "
						+ BreakYears + " years.";
					break;
				case "TOTALPAID":
					// The green total-paid series and the blue projected-value series are drawn
					// together so the gap between them shows the interest described in the text.
					TheGraph.DataAdd("Total Paid",AgeStart + 1,AgeBreak,Color.FromArgb(96,255,96),1);
					TheGraph.DataAdd("Death Benefit",AgeStart + 1,AgeBreak,Color.FromArgb(192,96,192),1);
					TheGraph.DataAdd("Projected Value",AgeStart + 1,AgeBreak,Color.FromArgb(96,96,255),2);
					for(CurrentYear=AgeStart;CurrentYear < AgeBreak;CurrentYear++)
					{
						TheGraph.SetValue("Total Paid",CurrentYear + 1,DataOut.GetDouble("TP",CurrentYear));
						TheGraph.SetValue("Death Benefit",CurrentYear + 1,DataOut.GetDouble("IDB",CurrentYear));
						TheGraph.SetValue("Projected Value",CurrentYear + 1,DataOut.GetDouble("IAVB",CurrentYear));
					}
					Line0 = Line0 +
						"At age " + BreakAge +
						" you will have contributed " + TotalPaidBreak +
						" into your annuity which is represented by the green area of the graph.  " +
						"Your annuity plan's projected value at age " + BreakAge + " is " + ValueBreak +
						" shown by the blue area of the graph.\r\n\r\nThe difference between green and " +
						"blue areas of the graph represents the " + InterestEarned +
						" interest you will earn during the next " + BreakYears + " years.";
					break;
				case "TOTALINCOME":
					// The income phase runs from age AgeBreak + 1 through AgeExpire, which is the
					// same index range as the income sum above.
					TheGraph.DataAdd("Total Income",AgeBreak + 1,AgeExpire,Color.FromArgb(255,255,96),3);
					TheGraph.DataAdd("Total Paid",AgeBreak + 1,AgeExpire,Color.FromArgb(96,255,96),1);
					TheGraph.DataAdd("Death Benefit",AgeBreak + 1,AgeExpire,Color.FromArgb(192,96,192),1);
					TheGraph.DataAdd("Projected Value",AgeBreak + 1,AgeExpire,Color.FromArgb(96,96,255),2);
					// The total is rebuilt here so each point shows cumulative income up to that
					// year; the last point equals TotalIncomeExpire.
					TotalIncome = 0;
					for(CurrentYear=AgeBreak;CurrentYear < AgeExpire;CurrentYear++)
					{
						TotalIncome = TotalIncome + DataOut.GetDecimal("IW",CurrentYear);
						TheGraph.SetValue("Total Income",CurrentYear + 1,(double)TotalIncome);
						TheGraph.SetValue("Total Paid",CurrentYear + 1,DataOut.GetDouble("TP",CurrentYear));
						TheGraph.SetValue("Death Benefit",CurrentYear + 1,DataOut.GetDouble("IDB",CurrentYear));
						TheGraph.SetValue("Projected Value",CurrentYear + 1,DataOut.GetDouble("IAVB",CurrentYear));
					}
					Line0 = Line0 +
						"Over the life of your annuity, you will have paid premiums totaling "
						+ TotalPaidExpire + ", represented by the green " +
						"area of the graph.  Based on projected values, you will receive a total income of "
						+ TotalIncomeExpire + ".";
					// The text notes when income exceeds premiums, and then adds at most one of
					// the paragraphs on growing or shrinking value.
					if(ValueExhausted == true)
					{
						Line0 += "  This is more than you paid into your plan!";
					}
					if(ValueSupported == true)
					{
						Line0 = Line0 +
							"\r\n\r\nThe blue area of the graph represents the projected " +
							"value of your annuity of " + ValueBreak + " at age " +
							BreakAge + "." ;
						Line0 = Line0 +
							"  At age " + ExpireAge + " this grows to " +
							ValueExpire + " because the illustrated withdrawals are less than the " +
							"interest growth each year.";
					}
					if(ValueExtended == true)
					{
						Line0 = Line0 +
							"\r\n\r\nThe blue area of the graph represents the projected " +
							"value of your annuity of " + ValueBreak + " at age " +
							BreakAge + "." ;
						Line0 = Line0 +
							"  At age " + ExpireAge + " this reduces to " +
							ValueExpire + " because the illustrated withdrawals take the " +
							"interest earned and a portion of the principal.";
					}
					break;
				// A name that passes the GraphList check but is none of these three leaves the
				// graph without series and the description empty.
				default:
					break;
			}
			// Scaling runs after every series is filled so the columns and rows can cover all
			// values that were set.
			TheGraph.AutoColumn();
			TheGraph.AutoRow();
			TheGraph.Description = Line0;
		}
	}
}
