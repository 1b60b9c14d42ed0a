/*
 * Builds an annuity illustration from a product profile and client inputs. DoCalc checks the
 * proposal date, state, age, premiums and withdrawals, then loads rates, bonus vesting and
 * surrender charges into arrays indexed by age, and finally handles GETINFO, FIND or VALUES.
 * DoIllustrated and DoGuaranteed project the contract one year at a time through CalcThisYear.
 * CalcThisYear steps through twelve months and keeps each premium deposit as its own PremiumItem
 * layer, so a surrender charge follows the age of that layer. DoGuaranteed calls DoIllustrated
 * first because its year-end value reads the illustrated withdrawal array. FIND repeats these
 * projections as a bisection, and VALUES passes year-end values to an external annuity option
 * calculation.
 */
using System;

namespace MPDACalc
{
	public class MPDACalc : Library.ProdCalc
	{
		// Data

		private DateTime Today;
		private DateTime DateOfProposal;
		private string StateCode;
		private string StateName;
		private string ProdIndex;

		private int AgeStart;
		private int AgeStop;
		private int Sex;
		private int Type;
		private int ModePrem;
		private int ModeWith;
		private string WithType;
		private int Multiple;
		private int Period;
		private int Principal;

		private decimal RateG;
		private decimal RateAV;
		private decimal RateSV;
		private decimal MinBalance;

		private int FreeMode;
		private decimal FreeRate;
		private int FreeTotal;
		private int FreeYear;

		private decimal TaxIn;
		private decimal TaxOut;
		private decimal NetIn;
		private decimal NetOut;

		private int GLapse;
		private int ILapse;

		private int[] Frequency = new int[4];
		private string[] IndexType = new string[2];
		private string[] IndexMode = new string[4];

		/// <summary>
		/// These arrays are indexed by attained age from 0 to 99. MP holds the premium for each
		/// age, read from the "MP" input, and MW holds the withdrawal for each age, read from "MW".
		/// </summary>
		private decimal[] MP = new decimal[100];
		private decimal[] MW = new decimal[100];

		/// <summary>
		/// DoIllustrated fills AP, TP and the I-prefixed arrays. DoGuaranteed fills the G-prefixed
		/// arrays. All are indexed by age, and each projection zeroes its own arrays first.
		/// </summary>
		private decimal[] AP = new decimal[100];
		private decimal[] TP = new decimal[100];
		private decimal[] GW = new decimal[100];
		private decimal[] GR = new decimal[100];
		private decimal[] GI = new decimal[100];
		private decimal[] GAV = new decimal[100];
		private decimal[] GAVB = new decimal[100];
		private decimal[] GCV = new decimal[100];
		private decimal[] GSV = new decimal[100];
		private decimal[] GDB = new decimal[100];
		private decimal[] GWA = new decimal[100];
		private decimal[] IW = new decimal[100];
		private decimal[] IR = new decimal[100];
		private decimal[] II = new decimal[100];
		private decimal[] IAV = new decimal[100];
		private decimal[] IAVB = new decimal[100];
		private decimal[] ICV = new decimal[100];
		private decimal[] ISV = new decimal[100];
		private decimal[] IDB = new decimal[100];
		private decimal[] IWA = new decimal[100];

		/// <summary>
		/// BV holds the bonus vesting percentage and SC the surrender charge percentage for each
		/// age. SurrYears counts the ages that were filled from the schedule before its first zero
		/// entry.
		/// </summary>
		private decimal[] BV = new decimal[100];
		private decimal[] SC = new decimal[100];
		private int SurrMode;
		private int SurrYears;

		/// <summary>
		/// RMDFactor for each age, filled only when WithType is RMD.
		/// </summary>
		private decimal[] RMD = new decimal[100];

		/// <summary>
		/// Fills the version, description and RPath inherited from Library.ProdCalc from the
		/// assembly info. RPath is later passed to BaseCalcLoad.Invoke to run RMDCalc and
		/// AnnOptionCalc.
		/// </summary>
		public MPDACalc()
		{
			Library.AssemblyInfo Info = new Library.AssemblyInfo();

			VNum = Info.Version.ToString();
			Comment = Info.Description;
			RPath = Info.RPath;

			VNum = "1";
		}

