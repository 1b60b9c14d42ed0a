using System;
using System.Collections;
using System.Xml;

namespace Library
{
    public delegate void CallbackStatus(string text);
    public delegate XmlDocument CallbackService(string the_gate, string the_key, string the_service, string the_command, string parameters);
    public delegate ScriptEngine CallbackEngine(string the_gate, string the_key, string build_name, string build_path, string build_data, CallbackStatus do_status, CallbackService do_service, CallbackEngine get_engine);

    /// <summary>
    /// Runs an update script: one statement a line, a command keyword and its words (see
    /// TextParseWord). Variables live in the bank. A command that returns a value ends the script
    /// with it; "Return word" is that statement, so a script can name the program to start.
    /// A command's exception ends the run and reaches the caller.
    /// </summary>
    public class ScriptEngine
    {
        Hashtable Commands;

        public ScriptEngine()
        {
            Commands = new Hashtable(StringComparer.OrdinalIgnoreCase);
            Command(new ScriptReturn());
        }

        public void Command(ScriptCommand cmd)
        {
            Commands[cmd.Keyword] = cmd;
        }

        public object Process(string script, Packet bank)
        {
            foreach (string line in script.Split('\n'))
            {
                ArrayList words = TextParseWord.Parse(line);
                if (words.Count == 0) continue;
                TextParseWord first = (TextParseWord)words[0];
                words.RemoveAt(0);
                ScriptCommand cmd = first.Kind == 'a' ? (ScriptCommand)Commands[first.Text] : null;
                if (cmd == null) throw new Exception("Unknown command \"" + first.Text + "\"");
                object result = cmd.Process(bank, words);
                if (result != null) return result;
            }
            return null;
        }

        class ScriptReturn : ScriptCommand
        {
            public override string Keyword
            {
                get { return "Return"; }
            }

            public override object Process(Packet bank, ArrayList words)
            {
                if (words.Count != 1) throw new Exception("Wrong number of parameters");
                return GetObject((TextParseWord)words[0], bank);
            }
        }
    }
}
