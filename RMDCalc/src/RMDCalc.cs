/*
 * Looks up age-based factors from Rate tables for a uniform lifetime table, single life expectancy
 * and joint last-survivor expectancy, either for one age or as a series from the starting age
 * through 115, and derives an RMD amount from a lump sum. DoCalc picks a branch from the trimmed,
 * upper-cased Action, reads ages and options from DataPerson and DataIn, loads the needed table
 * into a fresh Rate, and writes results to DataOut. The uniform table is filled in code, while the
 * single and joint tables come from XML entries inside a resource file under RPath. DoCalc sets
 * the key fields before any loader runs, because Load_Rate_ULT depends on key_ult.
 */
using System;
using Library;

namespace RMDCalc
   {
   public class RMDCalc : BaseCalc
      {
      // Crucial Paths/Values
      Debug MyDebug;
      /// <summary>
      /// Replaced on every DoCalc call, so tables loaded in one call do not carry into the next.
      /// </summary>
      Rate MyRate;
      String key_ult;
      String key_single;
      String key_joint;

      public RMDCalc()
         {

         AssemblyInfo Info = new AssemblyInfo();
         this.VNum = Info.Version.ToString();
         this.Comment = Info.Description;
         this.RPath = Info.RPath;
         // This overwrites the assembly version read above, so DoCalc always writes "1" as the
         // Version output.
         this.VNum = "1";
         }

      /// <summary>
      /// DataOut is reset first, so it holds only this call's results. Any exception is logged to
      /// the debug recorder, if it is recording, and then passed on to the caller.
      /// </summary>
      override public void DoCalc(Packet DataPerson,Packet DataIn, Packet DataOut, string Action)
         {
         DataOut.Reset();
         DataOut["Version"]= VNum;
         string DebugPath=string.Empty;

         // Initialize debug, if requested
         if (DataIn.GetBoolean("Debug"))
            {
            // A debug file path is built only for the VALUES action; every other action gives
            // Debug an empty path.
            switch (Action.Trim().ToUpper())
               {
               case "VALUES":
                  DebugPath=RPath+"Debug.txt";
                  break;
               }
            }
         MyDebug=new Debug(DebugPath);
         MyRate=new Rate();

         key_ult="UniformLifetimeTable";
         key_single="SingleLifeExpectancy";
         key_joint="JointLastSurvivor";

         try
            {
            switch (Action.Trim().ToUpper())
               {
               case "ULTFACTOR":
                  {
                  int Age=DataPerson.GetInt32("ClientAge");
                  // Every age is clamped to 0..115, the range the tables use, so 120 becomes 115
                  // and -3 becomes 0.
                  Age=Math.Max(0,Math.Min(115,Age));
                  Load_Rate_ULT();
                  decimal Factor=MyRate[key_ult,Age];
                  DataOut["RMDFactor"]=Factor;
                  }
                  break;
               case "ULTFACTORARRAY":
                  {
                  int BegAge=DataPerson.GetInt32("ClientAge");
                  BegAge=Math.Max(0,Math.Min(115,BegAge));
                  bool Recalc=DataIn.GetBoolean("Recalc");
                  Load_Rate_ULT();
                  // With Recalc the real table value is read for each later age. Without it, the
                  // starting factor is lowered by one per year.
                  if (Recalc)
                     {
                     for (int Age=BegAge;Age<=115;Age++)
                        {
                        DataOut["RMDFactor",Age]=MyRate[key_ult,Age];
                        }
                     }
                  else
                     {
                     decimal Factor=MyRate[key_ult,BegAge];
                     for (int Age=BegAge;Age<=115;Age++)
                        {
                        DataOut["RMDFactor",Age]=Factor;
                        // Floored at zero. From age 72 (25.6) this gives 25.6, 24.6, 23.6 and so
                        // on, ending at 0 from age 98 onward.
                        Factor=Math.Max(0.0M,Factor-1.0M);
                        }
                     }
                  }
                  break;
               case "ULTAMOUNT":
                  {
                  int BegAge=DataPerson.GetInt32("ClientAge");
                  BegAge=Math.Max(0,Math.Min(115,BegAge));
                  decimal LumpSum=DataIn.GetDecimal("LumpSum");
                  decimal RMD=0.0M;
                  decimal Factor=0.0M;
                  // Below 70 the uniform table has no loaded value, so the factor and the RMD both
                  // stay 0.
                  if (BegAge>69)
                     {
                     Load_Rate_ULT();
                     Factor=MyRate[key_ult,BegAge];
                     // A zero factor is skipped so the division cannot fail.
                     if (Factor > 0.0M)
                        {
                        // Rounded to cents with decimal.Round's default banker's rounding. For
                        // example, at age 75 a lump sum of 100000 / 22.9 gives 4366.81.
                        RMD=decimal.Round(LumpSum / Factor,2);
                        }
                     }
                  DataOut["RMDFactor"]=Factor;
                  DataOut["RMD"]=RMD;
                  }
                  break;
               case "SINGLELIFE":
                  {
                  int Age=DataPerson.GetInt32("ClientAge");
                  Age=Math.Max(0,Math.Min(115,Age));
                  Load_Rate_Single();
                  decimal Res=MyRate[key_single,Age];
                  DataOut["LifeExpectancy"]=Res;
                  }
                  break;
               case "SINGLELIFEARRAY":
                  {
                  int BegAge=DataPerson.GetInt32("ClientAge");
                  BegAge=Math.Max(0,Math.Min(115,BegAge));
                  bool Recalc=DataIn.GetBoolean("Recalc");
                  Load_Rate_Single();
                  if (Recalc)
                     {
                     for (int Age=BegAge;Age<=115;Age++)
                        {
                        DataOut["LifeExpectancy",Age]=MyRate[key_single,Age];
                        }
                     }
                  else
                     {
                     decimal Factor=MyRate[key_single,BegAge];
                     for (int Age=BegAge;Age<=115;Age++)
                         {
                        DataOut["LifeExpectancy",Age]=Factor;
                        Factor=Math.Max(0.0M,Factor-1.0M);
                        }
                     }
                  }
                  break;
               case "JOINTLIFE":
                  {
                  int ClientAge=DataPerson.GetInt32("ClientAge");
                  ClientAge=Math.Max(0,Math.Min(115,ClientAge));
                  int SpouseAge=DataIn.GetInt32("SpouseAge");
                  SpouseAge=Math.Max(0,Math.Min(115,SpouseAge));
                  // The joint table has one column per younger age, and within it one row per
                  // older age, so the order of the two ages does not matter.
                  int AgeMin=Math.Min(ClientAge,SpouseAge);
                  int AgeMax=Math.Max(ClientAge,SpouseAge);
                  DataOut["AgeMin"]=AgeMin;
                  DataOut["AgeMax"]=AgeMax;
                  Load_Rate_Joint();
                  // For ages 68 and 72 the lookup is column "JointLastSurvivor_068", row 72.
                  string Column=key_joint+"_"+AgeMin.ToString().PadLeft(3,'0');
                  decimal Res=MyRate[Column,AgeMax];
                  DataOut["LifeExpectancy"]=Res;
                  }
                  break;
               case "JOINTLIFEARRAY":
                  {
                  int ClientAge=DataPerson.GetInt32("ClientAge");
                  ClientAge=Math.Max(0,Math.Min(115,ClientAge));
                  int SpouseAge=DataIn.GetInt32("SpouseAge");
                  SpouseAge=Math.Max(0,Math.Min(115,SpouseAge));
                  bool Recalc=DataIn.GetBoolean("Recalc");
                  int AgeMin=Math.Min(ClientAge,SpouseAge);
                  int AgeMax=Math.Max(ClientAge,SpouseAge);
                  DataOut["AgeMin"]=AgeMin;
                  DataOut["AgeMax"]=AgeMax;
                  Load_Rate_Joint();
                  if (Recalc)
                     {
                     // Both ages move up together by one each year, so each step reads the next
                     // column and the next row. For a client aged 68 with a spouse aged 72, the
                     // rows run 72..119 over outputs 68..115, and the last four are past the
                     // table, so they stay 0.
                     for (int BegAge=ClientAge;BegAge<=115;BegAge++)
                        {
                        decimal Res=0.0M;
                        if (AgeMax<=115)
                           {
                           Res=MyRate[key_joint+"_"+AgeMin.ToString().PadLeft(3,'0'),AgeMax];
                           }
                        DataOut["LifeExpectancy",BegAge]=Res;
                        ++AgeMin;
                        ++AgeMax;
                        }
                     }
                  else
                     {
                     // Without Recalc, the first joint value is reused and lowered by one per
                     // year, floored at zero, as in the other array actions.
                     decimal Res=MyRate[key_joint+"_"+AgeMin.ToString().PadLeft(3,'0'),AgeMax];
                     for (int BegAge=ClientAge;BegAge<=115;BegAge++)
                        {
                        DataOut["LifeExpectancy",BegAge]=Res;
                        Res=Math.Max(0.0M,Res-1.0M);
                        }
                     }
                  }
                  break;
               default:
                  // This is caught below, logged if debug is recording, and rethrown.
                  throw new Exception("Unknown action \"" + Action + "\"");
               }
            }
         catch (Exception e)
            {
            if (MyDebug.IsRecording)
               {
               MyDebug.Exception(e.Message);
               }
            // A bare throw keeps the original stack trace for the caller.
            throw;
            }

         // Reached only after a successful calculation; on failure the catch block records the
         // exception instead.
         if (MyDebug.IsRecording)
            {
            MyDebug.EndOfData();
            }
         }

      /// <summary>
      /// Builds the uniform column for ages 0..115 but gives values only for 70..115. Each value
      /// drops as age rises, so the per-year decrement in the array branches stays close to the
      /// table.
      /// </summary>
      void Load_Rate_ULT()
         {
         MyRate.MakeColumn(key_ult,0,115);
         MyRate[key_ult,70]=27.4M;
         MyRate[key_ult,71]=26.5M;
         MyRate[key_ult,72]=25.6M;
         MyRate[key_ult,73]=24.7M;
         MyRate[key_ult,74]=23.8M;
         MyRate[key_ult,75]=22.9M;
         MyRate[key_ult,76]=22.0M;
         MyRate[key_ult,77]=21.2M;
         MyRate[key_ult,78]=20.3M;
         MyRate[key_ult,79]=19.5M;
         MyRate[key_ult,80]=18.7M;
         MyRate[key_ult,81]=17.9M;
         MyRate[key_ult,82]=17.1M;
         MyRate[key_ult,83]=16.3M;
         MyRate[key_ult,84]=15.5M;
         MyRate[key_ult,85]=14.8M;
         MyRate[key_ult,86]=14.1M;
         MyRate[key_ult,87]=13.4M;
         MyRate[key_ult,88]=12.7M;
         MyRate[key_ult,89]=12.0M;
         MyRate[key_ult,90]=11.4M;
         MyRate[key_ult,91]=10.8M;
         MyRate[key_ult,92]=10.2M;
         MyRate[key_ult,93]=9.6M;
         MyRate[key_ult,94]=9.1M;
         MyRate[key_ult,95]=8.6M;
         MyRate[key_ult,96]=8.1M;
         MyRate[key_ult,97]=7.6M;
         MyRate[key_ult,98]=7.1M;
         MyRate[key_ult,99]=6.7M;
         MyRate[key_ult,100]=6.3M;
         MyRate[key_ult,101]=5.9M;
         MyRate[key_ult,102]=5.5M;
         MyRate[key_ult,103]=5.2M;
         MyRate[key_ult,104]=4.9M;
         MyRate[key_ult,105]=4.5M;
         MyRate[key_ult,106]=4.2M;
         MyRate[key_ult,107]=3.9M;
         MyRate[key_ult,108]=3.7M;
         MyRate[key_ult,109]=3.4M;
         MyRate[key_ult,110]=3.1M;
         MyRate[key_ult,111]=2.9M;
         MyRate[key_ult,112]=2.6M;
         MyRate[key_ult,113]=2.4M;
         MyRate[key_ult,114]=2.1M;
         MyRate[key_ult,115]=1.9M;
         }

      void Load_Rate_Single()
         {
         // Both the single and the joint tables are read from this one resource file in RPath. If
         // it is missing, the call fails with an exception that names the path.
         string ResPath=this.RPath + "RMDCalc.NETRes";
         if (System.IO.File.Exists(ResPath))
            {
            ResLoad RL=new ResLoad();
            // The part after "|" selects the XML entry inside the resource file. It is merged into
            // MyRate under the "Rate" markup, and the branches then read the columns it supplies.
            this.MyRate.MarkupIn(RL.LoadString(ResPath + "|SingleLifeExpectancy.xml"),"Rate");
            }
         else
            {
            throw new Exception("File \"" + ResPath + "\" not found.");
            }
         }

      void Load_Rate_Joint()
         {
         string ResPath=this.RPath + "RMDCalc.NETRes";
         if (System.IO.File.Exists(ResPath))
            {
            ResLoad RL=new ResLoad();
            // The merged columns are expected to be named key_joint plus a three-digit younger
            // age, which is the format the JOINTLIFE branches build.
            this.MyRate.MarkupIn(RL.LoadString(ResPath + "|JointLastSurvivor.xml"),"Rate");
            }
         else
            {
            throw new Exception("File \"" + ResPath + "\" not found.");
            }
         }

      }
   }