		/// <summary>
		/// Rebuilds the field state it uses from Profile, DataPerson and DataIn on every call. With
		/// GETINFO most availability and amount checks do not throw, so the limits can still be
		/// reported. The checks on ClientSex, Type, ModePrem, ModeWith and FindType still throw
		/// with GETINFO.
		/// </summary>
		public override void DoCalc(Library.ProdProfile Profile, Library.Packet DataPerson, Library.Packet DataIn, Library.Packet DataOut, string Action)
		{
			// Action must not be blank

			if (Action.Trim().Length == 0) throw new Exception("\"Action\" not valid");

			// If home office, skip most data validation

			bool doInfo = false;

			if (Action.Trim().ToUpper() == "GETINFO") doInfo = true;

			// HomeOffice skips the checks on premium and withdrawal size. It does not skip the
			// rule that limits premiums to the first Multiple years.
			bool HomeOffice = DataIn.GetBoolean("HomeOffice");

			// Frequency turns a mode index into payments per year: 0 gives 1, 1 gives 2, 2 gives 4
			// and 3 gives 12. IndexType turns Type 0 or 1 into the segment used in profile keys.
			Frequency[0] = 1; Frequency[1] = 2; Frequency[2] = 4; Frequency[3] = 12;

			IndexType[0] = "NonQualified";
			IndexType[1] = "Qualified";

			IndexMode[0] = "Annually";
			IndexMode[1] = "Semiannually";
			IndexMode[2] = "Quarterly";
			IndexMode[3] = "Monthly";

			// Get Today

			Today = DateTime.Today;
			// The proposal date is today unless DataIn supplies DateOfProposal.
			DateOfProposal = Today;

			if (DataIn.TestValue("DateOfProposal")) DateOfProposal = DataIn.GetDateTime("DateOfProposal");

			// Make sure product is available on proposal date

			ProdIndex = Profile.GetString("Index");

			object v1 = Profile.GetData("DateOn");
			object v2 = Profile.GetData("DateOff");

			// DateTest ends up true in two cases. One is when DateOn is not a date or is later
			// than the proposal date. The other is when DateOff is also a date on or before the
			// proposal date. When DateTest is true the call throws unless the action is GETINFO.
			bool DateTest = false;

			if (v1 is DateTime && (DateOfProposal >= (DateTime)v1))
			{
				if (v2 is DateTime && (DateOfProposal >= (DateTime)v2))
				{
					DateTest = true;
				}
			}
			else DateTest = true;

			if (DateTest && !doInfo) throw new Exception("Product \"" + ProdIndex + "\" not active on " + DateOfProposal.ToString("d"));

			// Test State

			StateCode = DataIn.GetString("PropStateCode").Trim().ToUpper();
			StateName = DataIn.GetString("PropStateName");

			bool StateApproval = true;

			// A state whose State() entry reads 0 is not approved. GETINFO still goes on and
			// reports StateApproval as false.
			if (Profile.GetInt32("State()." + StateCode) == 0)
			{
				StateApproval = false;
				if (!doInfo) throw new Exception("Product \"" + ProdIndex + "\" not available in state \"" + StateCode + "\"");
			}

			// Test Age

			if (DataPerson.TestValue("ClientDOB"))
			{
				DateTime theClientDOB = DataPerson.GetDateTime("ClientDOB");
				// Age comes from the date of birth, using the age mode set in the profile, when
				// one is given; otherwise it comes from ClientAge.
				AgeStart = CalculateAge(theClientDOB, DateOfProposal, Profile.GetInt32("Age().Mode"));
			}
			else AgeStart = DataPerson.GetInt32("ClientAge");

			int theAgeMin = Profile.GetInt32("Age().IssueMin");
			int theAgeMax = Profile.GetInt32("Age().IssueMax");

			if (AgeStart < theAgeMin || AgeStart > theAgeMax)
			{
				if (!doInfo) throw new Exception("Product \"" + ProdIndex + "\" not available at age " + AgeStart.ToString());
			}

			// Projections cover ages AgeStart through AgeStop - 1, and AgeStop becomes the lapse
			// age when the value never runs out.
			AgeStop = Profile.GetInt32("Age().Expire");

			// Test Sex

			Sex = DataPerson.GetInt32("ClientSex");

			if (Sex < 0 || Sex > 1) throw new Exception("Invalid \"ClientSex\"");

			// Test Type

			Type = DataIn.GetInt32("Type");

			if (Type < 0 || Type > 1) throw new Exception("Invalid \"Type\"");

			// Test ModePrem

			ModePrem = DataIn.GetInt32("ModePrem");

			if (ModePrem < 0 || ModePrem > 4) throw new Exception("Invalid \"ModePrem\"");
			// Only annual premium mode is accepted. Frequency[ModePrem] is therefore 1 below, and
			// the flexible minimum is divided by 1.
			if (ModePrem != 0) throw new Exception("\"ModePrem\" must be set to 0 (Annual)");

			// Get Premiums

			Multiple = Profile.GetInt32("MultiplePremium().Maximum");

			MP.Initialize();

			decimal thePremMin = Profile.GetDecimal("Outlay(" + IndexType[Type] + ").PremMultMin") / Frequency[ModePrem];
			decimal thePremMax = Profile.GetDecimal("Outlay(" + IndexType[Type] + ").PremMultMax");

			// A maximum of zero in the profile means no limit and is replaced by 100,000,000.
			if (thePremMax == (decimal)0) thePremMax = (decimal)100000000;

			// The first-year premium has a fixed minimum of 10000 and shares its maximum with the
			// flexible premiums.
			decimal thePremMinSingle = 10000;
			decimal thePremMaxSingle = thePremMax;

			// Reads one premium per age over the projection span. The first year also adds the
			// single "Premium" value, so an MP of 5000 plus a Premium of 20000 gives 25000 at
			// AgeStart.
			for (int n = AgeStart; n < AgeStop; n++)
			{
				int d = n - AgeStart + 1;

				MP[n] = DataIn.GetDecimal("MP", n);

				if (d == 1 && DataIn.TestValue("Premium")) MP[n] += DataIn.GetDecimal("Premium");

				// Test premiums

				if (d > Multiple)
				{
					// Years after the first Multiple years may carry no premium. Zero premiums are
					// never checked against the size limits.
					if (MP[n] > (decimal)0 && !doInfo) throw new Exception("Premiums valid for the first " + Multiple.ToString() + " years only");
				}
				else if (!HomeOffice)
				{
					if (d == 1)
					{
						if (MP[n] > (decimal)0 && (MP[n] < thePremMinSingle || MP[n] > thePremMaxSingle) && !doInfo) throw new Exception("MP[" + n.ToString("d") + "] must be from " + thePremMinSingle.ToString() + " to " + thePremMaxSingle.ToString());
					}
					else
					{
						if (MP[n] > (decimal)0 && (MP[n] < thePremMin || MP[n] > thePremMax) && !doInfo) throw new Exception("MP[" + n.ToString("d") + "] must be from " + thePremMin.ToString() + " to " + thePremMax.ToString());
					}
				}
			}

			// A nonzero first-year premium is required. Both projections stop at once without it.
			if (MP[AgeStart] == (decimal)0 && !doInfo) throw new Exception("No initial premium given");

			// Get WithType

			WithType = DataIn.GetString("WithType").Trim().ToUpper();
			// A blank withdrawal type defaults to AMOUNT. CalcThisYear acts on AMOUNT, INTEREST,
			// FREE and RMD and sets the withdrawal to zero for any other type.
			if (WithType.Length == 0) WithType = "AMOUNT";

			// RMD

			if (WithType == "RMD")
			{
				// Calls the RMDCalc module once for each age, with ClientAge set, and keeps the
				// RMDFactor it returns. The same three packets are reused on every pass.
				Library.Packet In = new Library.Packet();
				Library.Packet Out = new Library.Packet();
				Library.Packet Prod = new Library.Packet();

				for (int a = AgeStart; a < AgeStop; a++)
				{
					In["ClientAge"] = a;
					Library.BaseCalcLoad.Invoke(RPath, "RMDCalc", In, Out, Prod, "ULTFactor");
					RMD[a] = Prod.GetDecimal("RMDFactor");
				}
			}

			// Test ModeWith

			ModeWith = DataIn.GetInt32("ModeWith");

			// ModeWith indexes Frequency and ModalTransStart, which is why only 0 to 3 are
			// allowed.
			if (ModeWith < 0 || ModeWith > 3) throw new Exception("Invalid \"ModeWith\"");

			// Get Withdrawals

			MW.Initialize();

			decimal theWithMin = Profile.GetDecimal("Outlay(" + IndexType[Type] + ").WithMin");
			decimal theWithMax = Profile.GetDecimal("Outlay(" + IndexType[Type] + ").WithMax");

			if (theWithMax == (decimal)0) theWithMax = (decimal)100000000;

			int FreeDelay = Profile.GetInt32("FreeWith().Year");

			for (int n = AgeStart; n < AgeStop; n++)
			{
				MW[n] = DataIn.GetDecimal("MW", n);

				// Only positive withdrawals are checked against the size limits.
				if (!HomeOffice && MW[n] > (decimal)0)
				{
					if (MW[n] < theWithMin || MW[n] > theWithMax) if (!doInfo) throw new Exception("MW[" + n.ToString("d") + "] must be from " + theWithMin.ToString() + " to " + theWithMax.ToString());
				}
			}

			// Get Rates and other stuff

			Period = Profile.GetInt32("Guarantee().Period");
			Principal = Profile.GetInt32("Guarantee().Principal");

			// Rates are percentages, which CalcThisYear multiplies by .01. The guaranteed rate is
			// looked up by state code.
			RateG = Profile.GetDecimal("StateRate()." + StateCode);
			RateAV = Profile.GetDecimal("InterestRate(AV).Rate");
			RateSV = Profile.GetDecimal("InterestRate(SV).Rate");
			MinBalance = Profile.GetDecimal("Outlay(" + IndexType[Type] + ").MinBalance");

			// Get Free Withdrawal

			FreeMode = Profile.GetInt32("FreeWith().Mode");
			// FreeMode 1 makes the yearly free amount FreeRate percent of the start-of-year cash
			// value, from policy year FreeYear on. FreeTotal 1 lets unused free amounts build up
			// from year to year.
			FreeRate = Profile.GetDecimal("FreeWith().Rate");
			FreeTotal = Profile.GetInt32("FreeWith().Cumulative");
			FreeYear = Profile.GetInt32("FreeWith().Year");

			// Get Bonus Vesting

			for (int n = 0; n < 100; n++) BV[n] = (decimal)0;

			// Reads Year_1, Year_2 and so on into the ages from AgeStart onward. Leading zeros are
			// allowed. The first zero after a nonzero entry ends the list.
			if (Profile.Exists("BonusVesting().Root"))
			{
				bool Found = false;

				for (int t = 1; ; t++)
				{
					int n = AgeStart + t - 1;

					// The age bound stops the loop when the profile never gives a nonzero entry.
					if (n >= 100) break;

					BV[n] = Profile.GetDecimal("BonusVesting().Year_" + t.ToString("d"));

					if (BV[n] != (decimal)0)
					{
						Found = true;
					}
					else
					{
						if (Found) break;
					}
				}
			}

			// Get Surrender Charges

			SurrMode = Profile.GetInt32("SurrCharge().Mode");
			// SurrYears counts the filled ages up to the first zero in the matching schedule.
			SurrYears = 0;

			for (int n = 0; n < 100; n++) SC[n] = (decimal)0;

			// Walks SurrSchedule(1), SurrSchedule(2) and so on until one has no Root. Only the
			// first schedule whose age band holds AgeStart is used.
			for (int s = 1; ; s++)
			{
				string SSS = "SurrSchedule(" + s.ToString("d") + ").";

				if (!Profile.Exists(SSS + "Root")) break;

				int theAgeFrom = Profile.GetInt32(SSS + "AgeFrom");
				int theAgeTo = Profile.GetInt32(SSS + "AgeTo");

				// The band is half-open: AgeFrom 0 and AgeTo 60 covers issue ages 0 to 59.
				if (AgeStart >= theAgeFrom && AgeStart < theAgeTo)
				{
					for (int t = 1; ; t++)
					{
						int n = AgeStart + t - 1;

						if (n >= 100) break;

						SC[n] = Profile.GetDecimal(SSS + "Year_" + t.ToString("d"));

						if (SC[n] == (decimal)0) break;
						SurrYears++;
					}

					bool Rep = false;

					// Repeat 1 cycles the same schedule. Repeat -1 cycles SurrSchedule(Repeat).
					// Any other value keeps a single run.
					switch (Profile.GetInt32("SurrCharge().Repeat"))
					{
						case 1: Rep = true; break;
						case -1: SSS = "SurrSchedule(Repeat)."; Rep = true; break;
					}

					if (!Rep) break;

					// Repeat the last period

					for (int n = AgeStart + Period; n < AgeStop; n++)
					{
						// Refills charges from policy year Period + 1 on, cycling through Year_1
						// to Year_Period. For example, with AgeStart 60 and Period 5, age 65 reads
						// Year_1 and age 66 reads Year_2. A Period of zero makes this modulo throw
						// DivideByZeroException.
						int t = (n - AgeStart) % Period + 1;

						SC[n] = Profile.GetDecimal(SSS + "Year_" + t.ToString("d"));
					}

					break;
				}
			}

			// Get state premium tax

			TaxIn = (decimal)0; TaxOut = (decimal)0;

			// Premium tax is applied only when the profile flags it for this Type. States that
			// SetStateTax does not list keep zero.
			if (Profile.GetInt32("Outlay(" + IndexType[Type] + ").PremTax") == 1) SetStateTax();

			// Net factors

			NetIn = (decimal)1; NetOut = (decimal)1;

			// A tax percentage becomes a multiplier: a TaxIn of 1.25 gives a NetIn of 0.9875.
			if (TaxIn != (decimal)0) NetIn *= (decimal)1 - TaxIn * (decimal).01;
			if (TaxOut != (decimal)0) NetOut *= (decimal)1 - TaxOut * (decimal).01;

			// ---------

			DataOut.Reset();

			DataOut["Version"] = VNum;
			DataOut["AgeStart"] = AgeStart;
			DataOut["AgeStop"] = AgeStop;
			DataOut["AgeExpire"] = AgeStop;

			DataOut["RateG"] = RateG;
			DataOut["RateAV"] = RateAV;
			DataOut["RateSV"] = RateSV;
			DataOut["TaxIn"] = TaxIn;
			DataOut["TaxOut"] = TaxOut;

			DataOut["GuarPeriod"] = Period;
			DataOut["GuarYears"] = 0;
			DataOut["GuarPrincipal"] = Principal;
			DataOut["MinBalance"] = MinBalance;

			DataOut["SurrYears"] = SurrYears;

			// Writes the charges out to whichever is later, the projection end or the end of the
			// schedule.
			for (int a = AgeStart; a < Math.Max(AgeStop, AgeStart + SurrYears); a++) DataOut["SC", a] = SC[a];

			// Actions

			switch (Action.Trim().ToUpper())
			{
				case "GETINFO":

					// GETINFO reports the limits and rates without running a projection.
					DataOut["StateApproval"] = StateApproval;
					DataOut["AgeMin"] = theAgeMin;
					DataOut["AgeMax"] = theAgeMax;

					DataOut["PremSingleMin"] = thePremMinSingle;
					DataOut["PremSingleMax"] = thePremMaxSingle;

					DataOut["PremFlexMin"] = thePremMin;
					DataOut["PremFlexMax"] = thePremMax;

					DataOut["GRate"] = RateG;
					DataOut["IRate"] = RateAV;

					DataOut["BonusRate"] = 0;
					DataOut["BonusPremium"] = 0;

					break;

				case "FIND":
				{
					// FIND solves for a single amount A. FindType 0 solves for the first premium,
					// 1 for the premium slots given as negative, and 2 for the withdrawal slots
					// given as negative. FindBasis chooses the guaranteed or illustrated values,
					// and TargType chooses the surrender value or the account value at TargAge.
					int theFindType = DataIn.GetInt32("FindType");

					if (theFindType < 0 || theFindType > 2) throw new Exception("Invalid \"FindType\"");

					int theFindBasis = DataIn.GetInt32("FindBasis");

					if (theFindBasis < 0 || theFindBasis > 1) throw new Exception("Invalid \"FindBasis\"");

					int theTargType = DataIn.GetInt32("TargType");

					if (theTargType < 0 || theTargType > 1) throw new Exception("Invalid \"TargType\"");

					int theTargAge = DataIn.GetInt32("TargAge");

					// A negative TargAge counts policy years. With AgeStart 60, a TargAge of -10
					// becomes age 69.
					if (theTargAge < 0) theTargAge = AgeStart + theTargAge * -1 - 1;

					if (theTargAge < AgeStart || theTargAge >= AgeStop) throw new Exception("\"TargAge\" must be from " + AgeStart.ToString("d") + " to " + (AgeStop - 1).ToString("d"));

					// Cuts the projection short so it ends at the target age.
					AgeStop = theTargAge + 1;

					decimal theTargAmount = DataIn.GetDecimal("TargAmount");

					if (theTargAmount < (decimal)0) throw new Exception("Invalid \"TargAmount\"");

					int theIterations = 30;

					// Bisection step: D starts at 2^30/100, which is 10737418.24. After 30
					// halvings the last step is 0.01, so A ends up in the range from 0 to about
					// 10.7 million, to the cent.
					decimal D = (decimal)Math.Pow(2.0, (double)theIterations) / (decimal)100;
					decimal A = (decimal)0;

					for (int Cycle = 0; Cycle < theIterations; Cycle++)
					{
						switch (theFindType)
						{
							case 0:
								// Only the first premium stays. All other premium years are set to
								// zero and then solved for as A.
								for (int n = AgeStart; n < AgeStart + Multiple; n++) MP[n] = (decimal)0;
								MP[AgeStart] = A;
								break;

							case 1:
								for (int n = AgeStart; n < AgeStart + Multiple; n++)
								{
									MP[n] = DataIn.GetDecimal("MP", n);
									// Negative input slots mark which premiums to solve. All of
									// them get the same A.
									if (MP[n] < (decimal)0) MP[n] = A;
								}
								break;

							case 2:
								for (int n = AgeStart; n < AgeStop; n++)
								{
									MW[n] = DataIn.GetDecimal("MW", n);
									// Negative input slots mark which withdrawals to solve. All of
									// them get the same A.
									if (MW[n] < (decimal)0) MW[n] = A;
								}
								break;
						}

						int r = 0;

						if (theFindBasis == 0)
						{
							DoGuaranteed();

							// If the projection lapses before the target age, the amount is
							// treated as too small (r = 1).
							if (GLapse > theTargAge)
							{
								if (theTargType == 0)
									r = Math.Sign(theTargAmount - GSV[theTargAge]);
								else
									r = Math.Sign(theTargAmount - GAV[theTargAge]);
							}
							else
								r = 1;
						}
						else
						{
							DoIllustrated();

							if (ILapse > theTargAge)
							{
								if (theTargType == 0)
									r = Math.Sign(theTargAmount - ISV[theTargAge]);
								else
									r = Math.Sign(theTargAmount - IAV[theTargAge]);
							}
							else
								r = 1;
						}

						if (r == 0) break;

						// A larger withdrawal lowers the value, so the direction of the search is
						// reversed.
						if (theFindType == 2) r *= -1;

						// If the target is already passed when A is zero, the search stops and the
						// zero amount is reported.
						if (Cycle == 0 && r == -1) break;

						D *= (decimal).5;
						A += D * (decimal)r;
					}

					switch (theFindType)
					{
						// Reports the amount from the last projection that ran. The final
						// adjustment to A is never projected.
						case 0: DataOut["Premium"] = Math.Round(MP[AgeStart], 2); break;

						case 1:
							for (int n = AgeStart; n < AgeStart + Multiple; n++) DataOut["MP", n] = Math.Round(MP[n], 2);
							break;

						case 2:
							for (int n = AgeStart; n < AgeStop; n++) DataOut["MW", n] = Math.Round(MW[n], 2);
							break;
					}
				}
				break;

				case "VALUES":

					DoGuaranteed();

					DataOut["GLapse"] = GLapse;
					DataOut["ILapse"] = ILapse;

					for (int n = AgeStart; n < AgeStop; n++)
					{
						DataOut["AP", n] = Math.Round(AP[n], 2);
						DataOut["TP", n] = Math.Round(TP[n], 2);
						DataOut["GW", n] = Math.Round(GW[n], 2);
						DataOut["GR", n] = GR[n];
						DataOut["GI", n] = Math.Round(GI[n], 2);
						DataOut["GAV", n] = Math.Round(GAV[n], 2);
						DataOut["GAVB", n] = Math.Round(GAVB[n], 2);
						DataOut["GCV", n] = Math.Round(GCV[n], 2);
						DataOut["GSV", n] = Math.Round(GSV[n], 2);
						DataOut["GDB", n] = Math.Round(GDB[n], 2);

						DataOut["IW", n] = Math.Round(IW[n], 2);
						DataOut["IR", n] = IR[n];
						DataOut["II", n] = Math.Round(II[n], 2);
						DataOut["IAV", n] = Math.Round(IAV[n], 2);
						DataOut["IAVB", n] = Math.Round(IAVB[n], 2);
						DataOut["ICV", n] = Math.Round(ICV[n], 2);
						DataOut["ISV", n] = Math.Round(ISV[n], 2);
						DataOut["IDB", n] = Math.Round(IDB[n], 2);

						DataOut["BV", n] = BV[n];
					}

					DataOut["GPeriod"] = Period;

					// Graph settings

					string theList = "\t";

					// The graph breaks at the first age with an illustrated withdrawal, or at the
					// illustrated lapse age if there is none.
					int theGraphExpire = ILapse;
					int theGraphBreak = theGraphExpire;

					for (int n = AgeStart; n < theGraphExpire; n++)
					{
						if (IW[n] > (decimal)0)
						{
							theGraphBreak = n;
							theList += "TotalIncome\t";
							break;
						}
					}

					// Paid and account curves are listed only when more than five years come
					// before the break.
					if (theGraphBreak - AgeStart + 1 > 5)
					{
						theList += "TotalPaid\t";
						theList += "AccountValue\t";
					}

					// A list of "\tTotalIncome\tTotalPaid\t" becomes "TotalIncome,TotalPaid": tabs
					// at the ends are trimmed and the inner tabs become commas.
					DataOut["GraphList"] = theList.Trim().Replace("\t", ",");
					DataOut["GraphAgeBreak"] = theGraphBreak;
					DataOut["GraphAgeExpire"] = theGraphExpire;

					// Annuitization age

					int theAnnAge = AgeStop;

					if (DataIn.TestValue("ClientAnnAge"))
					{
						theAnnAge = DataIn.GetInt32("ClientAnnAge");
						// The given age may equal AgeStop, which reads the value at the end of the
						// last projected year.
						if (theAnnAge < AgeStart || theAnnAge > AgeStop) throw new Exception("Invalid annuitization age");
					}
					else
					{
						// The default is age 65, then 85, when that age lies strictly inside the
						// projection span; otherwise it is AgeStop.
						if (65 > AgeStart && 65 < AgeStop) theAnnAge = 65;
						else if (85 > AgeStart && 85 < AgeStop) theAnnAge = 85;
					}

					// Annuity options

					Library.Packet inAnnOptions = new Library.Packet();
					Library.Packet outAnnOptions = new Library.Packet();

					inAnnOptions["Debug"] = false;
					inAnnOptions["Version"] = VNum;
					inAnnOptions["DateOfProposal"] = DateOfProposal;
					inAnnOptions["PropStateCode"] = StateCode;
					inAnnOptions["PropStateName"] = StateName;
					inAnnOptions["Type"] = Type;

					// The payout mode defaults to 3 unless ModePay is given.
					int g_ModeA = 3;

					if (DataIn.TestValue("ModePay")) g_ModeA = DataIn.GetInt32("ModePay");

					inAnnOptions["ModePay"] = g_ModeA;

					if (DataIn.TestArray("AnnOption"))
					{
						int t = DataIn.SizeArray("AnnOption");

						for (int n = 0; n < t; n++) inAnnOptions["AnnOption", n] = DataIn["AnnOption", n];
					}

					if (DataIn.TestValue("AnnPeriod")) inAnnOptions["AnnPeriod"] = DataIn["AnnPeriod"];

					if (DataIn.TestValue("JointName"))
					{
						inAnnOptions["JointName"] = DataIn["JointName"];
						if (DataIn.TestValue("JointDOB")) inAnnOptions["JointDOB"] = DataIn["JointDOB"];
						inAnnOptions["JointAge"] = DataIn["JointAnnAge"];
						inAnnOptions["JointSex"] = DataIn["JointSex"];
						inAnnOptions["JointIsSpouse"] = DataIn["JointIsSpouse"];
						inAnnOptions["JointAnnAge"] = DataIn["JointAnnAge"];
					}

					inAnnOptions["ClientAnnAge"] = theAnnAge;
					inAnnOptions["TaxMode"] = 2;

					// Guaranteed

					if (theAnnAge == AgeStart)
					{
						// At the issue age the premium itself is annuitized. At later ages the
						// year-end value GAVB of the age before is used, so annuitizing at 65
						// reads GAVB[64].
						inAnnOptions["AnnPremium"] = MP[AgeStart];
						inAnnOptions["AnnCost"] = MP[AgeStart];
					}
					else
					{
						inAnnOptions["AnnPremium"] = Math.Round(GAVB[theAnnAge - 1], 2);
						inAnnOptions["AnnCost"] = Math.Round(GAVB[theAnnAge - 1], 2);
					}

					Library.BaseCalcLoad.Invoke(RPath, "AnnOptionCalc", DataPerson, inAnnOptions, outAnnOptions, "Values");

					DataOut["GAnnGross"] = outAnnOptions["AnnGross"];
					DataOut["GAnnTaxRate"] = outAnnOptions["AnnTaxRate"];
					DataOut["GAnnTaxAmount"] = outAnnOptions["AnnTaxAmount"];
					DataOut["GAnnNet"] = outAnnOptions["AnnNet"];

					if (outAnnOptions.TestArray("AnnPayout"))
					{
						int t = outAnnOptions.SizeArray("AnnPayout");

						for (int n = 0; n < t; n++) DataOut["GAnnPayout", n] = outAnnOptions["AnnPayout", n];
					}

					// Illustrated

					if (theAnnAge == AgeStart)
					{
						inAnnOptions["AnnPremium"] = MP[AgeStart];
						inAnnOptions["AnnCost"] = MP[AgeStart];
					}
					else
					{
						inAnnOptions["AnnPremium"] = Math.Round(IAVB[theAnnAge - 1], 2);
						inAnnOptions["AnnCost"] = Math.Round(IAVB[theAnnAge - 1], 2);
					}

					// The same input packet is reused, with only AnnPremium and AnnCost switched
					// to the illustrated values.
					Library.BaseCalcLoad.Invoke(RPath, "AnnOptionCalc", DataPerson, inAnnOptions, outAnnOptions, "Values");

					DataOut["IAnnGross"] = outAnnOptions["AnnGross"];
					DataOut["IAnnTaxRate"] = outAnnOptions["AnnTaxRate"];
					DataOut["IAnnTaxAmount"] = outAnnOptions["AnnTaxAmount"];
					DataOut["IAnnNet"] = outAnnOptions["AnnNet"];

					if (outAnnOptions.TestArray("AnnPayout"))
					{
						int t = outAnnOptions.SizeArray("AnnPayout");

						for (int n = 0; n < t; n++) DataOut["IAnnPayout", n] = outAnnOptions["AnnPayout", n];
					}

					if (outAnnOptions.TestValue("OptionDMonths")) DataOut["OptionDMonths"] = outAnnOptions["OptionDMonths"];

					break;

				default:
					throw new Exception("Unknown action \"" + Action + "\"");
			}
		}

