using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Library;

namespace Library {
	// An RTF document read into paragraphs, whose $ tokens are substituted and laid out onto a Canvas.
	// A paragraph "$IF $Token", "$ELSE" or "$ENDIF" opens, turns or closes a section that is kept when
	// $Token was given to SubToken; a paragraph "$Table" is where DoTable puts its lines; the field
	// {\field{\*\fldinst SIGNATURE Name}{\fldrslt }} is a signature spot named Name.
	public class Template {
		class Run {
			public string text = string.Empty, font, sig;
			public int size;
			public bool bold, italic, under;
			public Run Copy() { return (Run)MemberwiseClone(); }
		}
		class Para {
			public ArrayList runs = new ArrayList();
			public int justify, indent;
			public bool page;		// starts a new page
			public string Text() { string s = string.Empty; foreach (Run r in runs) s += r.text; return s.Trim(); }
		}
		// Group state of the reader: where text goes (Body, a font name, an info field, a field instruction)
		class State {
			public int dest;
			public Run run = new Run();
			public string key;
			public StringBuilder buf;
			public bool star;
			public State Copy() { State s = (State)MemberwiseClone(); s.run = run.Copy(); return s; }
		}
		const int Body = 0, Skip = 1, Fonts = 2, Info = 3, FieldInst = 4;

		ArrayList paras = new ArrayList();
		ArrayList table = new ArrayList();
		Hashtable tokens = new Hashtable();

		// Constructor
		public Template() {
		}

