/*
 * Runs AnnOptionCalc and RMDCalc by name through BaseCalcLoad, and the product's calculator
 * through ProdCalcLoad with the profile from _MPDA.xml. Each case compares its output packet
 * against figures worked out in the comments. The helpers build the packets: P from name and value
 * pairs, AnnIn and MPDAIn from fixed defaults. The last two tests use ProdProfile and Rate
 * directly, without any plug-in.
 */
using System;
using System.IO;
using System.Linq;
using Library;
using Xunit;

// The calculator plug-ins as their hosts run them: loaded by name from the install folder, with
// the data the build makes. Expected figures are worked by hand from the code's rules and the
// rate tables in the plug-ins' res folders.
public class CalcTests
{
    /// <summary>
    /// The install folder is found two levels above the test binaries. The trailing slash lets file
    /// and entry names be appended directly.
    /// </summary>
    static readonly string RPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../install/"));

    static Packet P(params object[] nameValue)
    {
        Packet p = new Packet();
        // The arguments must come in name and value pairs; an odd count throws at nameValue[i +
        // 1]. P() gives an empty packet.
        for (int i = 0; i < nameValue.Length; i += 2) p[(string)nameValue[i]] = nameValue[i + 1];
        return p;
    }

    static Packet Calc(string name, Packet person, Packet dataIn, string action)
    {
        Packet dataOut = new Packet();
        // Each call gets a new dataOut packet. dataIn goes in as passed, so an action such as
        // PrepDataIn can rewrite it, and callers read it back afterwards.
        BaseCalcLoad.Invoke(RPath, name, person, dataIn, dataOut, action);
        return dataOut;
    }

    // AnnOptionCalc's inputs for a monthly payout at age 70, joint annuitant 65.
    static Packet AnnIn(string state, int type, params string[] options)
    {
        // A premium of 10000 makes each tax amount 100 times its rate, as in 235.00 at 2.35.
        Packet p = P("PropStateCode", state, "Type", type, "ModePay", 3, "TaxMode", 2, "AnnPremium", 10000m,
            "ClientAnnAge", 70, "JointAnnAge", 65, "AnnPeriod", 10);
        // Options go into AnnOption in the given order. AnnPayout and AnnValid answer at the same
        // indexes.
        for (int i = 0; i < options.Length; i++) p["AnnOption", i] = options[i];
        return p;
    }

    [Fact]
    public void AnnOptionPrepDataInGivesWhatValuesReads()
    {
        // "Certain 12" is rewritten into option Period with AnnPeriod 12, and Prep is removed.
        Packet dataIn = P("Prep", "Certain 12");
        Calc("AnnOptionCalc", P(), dataIn, "PrepDataIn");
        Assert.Equal("Period", dataIn.GetString("AnnOption", 0));
        Assert.Equal(12, dataIn.GetInt32("AnnPeriod"));
        Assert.False(dataIn.TestValue("Prep"));
        // The prepared dataIn gets only the state, mode and premium it still needs before Values
        // runs.
        dataIn.Import(P("PropStateCode", "OH", "ModePay", 3, "AnnPremium", 10000m));
        // PeriodMonthly row 12 is 8.24: 8.24 x 10000 / 1000.
        Assert.Equal(82.40m, Calc("AnnOptionCalc", P("ClientSex", 0), dataIn, "Values").GetDecimal("AnnPayout", 0));
        // Without the space the Prep text is refused. An action of a single space is unknown and
        // also throws.
        Assert.Throws<Exception>(() => Calc("AnnOptionCalc", P(), P("Prep", "Certain25"), "PrepDataIn"));
        Assert.Throws<Exception>(() => Calc("AnnOptionCalc", P(), P(), " "));
    }