		/// <summary>
		/// Sets premium tax percentages by state code and Type (0 is NonQualified). TaxIn is
		/// charged on premium inflow; TaxOut is set for CA and NV.
		/// </summary>
		private void SetStateTax()
		{
			switch (StateCode)
			{
				case "CA":
					if (Type == 0)
						TaxOut = 2.00m;
					else
						TaxOut = .50m;
					return;

				case "NV":
					if (Type == 0)
						TaxOut = 3.50m;
					return;

				case "PR": TaxIn = 1.00m; return;

				case "SD":
					if (Type == 0)
						TaxIn = 1.25m;
					return;

				case "VI": TaxIn = 5.00m; return;

				case "WV": TaxIn = 1.00m; return;

				case "WY":
					if (Type == 0)
						TaxIn = 1.00m;
					return;
			}
		}

		/// <summary>
		/// Projects at the guaranteed rate, used for both the account and the layer interest.
		/// DoIllustrated must run first because CalcThisYear reads IWA for the guaranteed year-end
		/// value.
		/// </summary>
		private void DoGuaranteed()
		{
			// Initialize all the values first

			DoIllustrated();

			int n;

			for (n = 0; n < 100; n++)
			{
				GW[n] = (decimal)0;
				GR[n] = (decimal)0;
				GI[n] = (decimal)0;
				GAV[n] = (decimal)0;
				GAVB[n] = (decimal)0;
				GCV[n] = (decimal)0;
				GSV[n] = (decimal)0;
				GDB[n] = (decimal)0;
				GWA[n] = (decimal)0;
			}

			// Without a first premium the contract lapses at the issue age.
			if (MP[AgeStart] == (decimal)0)
			{
				GLapse = AgeStart;
				return;
			}

			// The real stuff

			System.Collections.ArrayList p_AV = new System.Collections.ArrayList();
			System.Collections.ArrayList p_CV = new System.Collections.ArrayList();

			decimal p_int = (decimal)0;

			decimal t_prem = (decimal)0;
			decimal t_with = (decimal)0;
			decimal t_int = (decimal)0;
			decimal t_free = (decimal)0;

			decimal theBV = 0;

			decimal theAV = 0;
			decimal theAVB = 0;
			decimal theCV = 0;
			decimal theSV = 0;
			decimal theDB = 0;

			for (n = AgeStart; n < AgeStop; n++)
			{
				int d = n - AgeStart + 1;
				int p = (n - AgeStart) % Period;

				// Rates for this year

				GR[n] = RateG;
				// A vesting percentage stays in force until a later positive entry replaces it.
				if (BV[n] > 0) theBV = BV[n];

				// Tax

				decimal r_AV = (decimal)0;
				// With r_AV at 0 this is 1 - TaxIn/100, the net share of each premium.
				decimal r_tax = (decimal)1 + (r_AV - TaxIn) * (decimal).01;

				decimal a_prem = (decimal)0;
				decimal a_with = (decimal)0;
				decimal a_int = (decimal)0;
				decimal a_free = (decimal)0;
				decimal theWA = (decimal)0;

				// Setting CV to the premium makes the first-year free amount come from the
				// premium.
				if (n == AgeStart) theCV = MP[AgeStart];

				// Do it

				CalcThisYear("Guaranteed", d, n, p_AV, p_CV,
					ref theAV, ref theAVB, ref theCV, ref theSV, ref theDB, ref theWA,
					GR[n], GR[n], SC[n], theBV, r_tax, ref a_prem, ref a_with, ref a_int, ref a_free,
					ref p_int, ref t_prem, ref t_with, ref t_int, ref t_free);

				// Store this years data

				GW[n] = a_with;
				GI[n] = a_int;
				GAV[n] = theAV;
				GAVB[n] = theAVB;
				GCV[n] = theCV;
				GSV[n] = theSV;
				GDB[n] = theDB;
				GWA[n] = theWA;

				// Done?

				if (theCV <= (decimal)0)
				{
					// The lapse age is set one past the last computed year. If there is no lapse,
					// the loop ends and GLapse is AgeStop.
					n++;
					break;
				}
			}

			GLapse = n;
		}

