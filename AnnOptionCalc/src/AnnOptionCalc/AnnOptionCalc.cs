/*
 * Computes monthly annuity payout factors and amounts for a list of annuity options, and validates
 * those options, depending on the Action string passed to DoCalc. PREPDATAIN turns a short Prep
 * code into the AnnOption and AnnPeriod inputs and returns early. Every other action first resets
 * DataOut and opens a debug log, then reads the contract Type, state premium-tax rates, payment
 * mode and client sex before branching to GETINFO, FIND, VALUES, PERIODLIMIT or VALID. VALUES and
 * PERIODLIMIT load rate tables through LoadRates and look up factors whose table names join the
 * option name with the mode, sex, state or joint age. Option names map to switch cases through the
 * static tables in OptionTables, which are filled on first use.
 */
using System;
using System.Collections;
using Library;

namespace AnnOptionCalc
{
	/// <summary>
	/// Calculator built on BaseCalc with DoCalc as its single entry point; the key_ fields are
	/// pieces of rate-table names that are set again on each call that gets past the Action checks.
	/// </summary>
	public class AnnOptionCalc : Library.BaseCalc
	{
		/// <summary>
		/// Created on every call that gets past the Prep and Action checks, even with an empty file
		/// name, so later AppendText calls always have an instance.
		/// </summary>
		private Library.Debug TheDebug;
		/// <summary>
		/// Assigned only by LoadRates, so GetRate is called only in actions that run LoadRates
		/// first: FIND, VALUES and PERIODLIMIT.
		/// </summary>
		private Library.Rate TheRate;

		/// <summary>
		/// Joined with key_mode, key_sex or a state prefix to form table names such as
		/// "LifeOnlyMonthly" or "CA_OptionDFactorMale".
		/// </summary>
		private string key_period;
		private string key_optiond;
		private string key_lifeonly;
		private string key_lifewith5;
		private string key_lifewith10;
		private string key_lifewith15;
		private string key_lifewith20;
		private string key_joint50;
		private string key_joint100;
		private string key_factor;
		private string key_lifeexp;

		/// <summary>
		/// key_mode is taken from ModePay and key_sex from ClientSex, where 0 is Male and 1 is
		/// Female.
		/// </summary>
		private string key_mode;
		private string key_sex;

		
		public AnnOptionCalc() : base()
		{
			Library.AssemblyInfo TheAssemblyInfo = new AssemblyInfo();

			// VNum is replaced by "1" below, so the assembly version is read but not reported;
			// RPath is the folder prefix for the debug file and the rate resources.
			this.VNum = TheAssemblyInfo.Version.ToString();
			this.Comment = TheAssemblyInfo.Description;
			this.RPath = TheAssemblyInfo.RPath;

			// Override the version number from the assembly...
			this.VNum = "1";
		}


