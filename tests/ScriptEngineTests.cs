/*
 * Checks how the script engine parses and dispatches, using a registered Probe command. Probe
 * reads its six words through the base class's typed getters and writes one variable back. Each
 * test can then compare what the engine handed over with what the script text said. Errors from
 * parsing, from an unknown command or from the command itself end Process with an exception
 * carrying their message.
 */
using System;
using System.Collections;
using Library;
using Xunit;

public class ScriptEngineTests
{
    // Reads its words the way FormMain's commands do and keeps what it read.
    class Probe : ScriptCommand
    {
        public ArrayList Seen = new ArrayList();
        public override string Keyword { get { return "Probe"; } }
        public override object Process(Packet bank, ArrayList words)
        {
            // The count is checked first, so a wrong call fails with this message before any word
            // is read.
            if (words.Count != 6) throw new Exception("Wrong number of parameters");
            Seen.Add(GetString((TextParseWord)words[0], bank));
            Seen.Add(GetDateTime((TextParseWord)words[1], bank));
            Seen.Add(GetDateTime((TextParseWord)words[2], bank));
            Seen.Add(GetInt64((TextParseWord)words[3], bank));
            Seen.Add(GetBoolean((TextParseWord)words[4], bank));
            // The last word must be a bare name, and SetVariable stores "set" under it in the
            // bank.
            SetVariable((TextParseWord)words[5], bank, "set");
            return null;
        }
    }

    static object Run(string script, Packet bank, Probe probe)
    {
        ScriptEngine engine = new ScriptEngine();
        engine.Command(probe);
        return engine.Process(script, bank);
    }

    [Fact]
    public void WordsOfBothDateFormsAndVariablesAreRead()
    {
        DateTime when = new DateTime(2026, 3, 4, 15, 6, 7);
        Packet bank = new Packet();
        bank["Flag"] = true;
        Probe probe = new Probe();
        // Inside the double-quoted string, \\ becomes one backslash and \" a quote. The two
        // single-quoted dates use the fixed yyyy-MM-dd HH:mm:ss form and the current culture's
        // general form. Flag is looked up in the bank, and the line breaks and spaces around the
        // line are passed over.
        string script = "\r\n  Probe \"sub\\\\a \\\"b\\\".dll\" '2026-03-04 15:06:07' '" + when.ToString("G") + "' -439041101 Flag Out\r\n";
        Assert.Null(Run(script, bank, probe));
        Assert.Equal(new object[] { "sub\\a \"b\".dll", when, when, -439041101L, true }, probe.Seen.ToArray());
        Assert.Equal("set", bank["Out"]);
    }

    [Fact]
    public void ReturnEndsTheScriptWithItsValue()
    {
        Packet bank = new Packet();
        bank["App"] = "FormMPDA.exe";
        Probe probe = new Probe();
        // Return App yields the bank value of App and stops, so the Probe line after it never
        // runs.
        Assert.Equal("FormMPDA.exe", Run("Return App\nProbe \"x\"", bank, probe));
        Assert.Empty(probe.Seen);
    }

    [Theory]
    [InlineData("Probe \"a\" 1", "Wrong number of parameters")]
    [InlineData("Probe \"a\" '2026-01-01 00:00:00' '2026-01-01 00:00:00' 1 Missing Out", "Variable \"Missing\" not set")]
    [InlineData("Probe \"a\" '2026-01-01 00:00:00' '2026-01-01 00:00:00' 1 1 \"Out\"", "Variable name expected, found \"Out\"")]
    [InlineData("Probe \"a", "Unterminated string in \"Probe \"a\"")]
    [InlineData("FileUpdate \"a\"", "Unknown command \"FileUpdate\"")]
    public void FaultsEndTheRunWithTheirMessage(string script, string message)
    {
        // Each case ends Process with an exception whose message must match exactly.
        Exception x = Assert.Throws<Exception>(() => Run(script, new Packet(), new Probe()));
        Assert.Equal(message, x.Message);
    }
}