		/// <summary>
		/// Projects at the illustrated account rate, RateAV, with tiering, while the layers earn
		/// the fixed RateSV.
		/// </summary>
		private void DoIllustrated()
		{
			// Initialize all the values first

			int n;

			for (n = 0; n < 100; n++)
			{
				AP[n] = (decimal)0;
				TP[n] = (decimal)0;
				IW[n] = (decimal)0;
				IR[n] = (decimal)0;
				II[n] = (decimal)0;
				IAV[n] = (decimal)0;
				IAVB[n] = (decimal)0;
				ICV[n] = (decimal)0;
				ISV[n] = (decimal)0;
				IDB[n] = (decimal)0;
				IWA[n] = (decimal)0;
			}

			if (MP[AgeStart] == (decimal)0)
			{
				ILapse = AgeStart;
				return;
			}

			// The real stuff

			System.Collections.ArrayList p_AV = new System.Collections.ArrayList();
			System.Collections.ArrayList p_CV = new System.Collections.ArrayList();

			decimal p_int = (decimal)0;

			decimal t_prem = (decimal)0;
			decimal t_with = (decimal)0;
			decimal t_int = (decimal)0;
			decimal t_free = (decimal)0;

			decimal theBV = 0;

			decimal theAV = 0;
			decimal theAVB = 0;
			decimal theCV = 0;
			decimal theSV = 0;
			decimal theDB = 0;

			decimal theRate = RateAV;

			for (n = AgeStart; n < AgeStop; n++)
			{
				int d = n - AgeStart + 1;
				int p = (n - AgeStart) % Period;

				// Illustrated Rate tiering

				switch (d)
				{
					// The rate drops by 0.25 in each of years 3 to 6 and stays there. RateAV 4.00
					// gives 4.00, 4.00, 3.75, 3.50, 3.25, then 3.00 from year 6 on.
					case 3: theRate -= (decimal).25; break;
					case 4: theRate -= (decimal).25; break;
					case 5: theRate -= (decimal).25; break;
					case 6: theRate -= (decimal).25; break;
				}

				IR[n] = theRate;
				if (BV[n] > 0) theBV = BV[n];

				// Tax

				decimal r_AV = (decimal)0;
				decimal r_tax = (decimal)1 + (r_AV - TaxIn) * (decimal).01;

				decimal a_prem = (decimal)0;
				decimal a_with = (decimal)0;
				decimal a_int = (decimal)0;
				decimal a_free = (decimal)0;
				decimal theWA = (decimal)0;

				if (n == AgeStart) theCV = MP[AgeStart];

				// Do it

				CalcThisYear("Illustrated", d, n, p_AV, p_CV,
					ref theAV, ref theAVB, ref theCV, ref theSV, ref theDB, ref theWA,
					IR[n], RateSV, SC[n], theBV, r_tax, ref a_prem, ref a_with, ref a_int, ref a_free,
					ref p_int, ref t_prem, ref t_with, ref t_int, ref t_free);

				// Store this years data

				AP[n] = a_prem;
				TP[n] = t_prem;
				IW[n] = a_with;
				II[n] = a_int;
				IAV[n] = theAV;
				IAVB[n] = theAVB;
				ICV[n] = theCV;
				ISV[n] = theSV;
				IDB[n] = theDB;
				IWA[n] = theWA;

				// Done?

				if (theCV <= (decimal)0)
				{
					n++;
					break;
				}
			}

			ILapse = n;
		}