		/// <summary>
		/// DataPerson supplies ClientSex, DataIn supplies the request fields, and DataOut receives
		/// the results, indexed per option for VALUES and VALID.
		/// </summary>
		public override void DoCalc(Library.Packet DataPerson, Library.Packet DataIn, Library.Packet DataOut, string Action)
		{
			// Static Data.
			//
			if (OptionTables.OptionIds == null)
			{
				// Capacity 20 with load factor .5; keys are AnnOption names and values are the
				// case numbers used by the VALID switch. The tables are static, so this block runs
				// only while OptionIds is still null.
				Hashtable Ids = new Hashtable(20, .5f);
				Ids.Add("Period", 0);
				Ids.Add("OptionD", 1);
				Ids.Add("LifeOnly", 2);
				Ids.Add("LifeWith5", 3);
				Ids.Add("LifeWith10", 4);
				Ids.Add("LifeWith15", 5);
				Ids.Add("LifeWith20", 6);
				Ids.Add("Joint50", 7);
				Ids.Add("Joint100", 8);
				OptionTables.OptionIds = Ids;

				if (OptionTables.OptionLookup == null)
				{
					// Same name-to-case mapping, read by the VALUES switch.
					Hashtable Lookup = new Hashtable(20, .5f);
					Lookup.Add("Period", 0);
					Lookup.Add("OptionD", 1);
					Lookup.Add("LifeOnly", 2);
					Lookup.Add("LifeWith5", 3);
					Lookup.Add("LifeWith10", 4);
					Lookup.Add("LifeWith15", 5);
					Lookup.Add("LifeWith20", 6);
					Lookup.Add("Joint50", 7);
					Lookup.Add("Joint100", 8);
					OptionTables.OptionLookup = Lookup;
				}
			}

			// A blank Action is thrown straight out of DoCalc, because this check comes before the
			// try block that sends errors to the debug log.
			if (Action.Trim().Length == 0)
			{
				throw new Exception("\"Action\" not valid");
			}

			if (Action.Trim().ToUpper() == "PREPDATAIN")
			{
				// Prep is read before DataIn.Reset; each branch below compares it after trimming
				// and upper-casing.
				string Prep = DataIn.GetString("Prep");
				bool Found = false;
				DataIn.Reset();

				if (Prep.Trim().ToUpper() == "LIFE")
				{
					DataIn["AnnOption"] = "LifeOnly";
					Found = true;
				}
				else if (Prep.Trim().ToUpper().StartsWith("LIFEWITH"))
				{
					try
					{
						// Parses the digits after the 8-character prefix, so "LifeWith10" gives
						// 10. Only 5, 10, 15 and 20 are accepted. A non-numeric suffix makes
						// Convert throw, the empty catch swallows that, and the request ends in
						// the unsupported-Prep exception.
						int PayPeriod = System.Convert.ToInt32(Prep.Trim().Substring(8));
						if ( PayPeriod == 5 || PayPeriod == 10 || PayPeriod == 15 || PayPeriod == 20 )
						{
							DataIn["AnnOption"] = "LifeWith" + PayPeriod.ToString();
							Found = true;
						}
					}
					catch { }
				}
				else if (Prep.Trim().ToUpper().StartsWith("CERTAIN"))
				{
					try
					{
						// The text after "Certain" is the period, so "Certain12" sets AnnOption to
						// "Period" and AnnPeriod to 12. Values outside 1..20 or unparsable text
						// leave Found false.
						int PayPeriod = System.Convert.ToInt32(Prep.Trim().Substring(7));
						if ( PayPeriod >= 1 && PayPeriod <= 20 )
						{
							DataIn["AnnOption"] = "Period";
							DataIn["AnnPeriod"] = PayPeriod;
							Found = true;
						}
					}
					catch { }
				}
				else if (Prep.Trim().ToUpper() == "JOINT50")
				{
					DataIn["AnnOption"] = "Joint50";
					Found = true;
				}
				else if (Prep.Trim().ToUpper() == "JOINT100")
				{
					DataIn["AnnOption"] = "Joint100";
					Found = true;
				}
				
				// PREPDATAIN runs outside the try block, so an unmatched Prep throws to the
				// caller.
				if (!Found)
				{
					throw new Exception("Prep request \"" + Prep + "\" not supported.");
				}
				// Copies the scalar option into slot 0 of the AnnOption array, which is the array
				// that VALUES and VALID loop over.
				DataIn["AnnOption", 0] = DataIn["AnnOption"];
				return;
			}

			DataOut.Reset();
			DataOut["Version"] = VNum;

			// A file path under RPath is built and echoed in DataOut only when Debug is true;
			// otherwise the Debug object gets an empty name.
			string DebugFile = string.Empty;
			if (DataIn.GetBoolean("Debug"))
			{
				DebugFile = RPath + "Debug.txt";
				DataOut["Debug"] = DebugFile;
			}
			TheDebug = new Library.Debug(DebugFile);

			// From here on, exceptions are caught below and passed to TheDebug.Exception instead
			// of reaching the caller. This covers unknown actions, bad inputs and failed rate
			// lookups.
			try
			{
				// Get Person information.
				//
				int ClientSex = DataPerson.GetInt32("ClientSex");
				string pStateCode = DataIn.GetString("PropStateCode").Trim().ToUpper();

				// Validate Contract form (type).
				//
				int Type = DataIn.GetInt32("Type");
				// PremiumTax labels 0 as single and any other value as flex, and the LifeWith and
				// Joint age tests tighten their limits for 1.
				if (Type < 0 || Type > 1) { throw new Exception("Invalid \"Type\""); }

				// Determine Premium/WD amounts.
				//
				decimal TaxStateIn = 0;
				decimal TaxStateOut = 0;
				// Fills state premium-tax percentages. A state that PremiumTax does not handle
				// leaves both at zero, and so does a later TaxMode other than 1 or 2.
				PremiumTax(pStateCode, Type, ref TaxStateIn, ref TaxStateOut);

				// Mode of payment.
				//
				int ModePay = DataIn.GetInt32("ModePay");
				if (ModePay < 0 || ModePay > 3) { throw new Exception("Invalid \"ModePay\""); }

				// 20080219: Must be set to Monthly.
				//
				if (ModePay != 3) { throw new Exception("\"ModePay\" must be set to Monthly"); }

				// Setting for Rates.
				//
				this.key_period = "Period";
				this.key_optiond = "OptionD";
				this.key_lifeonly = "LifeOnly";
				this.key_lifewith5 = "LifeWith5";
				this.key_lifewith10 = "LifeWith10";
				this.key_lifewith15 = "LifeWith15";
				this.key_lifewith20 = "LifeWith20";
				this.key_joint50 = "Joint50";
				this.key_joint100 = "Joint100";
				this.key_factor = "Factor";
				this.key_lifeexp = "LifeExp";

				string[] ModeTest = { "Annual", "SemiAnnual", "Quarterly", "Monthly" };
				// ModePay has already been limited to 3, so this is "Monthly" and every moded
				// table name ends in "Monthly".
				this.key_mode = ModeTest[ModePay];

				string[] SexTest = { "Male", "Female" };
				// A ClientSex outside 0..1 throws IndexOutOfRangeException here, which the outer
				// catch reports.
				this.key_sex = SexTest[ClientSex];
	
	
				if (Action.Trim().ToUpper() == "GETINFO")
				{
					// GETINFO returns fixed limits without loading any rates.
					DataOut["StateApproval"] = true;
					DataOut["AgeMin"] = 45;
					DataOut["AgeMax"] = 95;
					DataOut["PremSingleMin"] = 0;
					DataOut["PremSingleMax"] = 100000000;
				}
				else if (Action.Trim().ToUpper() == "FIND")
				{
					// Load rates.
					//
					LoadRates();
				}
				else if (Action.Trim().ToUpper() == "VALUES")
				{
					// Incoming amounts.
					//
					decimal GrossIn = decimal.Round(DataIn.GetDecimal("AnnPremium"), 2);
					decimal NetIn = decimal.Round(DataIn.GetDecimal("AnnCost"), 2);

					// Load rates.
					//
					LoadRates();

					decimal AnnGross = GrossIn;
					DataOut["AnnGross"] = AnnGross;

					// Tax.
					//
					decimal AnnTaxRate = 0;
					int TaxMode = DataIn.GetInt32("TaxMode");
					switch (TaxMode) 
					{
						case 1 :
							AnnTaxRate = TaxStateIn;
							break;
						case 2 :
							AnnTaxRate = TaxStateOut;
							break;
					}
					// Tax is a percentage of gross. For example, gross 10000.00 in CA with Type 0
					// and TaxMode 2 gives rate 2.35 and tax 235.00, so AnnNet is 9765.00.
					decimal AnnTaxAmount = decimal.Round((AnnGross * AnnTaxRate) / 100M, 2);
					DataOut["AnnTaxRate"] = AnnTaxRate;
					DataOut["AnnTaxAmount"] = AnnTaxAmount;

					// Load.
					// Not used yet, may never...
					//
					decimal AnnLoadRate = 0;
					decimal AnnLoadAmount = decimal.Round((AnnGross * AnnLoadRate) / 100, 2);
					DataOut["AnnLoadRate"] = AnnLoadRate;
					DataOut["AnnLoadAmount"] = AnnLoadAmount;

					// ACH Fee.
					// No fee that is added directly to premiums....
					//
					decimal AnnFee = 0;
					DataOut["AnnFee"] = AnnFee;

					// Net.
					//
					decimal AnnNet = AnnGross - AnnTaxAmount - AnnLoadAmount - AnnFee;
					DataOut["AnnNet"] = AnnNet;

					// Debug messages.
					//
					TheDebug.AppendText("\r\nCalculate...\r\n");
					TheDebug.AppendText("  Gross       = " + AnnGross.ToString() + "\r\n");
					TheDebug.AppendText("  Tax Rate    = " + AnnTaxRate.ToString() + "\r\n");
					TheDebug.AppendText("  Tax Amount  = " + AnnTaxAmount.ToString() + "\r\n");
					TheDebug.AppendText("  Load Rate   = " + AnnLoadRate.ToString() + "\r\n");
					TheDebug.AppendText("  Load Amount = " + AnnLoadAmount.ToString() + "\r\n");
					TheDebug.AppendText("  Net         = " + AnnNet.ToString() + "\r\n\r\n");

					// Array loop through the annuity options.
					//
					int NumOptions = 0;
					// Without an AnnOption array the loop runs zero times and no per-option fields
					// are written.
					if (DataIn.TestArray("AnnOption"))
					{
						NumOptions = DataIn.SizeArray("AnnOption");
					}
					for(int o=0; o<NumOptions; o++)
					{
						#region Annuity Option Calculations.
						decimal Factor = 0M;
						string AnnOption = DataIn.GetString("AnnOption", o);
						TheDebug.AppendText("  Option \"" + AnnOption.PadRight(16) + "\" - ");

						try
						{
							// A Hashtable lookup of a missing name returns null; that becomes -1
							// and falls to the default case.
							switch ((int?)OptionTables.OptionLookup[AnnOption] ?? -1)
							{
								case 0 :
									// Certain Period Only
									//
									int P_Period = DataIn.GetInt32("AnnPeriod");
									int P_ClientAge = DataIn.GetInt32("ClientAnnAge");

									int P_MaxPeriod = 20;

									TestPeriod(P_Period, P_MaxPeriod);

									// The certain-period table is indexed by the period length
									// rather than by age.
									Factor = TheRate.GetRate(key_period + key_mode, P_Period);

									break;
									
								case 1 :
									// Option D.
									//
									int OD_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestOptionD(Type, OD_ClientAge);

									int OD_LifeExp = 0;

									// A state-specific table such as "CA_OptionDFactorFemale"
									// takes precedence, and the generic table for the client's sex
									// is used otherwise. Life expectancy comes from the matching
									// LifeExp table and is truncated to int.
									if (TheRate.Exists(pStateCode + "_" + key_optiond + key_factor + key_sex))
									{
										Factor = TheRate.GetRate(pStateCode + "_" + key_optiond + key_factor + key_sex, OD_ClientAge);
										OD_LifeExp = (int) TheRate.GetRate(pStateCode + "_" + key_optiond + key_lifeexp + key_sex, OD_ClientAge);
									}
									else
									{
										Factor = TheRate.GetRate(key_optiond + key_factor + key_sex, OD_ClientAge);
										OD_LifeExp = (int) TheRate.GetRate(key_optiond + key_lifeexp + key_sex, OD_ClientAge);
									}
									// Written as one value, not per option index.
									DataOut["OptionDMonths"] = OD_LifeExp;
									break;
									
								case 2 :
									// Life Only.
									//
									int LO_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeOnly(Type, LO_ClientAge);
									Factor = TheRate.GetRate(key_lifeonly + key_mode, LO_ClientAge);
									break;
									
								case 3 :
									// Life With Five.
									//
									int LW5_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith5(Type, LW5_ClientAge);
									Factor = TheRate.GetRate(key_lifewith5 + key_mode, LW5_ClientAge);
									break;
									
								case 4 :
									// Life With Ten.
									//
									int LW10_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith10(Type, LW10_ClientAge);
									Factor = TheRate.GetRate(key_lifewith10 + key_mode, LW10_ClientAge);
									break;

								case 5 :
									// Life With Fifteen.
									//
									int LW15_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith15(Type, LW15_ClientAge);
									Factor = TheRate.GetRate(key_lifewith15 + key_mode, LW15_ClientAge);
									break;

								case 6 :
									// Life With Twenty.
									//
									int LW20_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith20(Type, LW20_ClientAge);
									Factor = TheRate.GetRate(key_lifewith20 + key_mode, LW20_ClientAge);
									break;

								case 7 :
									// Joint With 50% Survivor.
									//
									int J50_ClientAge = DataIn.GetInt32("ClientAnnAge");
									int J50_JointAge = DataIn.GetInt32("JointAnnAge");
									bool J50_Spouse = DataIn.GetBoolean("JointIsSpouse");

									TestJoint50(Type, J50_ClientAge, J50_JointAge, J50_Spouse);

									// The joint age is part of the table name and the client age
									// selects the row. For example, client 70 with joint 67 reads
									// "Joint50Age67Monthly" at 70.
									Factor = TheRate.GetRate(key_joint50 + "Age" + J50_JointAge.ToString() + key_mode, J50_ClientAge);
									break;

								case 8 :
									// Joint With 100% Survivor.
									//
									int J100_ClientAge = DataIn.GetInt32("ClientAnnAge");
									int J100_JointAge = DataIn.GetInt32("JointAnnAge");
									bool J100_Spouse = DataIn.GetBoolean("JointIsSpouse");

									TestJoint100(Type, J100_ClientAge, J100_JointAge, J100_Spouse);

									Factor = TheRate.GetRate(key_joint100 + "Age" + J100_JointAge.ToString() + key_mode, J100_ClientAge);
									break;

								default :
									throw new Exception("Unknown option");
							} // switch
						}
						catch (Exception e)
						{
							// Rethrows with the option name appended, and the outer catch logs it.
							// One failing option therefore ends VALUES, and later options get no
							// factor or payout.
							throw new Exception(e.Message + " for option \"" + AnnOption + "\"");
						}
						//
						// End - Annuity Option.
						#endregion

						DataOut["AnnFactor", o] = Factor;
						// The factor applies per 1000 of net, and the payout is truncated to cents
						// rather than rounded. For example, factor 6.237 on net 12345.67 gives
						// 76.99994; times 100 that is 7699.99, cut to 7699, so the payout is
						// 76.99.
						decimal Payout = ((int)(Factor * AnnNet * 0.001M * 100M)) / 100M;
						DataOut["AnnPayout", o] = Payout;
						TheDebug.AppendText("Factor = " + Factor.ToString() + ", Payout = " + Payout.ToString() + "\r\n");

					} // for o=0...
				} // VALUES
				else if (Action.Trim().ToUpper() == "PERIODLIMIT")
				{
					// Calculates the maximum AnnPeriod value for the client's issue age.
					// Will validate the amount... <= return 0.
					//
					LoadRates();

					int c_age = DataIn.GetInt32("ClientAnnAge");

					// The limit is written even when it is 0, meaning no certain period qualifies
					// at that age.
					int Limit = PeriodLimit(c_age);
					DataOut["Limit"] = Limit;
				} // PERIODLIMIT
				else if (Action.Trim().ToUpper() == "VALID")
				{
					TheDebug.AppendText("\r\nValid?\r\n");

					// Array loop through the annuity options.
					//
					int NumOptions = 0;
					if (DataIn.TestArray("AnnOption"))
					{
						NumOptions = DataIn.SizeArray("AnnOption");
					}
					for(int o=0; o<NumOptions; o++)
					{
						#region Annuity Option Validation.
						bool Valid = false;
						string AnnOption = DataIn.GetString("AnnOption", o);
						TheDebug.AppendText("  Option \"" + AnnOption.PadRight(16) + "\" - ");

						try
						{
							// VALID uses OptionIds and never loads rates, so it checks only option
							// names, periods and ages.
							switch ((int?)OptionTables.OptionIds[AnnOption] ?? -1)
							{
								case 0 :
									// Certain Period Only
									//
									int P_Period = DataIn.GetInt32("AnnPeriod");
									int P_ClientAge = DataIn.GetInt32("ClientAnnAge");

									int P_MaxPeriod = 20;

									TestPeriod(P_Period, P_MaxPeriod);

									break;
									
								case 1 :
									// Option D.
									//
									int OD_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestOptionD(Type, OD_ClientAge);
									break;
									
								case 2 :
									// Life Only.
									//
									int LO_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeOnly(Type, LO_ClientAge);
									break;
									
								case 3 :
									// Life With Five.
									//
									int LW5_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith5(Type, LW5_ClientAge);
									break;
									
								case 4 :
									// Life With Ten.
									//
									int LW10_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith10(Type, LW10_ClientAge);
									break;

								case 5 :
									// Life With Fifteen.
									//
									int LW15_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith15(Type, LW15_ClientAge);
									break;

								case 6 :
									// Life With Twenty.
									//
									int LW20_ClientAge = DataIn.GetInt32("ClientAnnAge");
									TestLifeWith20(Type, LW20_ClientAge);
									break;

								case 7 :
									// Joint With 50% Survivor.
									//
									int J50_ClientAge = DataIn.GetInt32("ClientAnnAge");
									int J50_JointAge = DataIn.GetInt32("JointAnnAge");
									bool J50_Spouse = DataIn.GetBoolean("JointIsSpouse");

									TestJoint50(Type, J50_ClientAge, J50_JointAge, J50_Spouse);

									break;

								case 8 :
									// Joint With 100% Survivor.
									//
									int J100_ClientAge = DataIn.GetInt32("ClientAnnAge");
									int J100_JointAge = DataIn.GetInt32("JointAnnAge");
									bool J100_Spouse = DataIn.GetBoolean("JointIsSpouse");

									TestJoint100(Type, J100_ClientAge, J100_JointAge, J100_Spouse);

									break;

								default :
									throw new Exception("Unknown option");
							} // switch
							// Reached only when this option's test did not throw.
							Valid = true;
							TheDebug.AppendText("true\r\n");
						}
						catch (Exception e)
						{
							// The failure is logged for this option and the loop goes on, unlike
							// in VALUES.
							TheDebug.AppendText("false {" + e.Message + "}\r\n");
						}
						//
						// End - Annuity Option.
						#endregion

						DataOut["AnnValid", o] = Valid;
					} // for o=0...
				} // VALID
				else
				{ 
					throw new Exception("Unknown action \"" + Action + "\"");
				}
			}
			catch (Exception e) 
			{
				// DoCalc returns normally after this, so the exception does not reach the caller.
				TheDebug.Exception(e.Message);
			}

			// Runs after success and after a caught exception alike.
			this.TheDebug.EndOfData();
		}