		public TemplateInfo FileRead(string path) {
			TemplateInfo info = new TemplateInfo();
			string s = File.ReadAllText(path, Encoding.GetEncoding(28591));
			Hashtable fonts = new Hashtable();
			Stack stack = new Stack();
			State st = new State();
			Para para = new Para(), next = new Para();
			int fnum = 0, deff = 0;
			paras.Clear();
			void End() { para.justify = next.justify; para.indent = next.indent; paras.Add(para); para = new Para(); }
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '{') { stack.Push(st); st = st.Copy(); st.star = false; continue; }
				if (c == '}') {
					State up = (State)stack.Pop();
					if (st.buf != null && st.buf != up.buf) {
						string t = st.buf.ToString().Trim();
						if (st.dest == FieldInst && t.StartsWith("SIGNATURE ")) { Run r = up.run.Copy(); r.sig = t.Substring(10).Trim(); para.runs.Add(r); }
						else if (st.key == "doccomm") foreach (string kv in t.Split(';', '\n')) { int e = kv.IndexOf('='); if (e > 0) info.Comments[kv.Substring(0, e).Trim()] = kv.Substring(e + 1).Trim(); }
						else if (st.key == "title") info.Title = t;
						else if (st.key == "author") info.Author = t;
						else if (st.key == "company") info.Company = t;
					}
					st = up;
					continue;
				}
				if (c == '\r' || c == '\n') continue;
				if (c != '\\') { Text(st, para, c, fonts, ref fnum); continue; }
				c = s[++i];
				if (c == '\'') { Text(st, para, (char)Convert.ToInt32(s.Substring(i + 1, 2), 16), fonts, ref fnum); i += 2; continue; }
				if (c == '*') { st.star = true; continue; }
				if (!char.IsLetter(c)) { Text(st, para, c == '~' ? ' ' : c, fonts, ref fnum); continue; }
				Match m = Regex.Match(s.Substring(i, Math.Min(40, s.Length - i)), @"^([a-z]+)(-?\d+)? ?");
				i += m.Length - 1;
				string w = m.Groups[1].Value;
				int n = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
				if (st.star && w != "fldinst") st.dest = Skip;
				switch (w) {
					case "fonttbl": st.dest = Fonts; st.buf = new StringBuilder(); break;
					case "colortbl": case "stylesheet": case "pict": case "header": case "footer": st.dest = Skip; break;
					case "info": st.dest = Info; break;
					case "title": case "author": case "company": case "doccomm": st.key = w; st.buf = new StringBuilder(); break;
					case "fldinst": st.dest = FieldInst; st.buf = new StringBuilder(); break;
					case "deff": deff = n; break;
					case "paperw": info.PageXSize = n; break;
					case "paperh": info.PageYSize = n; break;
					case "f": if (st.dest == Fonts) fnum = n; else st.run.font = n.ToString(); break;
					case "fs": st.run.size = n / 2; break;
					case "b": st.run.bold = n != 0; break;
					case "i": st.run.italic = n != 0; break;
					case "ul": st.run.under = n != 0; break;
					case "ulnone": st.run.under = false; break;
					case "plain": st.run = new Run(); break;
					case "pard": next.justify = 0; next.indent = 0; break;
					case "ql": next.justify = 0; break;
					case "qc": next.justify = 1; break;
					case "qr": next.justify = 2; break;
					case "qj": next.justify = 3; break;
					case "li": next.indent = n; break;
					case "tab": Text(st, para, ' ', fonts, ref fnum); break;
					case "u": Text(st, para, (char)n, fonts, ref fnum); if (s[i + 1] == '\\') i += 4; else i++; break;
					case "page": if (para.runs.Count > 0) End(); para.page = true; break;
					case "par": case "line": if (st.dest == Body) End(); break;
				}
			}
			if (para.runs.Count > 0) End();
			foreach (Para p in paras)
				foreach (Run r in p.runs)
					r.font = (string)fonts[r.font == null ? deff : int.Parse(r.font)] ?? "Times New Roman";
			return info;
		}

		// Adds one character where the group's text goes.
		void Text(State st, Para para, char c, Hashtable fonts, ref int fnum) {
			if (st.dest == Fonts) {
				if (c == ';') { fonts[fnum] = st.buf.ToString().Trim(); st.buf.Length = 0; }
				else st.buf.Append(c);
			}
			else if (st.buf != null) st.buf.Append(c);
			else if (st.dest == Body) {
				Run last = para.runs.Count > 0 ? (Run)para.runs[para.runs.Count - 1] : null;
				if (last == null || last.sig != null || last.font != st.run.font || last.size != st.run.size || last.bold != st.run.bold || last.italic != st.run.italic || last.under != st.run.under) {
					last = st.run.Copy();
					para.runs.Add(last);
				}
				last.text += c;
			}
		}

		public void SubToken(string token, string value) {
			tokens[token] = value;
		}

		// Keeps or drops the $IF sections by the tokens given so far, and drops their marker paragraphs.
		public void DoLogic() {
			ArrayList kept = new ArrayList();
			ArrayList open = new ArrayList();	// one bool a section, true while it keeps
			foreach (Para p in paras) {
				string t = p.Text();
				if (t.StartsWith("$IF ")) open.Add(tokens.ContainsKey(t.Substring(4).Trim()));
				else if (t == "$ELSE" && open.Count > 0) open[open.Count - 1] = !(bool)open[open.Count - 1];
				else if (t == "$ENDIF" && open.Count > 0) open.RemoveAt(open.Count - 1);
				else if (!open.Contains(false)) kept.Add(p);
			}
			paras = kept;
		}

		// Replaces every token given, the longest first so that $CName leaves $CNameFirst alone.
		public void DoSub() {
			if (tokens.Count == 0) return;
			string[] keys = new string[tokens.Count];
			tokens.Keys.CopyTo(keys, 0);
			Array.Sort(keys, delegate(string a, string b) { return b.Length - a.Length; });
			Regex r = new Regex(string.Join("|", Array.ConvertAll(keys, delegate(string k) { return Regex.Escape(k); })));
			foreach (Para p in paras)
				foreach (Run run in p.runs)
					run.text = r.Replace(run.text, delegate(Match m) { return (string)tokens[m.Value]; });
		}

		public void TableClear() {
			table.Clear();
		}

		// Puts the lines of text, and those added before since TableClear, in place of the "$Table" paragraphs.
		public void DoTable(string text) {
			if (text.Length > 0) table.AddRange(text.Replace("\r", "").Split('\n'));
			for (int i = paras.Count - 1; i >= 0; i--) {
				Para p = (Para)paras[i];
				if (p.Text() != "$Table") continue;
				paras.RemoveAt(i);
				for (int j = table.Count - 1; j >= 0; j--) {
					Para q = new Para();
					q.justify = p.justify; q.indent = p.indent;
					Run r = ((Run)p.runs[0]).Copy();
					r.text = ((string)table[j]).Replace('\t', ' ');
					q.runs.Add(r);
					paras.Insert(i, q);
				}
			}
		}

		// Lays the paragraphs out from the canvas's current page and cursor, breaking pages as they fill.
		public void ToCanvas(Canvas c) {
			int indent = c.MarginIndent;
			bool any = false;
			c.CursorY = c.MarginTop;
			foreach (Para p in paras) {
				if (p.page && any) c.NewPage();
				c.NewParagraph();
				c.Justify = p.justify; c.MarginIndent = indent + p.indent;
				foreach (Run r in p.runs) {
					c.FontName = r.font; c.FontSize = r.size > 0 ? r.size : 12;
					c.FontBold = r.bold; c.FontItalic = r.italic; c.FontUnder = r.under;
					if (r.sig != null) c.PutSigSpot(r.sig, 4320, 720);
					else c.PutText(r.text);
				}
				if (p.runs.Count == 0) c.PutText(string.Empty);
				c.NewParagraph();
				any = true;
			}
			c.MarginIndent = indent;
		}
	} // End Class Template
} // End Namespace Library