		/// <summary>
		/// One premium deposit. Period counts the months of interest it has earned, which fixes its
		/// surrender charge year.
		/// </summary>
		protected class PremiumItem
		{
			public decimal Balance;
			public int Period;

			public PremiumItem(decimal the_balance) { Balance = the_balance; }

			/// <summary>
			/// Credits one month of interest at the_factor and returns the interest earned.
			/// </summary>
			public decimal Accumulate(decimal the_factor)
			{
				decimal i = Balance * the_factor;
				Balance += i;
				Period++;
				return i;
			}

			/// <summary>
			/// Takes the free amount first without a charge. It then takes the charged amount
			/// grossed up by the charge: with a balance of 1000 at 7%, a charge of 500 removes 535.
			/// It returns true when both amounts are used up and the layer still has a balance, and
			/// false when the layer runs out first.
			/// </summary>
			public bool Withdrawal(ref decimal amount_free, ref decimal amount_charge, decimal charge_rate)
			{
				bool F = false;

				while (Balance > (decimal)0)
				{
					if (amount_free > (decimal)0)
					{
						if (amount_free > Balance)
						{
							amount_free = amount_free - Balance;
							Balance = (decimal)0;
						}
						else
						{
							Balance -= amount_free;
							amount_free = (decimal)0;
						}
					}
					else if (amount_charge > (decimal)0)
					{
						decimal x = Balance / ((decimal)1 + charge_rate * (decimal).01);

						if (amount_charge > x)
						{
							amount_charge = amount_charge - x;
							Balance = (decimal)0;
						}
						else
						{
							Balance -= amount_charge * ((decimal)1 + charge_rate * (decimal).01);
							amount_charge = (decimal)0;
						}
					}
					else
					{
						F = true;
						break;
					}
				}

				return F;
			}