		/// <summary>
		/// Builds a new Rate on each call and merges two XML resources from RPath under the "Rate"
		/// element, so tables from both files are read through one object.
		/// </summary>
		private void LoadRates()
		{
			TheDebug.AppendText("\r\nLoad Rates...\r\n");

			// Load rates.
			//
			TheRate = new Rate();
			ResLoad TheRLoad = new ResLoad();
			TheRate.MarkupIn(TheRLoad.LoadString(RPath + "AnnOptionCalc.NETRes|AnnOptionRate.xml"), "Rate");
			TheRate.MarkupIn(TheRLoad.LoadString(RPath + "AnnOptionCalc.NETRes|OptionDRate.xml"), "Rate");
		}


		/// <summary>
		/// Ages under 10 get 20 and ages over 95 get 0, without reading any rates. Otherwise the
		/// result is the longest certain period, at most 20, whose period factor is not below the
		/// life-only factor at c_age, or 0 if none is.
		/// </summary>
		private int PeriodLimit(int c_age)
		{
			// Calculates the maximum AnnPeriod value for the client's issue age.
			// Will validate the amount... <= return 0.

			int Limit = 0;

			if (c_age < 10)
			{
				// Do not Have Life With rates for this.
				Limit = 20;
			}
			else if (c_age > 95)
			{
				// Rate tables end at 95.
				Limit = 0;
			}
			else
			{
				// Find limit.
				Limit = 20;
				// Each pass lowers Limit by one year until the period rate reaches the life-only
				// rate; the break stops Limit at 0.
				while (TheRate.GetRate(key_period + key_mode, Limit) < TheRate.GetRate(key_lifeonly + key_mode, c_age))
				{
					Limit--;
					if (Limit == 0) { break; }
				}
			}
			return Limit;
		}