    [Fact]
    public void AnnOptionGetInfoAndFind()
    {
        Packet info = Calc("AnnOptionCalc", P("ClientSex", 0), P("ModePay", 3), "GetInfo");
        Assert.True(info.GetBoolean("StateApproval"));
        Assert.Equal(45, info.GetInt32("AgeMin"));
        Assert.Equal(95, info.GetInt32("AgeMax"));
        // Find returns a packet holding only Version.
        Assert.Equal(new[] { "Version" }, Calc("AnnOptionCalc", P("ClientSex", 0), P("ModePay", 3), "Find").ListValue());
    }

    [Fact]
    public void AnnOptionValuesTaxByStateAndTruncatedPayouts()
    {
        Packet o = Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("CA", 0, "LifeOnly", "Joint50", "OptionD"), "Values");
        // Out of 10000, tax 235.00 leaves 9765.00. Payouts are rated per 1000 of that net amount.
        Assert.Equal(2.35m, o.GetDecimal("AnnTaxRate"));
        Assert.Equal(235.00m, o.GetDecimal("AnnTaxAmount"));
        Assert.Equal(9765.00m, o.GetDecimal("AnnNet"));
        // LifeOnly 6.54 x 9.765 = 63.8631; Joint50 (joint 65) 6.05 x 9.765 = 59.07825, cut, not rounded.
        Assert.Equal(63.86m, o.GetDecimal("AnnPayout", 0));
        Assert.Equal(59.07m, o.GetDecimal("AnnPayout", 1));
        Assert.Equal(181, o.GetInt32("OptionDMonths"));
        // The tax rate depends on Type as well as on the state: type 1 in CA gives 0.50, not 2.35.
        Assert.Equal(0.50m, Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("CA", 1), "Values").GetDecimal("AnnTaxRate"));
        Assert.Equal(3.50m, Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("NV", 0), "Values").GetDecimal("AnnTaxRate"));
        // SD taxes in state only: TaxMode 2 asks for the out-of-state rate.
        Assert.Equal(0m, Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("SD", 0), "Values").GetDecimal("AnnTaxRate"));
        Packet sd = AnnIn("SD", 0);
        sd["TaxMode"] = 1;
        Assert.Equal(1.25m, Calc("AnnOptionCalc", P("ClientSex", 0), sd, "Values").GetDecimal("AnnTaxRate"));
    }

    [Fact]
    public void AnnOptionValidAgeLimitsAndPeriodLimit()
    {
        // Nine options are given, the last an unknown name, and each gets its own AnnValid.
        Packet dataIn = AnnIn("OH", 1, "LifeOnly", "LifeWith10", "LifeWith15", "LifeWith20", "Joint50", "Joint100", "OptionD", "Period", "Bogus");
        dataIn["ClientAnnAge"] = 85;
        dataIn["JointAnnAge"] = 74;
        Packet o = Calc("AnnOptionCalc", P("ClientSex", 0), dataIn, "Valid");
        // Type 1 at 85: life with 15 ends at 83, with 20 at 77; a joint annuitant not a spouse at least 75.
        Assert.Equal(new[] { true, true, false, false, false, false, true, true, false },
            new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }.Select(i => o.GetBoolean("AnnValid", i)));
        dataIn["JointIsSpouse"] = true;
        dataIn["ClientAnnAge"] = 44;
        dataIn["AnnPeriod"] = 21;
        o = Calc("AnnOptionCalc", P("ClientSex", 0), dataIn, "Valid");
        // At age 44 with a 21-year period, only the four life options pass.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false },
            new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }.Select(i => o.GetBoolean("AnnValid", i)));
        // Values stops at the first option refused, keeping the payouts before it.
        o = Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("OH", 1, "LifeOnly", "Bogus", "Period"), "Values");
        // Bogus at index 1 stops Values, so only the LifeOnly payout is left.
        Assert.Equal(1, o.SizeArray("AnnPayout"));
        // At 70 LifeOnly pays 6.54: Period 16 pays 6.53, less, and Period 15 6.87.
        Assert.Equal(15, Calc("AnnOptionCalc", P("ClientSex", 0), AnnIn("OH", 0), "PeriodLimit").GetInt32("Limit"));
        Packet young = AnnIn("OH", 0);
        young["ClientAnnAge"] = 9;
        // At age 9 the limit comes out at 20.
        Assert.Equal(20, Calc("AnnOptionCalc", P("ClientSex", 0), young, "PeriodLimit").GetInt32("Limit"));
    }

    [Fact]
    public void RMDFactorsAndAmounts()
    {
        Assert.Equal(22.9m, Calc("RMDCalc", P("ClientAge", 75), P(), "ULTFactor").GetDecimal("RMDFactor"));
        // Age 69 gives factor 0, and so an RMD of 0 further down.
        Assert.Equal(0m, Calc("RMDCalc", P("ClientAge", 69), P(), "ULTFactor").GetDecimal("RMDFactor"));
        Packet o = Calc("RMDCalc", P("ClientAge", 75), P(), "ULTFactorArray");
        // Without Recalc the factor drops by one each year: 22.9 at 75 becomes 20.9 at 77. With
        // Recalc, 77 is read from the table again, giving 21.2.
        Assert.Equal(20.9m, o.GetDecimal("RMDFactor", 77));
        Assert.Equal(0m, o.GetDecimal("RMDFactor", 115));
        Assert.Equal(21.2m, Calc("RMDCalc", P("ClientAge", 75), P("Recalc", true), "ULTFactorArray").GetDecimal("RMDFactor", 77));
        o = Calc("RMDCalc", P("ClientAge", 75), P("LumpSum", 100000m), "ULTAmount");
        // 100000 / 22.9 = 4366.812..., kept to the cent.
        Assert.Equal(4366.81m, o.GetDecimal("RMD"));
        Assert.Equal(0m, Calc("RMDCalc", P("ClientAge", 69), P("LumpSum", 100000m), "ULTAmount").GetDecimal("RMD"));
        // Values is not an RMDCalc action, so it throws.
        Assert.Throws<Exception>(() => Calc("RMDCalc", P(), P(), "Values"));
    }

    [Fact]
    public void RMDLifeExpectancies()
    {
        Assert.Equal(13.6m, Calc("RMDCalc", P("ClientAge", 75), P(), "SingleLife").GetDecimal("LifeExpectancy"));
        Assert.Equal(13.0m, Calc("RMDCalc", P("ClientAge", 75), P("Recalc", true), "SingleLifeArray").GetDecimal("LifeExpectancy", 76));
        // Without Recalc, 13.6 at 75 becomes 12.6 at 76. With Recalc the table gives 13.0.
        Assert.Equal(12.6m, Calc("RMDCalc", P("ClientAge", 75), P(), "SingleLifeArray").GetDecimal("LifeExpectancy", 76));
        // Column of the younger age, row of the older, in either order.
        Packet o = Calc("RMDCalc", P("ClientAge", 72), P("SpouseAge", 75), "JointLife");
        Assert.Equal(19.2m, o.GetDecimal("LifeExpectancy"));
        Assert.Equal(72, o.GetInt32("AgeMin"));
        // Both ages step up a year at a time, until the older one passes 115.
        o = Calc("RMDCalc", P("ClientAge", 72), P("SpouseAge", 75, "Recalc", true), "JointLifeArray");
        // At client age 73 the pair is 73 and 76, read again from the table because of Recalc.
        Assert.Equal(18.4m, o.GetDecimal("LifeExpectancy", 73));
        // At client age 113 the spouse is 116, past 115, so the value is 0.
        Assert.Equal(0m, o.GetDecimal("LifeExpectancy", 113));
        // Without Recalc, JointLife(75, 72) = 19.2 drops by one to 18.2 at 76.
        Assert.Equal(18.2m, Calc("RMDCalc", P("ClientAge", 75), P("SpouseAge", 72), "JointLifeArray").GetDecimal("LifeExpectancy", 76));
    }

    // The product profile as FormMPDA loads it, rooted at the product.
    static ProdProfile Profile()
    {
        ProdProfile p = new ProdProfile();
        // Setting Root makes keys such as ObjCalc resolve under Product(MPDA).
        p.MarkupIn(new ResLoad().LoadString(RPath + "Product.NETRes|_MPDA.xml"), "Profile");
        p.Root = "Product(MPDA)";
        return p;
    }

    static Packet MPDA(Packet dataIn, string action, int age = 60, int sex = 0)
    {
        Packet dataOut = new Packet();
        // Profile() loads a fresh copy each time it is called: one copy gives the plug-in name,
        // the other is handed to the plug-in.
        ProdCalcLoad.Invoke(RPath, Profile().GetString("ObjCalc"), Profile(), P("ClientAge", age, "ClientSex", sex), dataIn, dataOut, action);
        return dataOut;
    }

    static Packet MPDAIn(string state, decimal premium, int age = 60)
    {
        Packet p = P("PropStateCode", state, "Type", 0);
        // MP is indexed by age, so the premium falls in the issue year.
        p["MP", age] = premium;
        return p;
    }

    [Fact]
    public void MPDAValuesProjectYearByYear()
    {
        // OH: no premium tax; 3% guaranteed, 4% illustrated less .25 in each of years 3 to 6;
        // surrender charges 7, 6, ... 1; from year 2, 10% of the year's starting value is free.
        Packet dataIn = MPDAIn("OH", 100000m);
        dataIn["ClientAnnAge"] = 70;
        dataIn["AnnOption", 0] = "LifeOnly";
        Packet o = MPDA(dataIn, "Values");
        // Year one: 100000 x 1.03 = 103000, and with no free amount yet, 103000 x 0.93 = 95790.
        Assert.Equal(103000.00m, o.GetDecimal("GAV", 60));
        Assert.Equal(95790.00m, o.GetDecimal("GSV", 60));
        // 10609.00 free + (106090 - 10609) x 0.94
        Assert.Equal(100342.60m, o.GetDecimal("GSV", 61));
        Assert.Equal(106090.00m, o.GetDecimal("GAV", 61));
        Assert.Equal(3.75m, o.GetDecimal("IR", 62));
        // Year three: 100000 x 1.04 x 1.04 x 1.0375 = 112216.
        Assert.Equal(112216.00m, o.GetDecimal("IAV", 62));
        // At 65, year six, the rate is 4 less 4 x 0.25 = 3.00.
        Assert.Equal(3.00m, o.GetDecimal("IR", 65));
        // 100000 x 1.03^10 = 134391.64 at the end of year ten.
        Assert.Equal(134391.64m, o.GetDecimal("GAVB", 69));
        Assert.Equal(100, o.GetInt32("GLapse"));
        Assert.Equal("TotalPaid,AccountValue", o.GetString("GraphList"));
        // Annuitized at 70 through AnnOptionCalc: LifeOnly 6.54 per 1000 of 134391.64.
        Assert.Equal(878.92m, o.GetDecimal("GAnnPayout", 0));
    }

    [Fact]
    public void MPDAPremiumTaxAndWithdrawals()
    {
        // SD taxes premiums 1.25% in state: 100000 x 0.9875 x 1.03; the value with bonus uses the gross.
        Packet o = MPDA(MPDAIn("SD", 100000m), "Values");
        Assert.Equal(101712.50m, o.GetDecimal("GAV", 60));
        Assert.Equal(103000.00m, o.GetDecimal("GAVB", 60));
        // 101712.50 x 0.93 = 94592.625, rounded to even.
        Assert.Equal(94592.62m, o.GetDecimal("GSV", 60));
        // CA taxes out of state: 2.00 here, 2.35 on the annuitization in AnnOptionCalc.
        o = MPDA(MPDAIn("CA", 100000m), "Values");
        Assert.Equal(2.00m, o.GetDecimal("TaxOut"));
        Assert.Equal(2.35m, o.GetDecimal("GAnnTaxRate"));
        // An amount withdrawal is held to the free 10% of the year's starting value, 106090.
        Packet dataIn = MPDAIn("OH", 100000m);
        dataIn["MW", 62] = 20000m;
        Assert.Equal(10609.00m, MPDA(dataIn, "Values").GetDecimal("GW", 62));
        // RMD from 70: the start value 100000 x 1.03^2 over the factor 27.4.
        dataIn = MPDAIn("OH", 100000m, 68);
        dataIn["Type"] = 1;
        dataIn["WithType"] = "RMD";
        dataIn["ModeWith"] = 3;
        // The value -1 in each year's MW has the plug-in work out the withdrawal, here as an RMD.
        for (int a = 68; a < 100; a++) dataIn["MW", a] = -1;
        o = MPDA(dataIn, "Values", 68);
        // At 69 no RMD is due yet, so the withdrawal is 0.
        Assert.Equal(0m, o.GetDecimal("GW", 69));
        Assert.Equal(3871.90m, o.GetDecimal("GW", 70));
        Assert.Equal("TotalIncome", o.GetString("GraphList"));
    }

    [Fact]
    public void MPDAFindReachesItsTarget()
    {
        Packet dataIn = MPDAIn("OH", 10000m);
        dataIn.Import(P("FindType", 0, "FindBasis", 0, "TargType", 0, "TargAge", 69, "TargAmount", 150000m));
        // 150000 / 1.03^10 = 111614.09; the search ends within a cent or two.
        Assert.Equal(111614.10m, MPDA(dataIn, "Find").GetDecimal("Premium"));
        // The -1 premiums at 60 and 61 are the ones Find solves for, and both come back equal.
        dataIn = MPDAIn("OH", -1m);
        dataIn["MP", 61] = -1;
        dataIn.Import(P("FindType", 1, "FindBasis", 1, "TargType", 1, "TargAge", 64, "TargAmount", 50000m));
        Packet o = MPDA(dataIn, "Find");
        // 50000 / (1.04 x 1.04 x 1.0375 x 1.035 x 1.0325 + 1.04 x 1.0375 x 1.035 x 1.0325)
        Assert.Equal(21256.30m, o.GetDecimal("MP", 60));
        Assert.Equal(21256.30m, o.GetDecimal("MP", 61));
    }

    [Fact]
    public void MPDAGetInfoAndRefusals()
    {
        // TX is not approved, and age 90 is above the maximum of 85.
        Packet o = MPDA(MPDAIn("TX", 0m, 90), "GetInfo", 90);
        Assert.False(o.GetBoolean("StateApproval"));
        Assert.Equal(85, o.GetInt32("AgeMax"));
        Assert.Equal(10000m, o.GetDecimal("PremSingleMin"));
        Assert.Equal(1000m, o.GetDecimal("PremFlexMin"));
        Assert.Equal(4.00m, o.GetDecimal("IRate"));
        Assert.Contains("from 10000 to 1000000", Assert.Throws<Exception>(() => MPDA(MPDAIn("OH", 5000m), "Values")).Message);
        Assert.Contains("not available in state", Assert.Throws<Exception>(() => MPDA(MPDAIn("TX", 100000m), "Values")).Message);
        Assert.Contains("not available at age", Assert.Throws<Exception>(() => MPDA(MPDAIn("OH", 100000m, 86), "Values", 86)).Message);
        Assert.Contains("No initial premium", Assert.Throws<Exception>(() => MPDA(MPDAIn("OH", 0m), "Values")).Message);
        Packet late = MPDAIn("OH", 100000m);
        late["MP", 65] = 5000m;
        // A premium at 65 falls in year six, outside the first five years.
        Assert.Contains("first 5 years", Assert.Throws<Exception>(() => MPDA(late, "Values")).Message);
        Assert.Throws<Exception>(() => MPDA(MPDAIn("OH", 100000m), ""));
        // An empty action throws, and so does a ClientSex of 2.
        Assert.Throws<Exception>(() => MPDA(MPDAIn("OH", 100000m), "Values", 60, 2));
        // Withdrawal modes run from 0 (annually) to 3 (monthly); a target age is a projected year.
        Packet mode = MPDAIn("OH", 100000m);
        mode["ModeWith"] = 4;
        mode["MW", 62] = 5000m;
        Assert.Contains("Invalid \"ModeWith\"", Assert.Throws<Exception>(() => MPDA(mode, "Values")).Message);
        Packet expiry = MPDAIn("OH", 100000m);
        expiry.Import(P("FindType", 0, "FindBasis", 0, "TargType", 0, "TargAge", 100, "TargAmount", 150000m));
        // With issue at 60, a target age of 100 is outside the projected years.
        Assert.Contains("must be from 60 to 99", Assert.Throws<Exception>(() => MPDA(expiry, "Find")).Message);
    }

    [Fact]
    public void ProfileKeysAreRelativeToRootAndRecordsCanBeDropped()
    {
        ProdProfile p = new ProdProfile();
        p.MarkupIn("<Profile><Record Name=\"Product(A)\"><Value Name=\"Index\" Type=\"String\">A</Value>"
            + "<Value Name=\"DateOn\" Type=\"DateTime\">2020-01-01 00:00:00</Value><Record Name=\"State()\">"
            + "<Value Name=\"OH\" Type=\"Int32\">1</Value></Record></Record></Profile>", "Profile");
        p.MarkupIn("<Profile><Record Name=\"Product(B)\"><Value Name=\"Index\" Type=\"String\">B</Value></Record></Profile>", "Profile");
        // The two MarkupIn calls merge their records in the order loaded.
        Assert.Equal(new[] { "Product(A)", "Product(B)" }, p.ListRecord(""));
        Assert.Equal("B", p.GetString("Product(B).Index"));
        p.Root = "Product(A)";
        // GetData returns the value typed, here as a DateTime.
        Assert.Equal(new DateTime(2020, 1, 1), p.GetData("DateOn"));
        Assert.Equal(1, p.GetInt32("State().OH"));
        // A record is tested through its Root key. Under Root, ListRecord("") lists only the child
        // records.
        Assert.True(p.Exists("State().Root"));
        Assert.Equal(new[] { "State()" }, p.ListRecord(""));
        // Missing keys read as defaults: an empty string, 0 and null.
        Assert.Equal("", p.GetString("Name"));
        Assert.Equal(0m, p.GetDecimal("State().TX"));
        Assert.Null(p.GetData("DateOff"));
        p.Root = "";
        // Dropping a record also removes the records under it.
        p.DropRecord("Product(A)");
        Assert.Equal(new[] { "Product(B)" }, p.ListRecord(""));
        Assert.False(p.Exists("Product(A).State().Root"));
    }

    [Fact]
    public void RateTablesAddUpAndRowsNeverSetReadZero()
    {
        Rate r = new Rate();
        // The values fill consecutive rows from Row, so row 10 is 1.5 and row 11 is 2.5.
        r.MarkupIn("<Rate><Table Name=\"A\" Row=\"10\">1.5 2.5</Table></Rate>", "Rate");
        r.MarkupIn("<Rate><Table Name=\"B\" Row=\"0\">7</Table></Rate>", "Rate");
        Assert.Equal(2.5m, r.GetRate("A", 11));
        Assert.Equal(7m, r["B", 0]);
        // Row 12 was never set and reads 0. The indexer reads rows the same way GetRate does.
        Assert.Equal(0m, r.GetRate("A", 12));
        Assert.False(r.Exists("C"));
    }
}