			/// <summary>
			/// Months 0 to 12 give year 1 and month 13 gives year 2; integer division truncates
			/// -1/12 to 0.
			/// </summary>
			public int Year { get { return (Period - 1) / 12 + 1; } }
		}

		/// <summary>
		/// Advances one policy year for age j. It updates AV, CV and the layer pool p_CV through
		/// the ref values, adds this year's premium, withdrawal, interest and free amounts (a_*),
		/// and carries the running totals (t_*) and the interest since the last payment (p_int)
		/// between calls.
		/// </summary>
		private void CalcThisYear(string v, int y, int j,
			System.Collections.ArrayList p_AV, System.Collections.ArrayList p_CV,
			ref decimal AV, ref decimal AVB, ref decimal CV, ref decimal SV, ref decimal DB, ref decimal WA,
			decimal r_AV, decimal r_CV, decimal r_surr, decimal r_vest, decimal net,
			ref decimal a_prem, ref decimal a_with, ref decimal a_int, ref decimal a_free,
			ref decimal p_int, ref decimal t_prem, ref decimal t_with, ref decimal t_int, ref decimal t_free)
		{
			// Values at the start of the year

			decimal r_v1 = AV;
			decimal r_v2 = CV;

			// Turns an annual percentage into a monthly compound rate: 3% becomes about 0.002466.
			decimal rate_AV = (decimal)Math.Pow((double)((decimal)1 + r_AV * (decimal).01), 1.0 / 12.0) - 1;
			decimal rate_CV = (decimal)Math.Pow((double)((decimal)1 + r_CV * (decimal).01), 1.0 / 12.0) - 1;

			// Do free withdrawal

			if (FreeMode > 0 && y >= FreeYear)
			{
				switch (FreeMode)
				{
					// The free amount is a percentage of the cash value at the start of the year.
					case 1: a_free = r_v2 * FreeRate * (decimal).01; break;
				}
			}

			// Cumulative mode carries unused free amounts forward. Otherwise each year starts
			// over.
			if (FreeTotal == 1)
			{
				t_free = t_free + a_free;
			}
			else
			{
				t_free = a_free;
			}

			// Adjust withdrawal if nessasary

			decimal amount_wm = MW[j];

			// An AMOUNT withdrawal is capped at the free amount spread over the payments. A
			// monthly 1000 with t_free 6000 gives min(6000, 12000)/12 = 500.
			if (WithType == "AMOUNT") amount_wm = Math.Min(t_free, amount_wm * Frequency[ModeWith]) / Frequency[ModeWith];

			// Initialize examples

			decimal[] trans_x1 = ModalTransStart(ModePrem, MP[j]);
			// Spreads the premium and the withdrawal over the months the mode names.
			decimal[] trans_x2 = ModalTransStart(ModeWith, amount_wm);

			// Do the months

			decimal i;

			for (int x = 0; x < 12; x++)
			{
				// Premium inflow

				if (trans_x1[x] > (decimal)0)
				{
					// The premium after tax enters the account and opens a new layer.
					AV = AV + trans_x1[x] * net;

					p_CV.Add(new PremiumItem(trans_x1[x] * net));

					// For States

					a_prem = a_prem + trans_x1[x];
				}

				// Withdrawal outflow

				switch (WithType)
				{
					case "AMOUNT": break;

					case "INTEREST":
						// The interest withdrawal pays out the layer interest earned since the
						// last payment.
						if (trans_x2[x] != (decimal)0) trans_x2[x] = p_int;
						break;

					case "FREE":
						if (trans_x2[x] != (decimal)0) trans_x2[x] = a_free / Frequency[ModeWith];
						break;

					case "RMD":
						// An RMD payment divides the start-of-year account value by that age's
						// factor. A zero factor pays nothing.
						if (trans_x2[x] != (decimal)0)
						{
							if (RMD[j] == (decimal)0)
								trans_x2[x] = (decimal)0;
							else
								trans_x2[x] = r_v1 / RMD[j] / Frequency[ModeWith];
						}
						break;

					default: trans_x2[x] = (decimal)0; break;
				}

				if (trans_x2[x] > (decimal)0)
				{
					decimal amount_v2 = trans_x2[x];

					// In illustrated years after the first, the amount taken from AV is scaled by
					// the start-of-year ratio of AV to CV. The layers still lose the unscaled
					// amount.
					if (v == "Illustrated" && y > 1) amount_v2 *= r_v1 / r_v2;

					AV = AV - amount_v2;

					WA = WA + amount_v2;

					decimal amount_free = trans_x2[x];
					decimal amount_charge = (decimal)0;

					t_free = Math.Max((decimal)0, t_free - amount_free);

					// The whole payment is passed as free, so no surrender charge is taken from
					// the layers.
					Withdrawal(p_CV, amount_free, amount_charge);

					// For States

					a_with = a_with + trans_x2[x];
				}

				// Calculate interest

				i = AV * rate_AV;
				AV = AV + i;

				// The account value and the layers earn interest separately. a_int and p_int
				// follow the interest on the layers.
				i = Accumulate(p_CV, rate_CV);

				// For States

				a_int = a_int + i;

				// Calculate interest since last anniversary

				if (x % (12 / Frequency[ModeWith]) == 0) p_int = (decimal)0;

				// p_int restarts at the start of each payment interval: for quarterly payments,
				// 12/4 = 3, so at months 0, 3, 6 and 9.
				p_int = p_int + i;

				// Total cash value

				CV = GetTotalAV(p_CV);

				// Stops the months once the layers are empty.
				if (CV <= (decimal)0) break;
			}

			// For States

			t_prem = t_prem + a_prem;
			t_with = t_with + a_with;
			t_int = t_int + a_int;

			// Clean up

			if (CV <= (decimal)0)
			{
				// A lapsed year reports zero values.
				AV = (decimal)0;
				AVB = (decimal)0;
				SV = (decimal)0;
				DB = (decimal)0;

				return;
			}

			if (v == "Illustrated")
			{
				// Scales the year's total withdrawals to an equivalent amount using the account
				// rate. For annual payments the factor is exactly 1.
				WA = WA / Frequency[ModeWith] * ((decimal)1 - (decimal)1 / ((decimal)1 + r_AV * (decimal).01)) / ((decimal)1 - (decimal)Math.Pow((double)((decimal)1 + r_AV * (decimal).01), (double)((decimal)-1.0 / Frequency[ModeWith])));

				// Year-end value with bonus: (start AV + premium - WA) grown for a year and by the
				// vesting percentage. For example, 10000 with no premium, WA 500, 3% and no
				// vesting gives 9785.
				AVB = (r_v1 + MP[j] - WA) * ((decimal)1 + r_AV * (decimal).01) * ((decimal)1 + r_vest * (decimal).01);
			}
			else
			{
				// The guaranteed basis uses the illustrated withdrawal figure for the same age.
				AVB = (r_v1 + MP[j] - IWA[j]) * ((decimal)1 + r_AV * (decimal).01) * ((decimal)1 + r_vest * (decimal).01);
			}

			// The surrender value frees the remaining t_free from charge. The death benefit is at
			// least premiums paid minus withdrawals.
			SV = GetTotalSV(p_CV, t_free);
			DB = Math.Max(CV, t_prem - t_with);
		}