		#region Validate - Private Methods.
		/// <summary>
		/// Each Test method signals failure only by throwing, with a message naming the bad field.
		/// </summary>
		private void TestPeriod(int period, int limit)
		{
			if (period < 1 || period > limit) { throw new Exception("Invalid \"AnnPeriod\""); }
		}
		private void TestOptionD(int type, int c_age)
		{
			int MinA = 45;
			int MaxA = 95;
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestLifeOnly(int type, int c_age)
		{
			int MinA = 10;
			int MaxA = 95;
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestLifeWith5(int type, int c_age)
		{
			int MinA = 10;
			int MaxA = 95;
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestLifeWith10(int type, int c_age)
		{
			int MinA = 10;
			int MaxA = 95;
			// For Type 1 the top age drops to 90 here; it is 83 for fifteen years and 77 for
			// twenty.
			if (type == 1) { MaxA = 90; }
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestLifeWith15(int type, int c_age)
		{
			int MinA = 10;
			int MaxA = 95;
			if (type == 1) { MaxA = 83; }
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestLifeWith20(int type, int c_age)
		{
			int MinA = 10;
			int MaxA = 95;
			if (type == 1) { MaxA = 77; }
			if (c_age < MinA || c_age > MaxA) { throw new Exception("Invalid client annuitization age"); }
		}
		private void TestJoint50(int type, int c_age, int j_age, bool spouse)
		{
			int MinC = 45;
			int MaxC = 95;
			if (c_age < MinC || c_age > MaxC) { throw new Exception("Invalid client annuitization age"); }

			int MinJ = 45;
			int MaxJ = 95;
			if (type == 1 && !spouse)
			{
				// For Type 1 with a non-spouse joint annuitant, the joint annuitant may be at most
				// 10 years younger than the client. Client 70 gives MinJ 60, while client 50 keeps
				// 45 because Math.Max takes the larger value.
				MinJ = Math.Max(MinJ, (c_age - 10));
			}
			if (j_age < MinJ || j_age > MaxJ) { throw new Exception("Invalid joint annuitization age"); }
		}
		private void TestJoint100(int type, int c_age, int j_age, bool spouse)
		{
			int MinC = 45;
			int MaxC = 95;
			if (c_age < MinC || c_age > MaxC) { throw new Exception("Invalid client annuitization age"); }

			int MinJ = 45;
			int MaxJ = 95;
			if (type == 1 && !spouse)
			{
				// Same rule as in TestJoint50.
				MinJ = Math.Max(MinJ, (c_age - 10));
			}
			if (j_age < MinJ || j_age > MaxJ) { throw new Exception("Invalid joint annuitization age"); }
		}
		#endregion


		/// <summary>
		/// Rates are percentages. tax_in and tax_out are assigned only for the listed codes, so for
		/// any other code the caller's zero values stay. The state code must arrive trimmed and
		/// upper-cased.
		/// </summary>
		private void PremiumTax(string state, int type, ref decimal tax_in, ref decimal tax_out)
		{
			switch (state)
			{
				case "CA":
					// California - Tax based on contract type.
					//

					if (type == 0)	// Single.
					{
						tax_out = 2.35M;
					}
					else	// Flex.
					{
						tax_out = 0.50M;
					}
					break;
				case "NV":
					// Nevada - Tax based on contract type.
					//
					if (type == 0)	// Single.
					{
						tax_out = 3.50M;
					}
					break;
				case "PR":
					// Puerto Rico.
					//
					tax_in = 1.00M;
					break;
				case "SD":
					// South Dakota - Tax based on contract type.
					//
					if (type == 0)	// Single.
					{
						tax_in = 1.25M;
					}
					break;
				case "VI":
					// Virgin Island.
					//
					tax_in = 5.00M;
					break;
				case "WV":
					// West Virginia.
					//
					tax_in = 1.00M;
					break;
				case "WY":
					// Wyoming - Tax based on contract type.
					//
					if (type == 0)
					{
						tax_in = 1.00M;
					}
					break;
			}
		}
	}
}