		/// <summary>
		/// Takes the amounts from the layers oldest first, charging each at the SC of its own
		/// policy year. It stops once a layer reports that the amounts are used up.
		/// </summary>
		private void Withdrawal(System.Collections.ArrayList pool, decimal amount_free, decimal amount_charge)
		{
			for (int n = pool.Count, i = 0; i < n; i++)
			{
				PremiumItem eachPeriod = (PremiumItem)pool[i];

				if (eachPeriod.Withdrawal(ref amount_free, ref amount_charge, SC[AgeStart + eachPeriod.Year - 1])) break;
			}
		}

		/// <summary>
		/// Credits one month of interest to every layer and returns the total interest.
		/// </summary>
		private decimal Accumulate(System.Collections.ArrayList pool, decimal the_factor)
		{
			decimal F = (decimal)0;

			for (int n = pool.Count, i = 0; i < n; i++)
			{
				PremiumItem eachPeriod = (PremiumItem)pool[i];

				F += eachPeriod.Accumulate(the_factor);
			}

			return F;
		}

		/// <summary>
		/// Cash value is the sum of the layer balances.
		/// </summary>
		private decimal GetTotalAV(System.Collections.ArrayList pool)
		{
			decimal F = (decimal)0;

			for (int n = pool.Count, i = 0; i < n; i++)
			{
				PremiumItem eachPeriod = (PremiumItem)pool[i];

				decimal theBalance = eachPeriod.Balance;
				F += theBalance;
			}

			return F;
		}

		/// <summary>
		/// Layers are taken oldest first. The free amount comes out without a charge, and the rest
		/// of each layer loses its own year's SC. Layers of 600 and 400, free 100 and a 6% charge
		/// give 100 + 500·0.94 + 400·0.94.
		/// </summary>
		private decimal GetTotalSV(System.Collections.ArrayList pool, decimal amount_free)
		{
			decimal F = (decimal)0;

			for (int n = pool.Count, i = 0; i < n; i++)
			{
				PremiumItem eachPeriod = (PremiumItem)pool[i];

				decimal theBalance = eachPeriod.Balance;

				if (theBalance > amount_free)
				{
					theBalance -= amount_free;
					F += amount_free;
					amount_free = (decimal)0;

					F += theBalance * ((decimal)1 - SC[AgeStart + eachPeriod.Year - 1] * (decimal).01);
				}
				else
				{
					F += theBalance;
					amount_free -= theBalance;
				}
			}

			return F;
		}

		/// <summary>
		/// Sets the amount in the months where each payment falls at the start of its interval:
		/// mode 3 every month, mode 2 months 0, 3, 6 and 9, mode 1 months 0 and 6, and otherwise
		/// month 0.
		/// </summary>
		private decimal[] ModalTransStart(int mode, decimal amount)
		{
			decimal[] ret = new decimal[12];

			switch (mode)
			{
				case 3: ret[0] = amount; ret[1] = amount; ret[2] = amount; ret[3] = amount; ret[4] = amount; ret[5] = amount; ret[6] = amount; ret[7] = amount; ret[8] = amount; ret[9] = amount; ret[10] = amount; ret[11] = amount; break;
				case 2: ret[0] = amount; ret[3] = amount; ret[6] = amount; ret[9] = amount; break;
				case 1: ret[0] = amount; ret[6] = amount; break;
				default: ret[0] = amount; break;
			}

			return ret;
		}

		/// <summary>
		/// Same modes as ModalTransStart, but each payment falls in the last month of its interval.
		/// </summary>
		private decimal[] ModalTransEnd(int mode, decimal amount)
		{
			decimal[] ret = new decimal[12];

			switch (mode)
			{
				case 3: ret[0] = amount; ret[1] = amount; ret[2] = amount; ret[3] = amount; ret[4] = amount; ret[5] = amount; ret[6] = amount; ret[7] = amount; ret[8] = amount; ret[9] = amount; ret[10] = amount; ret[11] = amount; break;
				case 2: ret[2] = amount; ret[5] = amount; ret[8] = amount; ret[11] = amount; break;
				case 1: ret[5] = amount; ret[11] = amount; break;
				default: ret[11] = amount; break;
			}

			return ret;
		}

		/// <summary>
		/// Mode 0 gives age at last birthday, mode 1 roughly age at nearest birthday by month
		/// offset, and any other mode the plain year difference. In mode 1 a birthday of Jan 10 and
		/// a proposal on Aug 1 of the same year raise the age by one.
		/// </summary>
		private int CalculateAge(DateTime dob, DateTime dop, int mode)
		{
			int a = dop.Year - dob.Year;

			switch (mode)
			{
				case 0: if (dop.Month < dob.Month || (dop.Month == dob.Month && dop.Day < dob.Day))
						a--;
					break;

				case 1:
					if (dop.Month + 6 < dob.Month || (dop.Month + 6 == dob.Month && dop.Day < dob.Day))
						a--;
					if (dop.Month > dob.Month + 6 || (dop.Month == dob.Month + 6 && dop.Day >= dob.Day))
						a++;
					break;
			}

			return a;
		}
	}
}
