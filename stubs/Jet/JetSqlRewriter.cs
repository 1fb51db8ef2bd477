// Stand-in for the Jet OLE DB engine: turns the Jet SQL dialect the program sends into SQLite SQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JetStandIn
{
	/// <summary>
	/// Rewrites: SELECT TOP n -> LIMIT n; &amp; and + next to a text literal or text column -> ||; one-argument IsNull(x) -> ((x) IS NULL);
	/// Left/Right( -> LeftStr/RightStr( (SQLite keywords); "text" -> 'text'; #date# -> 'yyyy-MM-dd HH:mm:ss';
	/// @@IDENTITY -> last_insert_rowid(); DELETE t FROM t -> DELETE FROM t; (SELECT ...) UNION (SELECT ...) without the
	/// parentheses; UPDATE a INNER JOIN b ... SET ... -> UPDATE a SET ... WHERE rowid IN (SELECT ...).
	/// Parameters (? and @name) are listed in order of appearance.
	/// </summary>
	public sealed class JetSqlRewriter
	{
		private enum Kind { Space, Word, Str, Num, Param, Punct }

		private sealed class Tok
		{
			public Kind Kind;
			public string Text, Pre = "", Post = "";	// Pre and Post are written around Text
			public bool Hide;	// Text is left out of the result; it still counts for the structure
			public Tok(Kind kind, string text) { Kind = kind; Text = text; }
			public bool Is(string s) => (Kind == Kind.Word || Kind == Kind.Punct) && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase);
			public override string ToString() => Hide ? Pre + Post : Pre + Text + Post;
		}

		private readonly List<Tok> toks;
		private readonly Func<string, string, bool> tableHasColumn;
		private readonly Func<string, string, bool> isTextColumn;

		/// <summary>Parameter markers (? or @name) in order of appearance.</summary>
		public List<string> Parameters { get; } = new List<string>();

		/// <param name="tableHasColumn">Answers whether a table has a column; used to find the table an
		/// unqualified SET column of a joined UPDATE belongs to.</param>
		/// <param name="isTextColumn">Answers whether a table has a text column of that name; a + between two
		/// columns of which one is text joins strings, as in Jet.</param>
		public JetSqlRewriter(string sql, Func<string, string, bool> tableHasColumn = null, Func<string, string, bool> isTextColumn = null)
		{
			toks = Lex(sql);
			this.tableHasColumn = tableHasColumn;
			this.isTextColumn = isTextColumn;
			Parameters.AddRange(toks.Where(t => t.Kind == Kind.Param && !t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)).Select(t => t.Text));
		}

		/// <param name="positional">Write every parameter as ?.</param>
		public string Rewrite(bool positional)
		{
			var sig = toks.Where(t => t.Kind != Kind.Space).ToList();
			var limits = new Dictionary<int, string>();	// index in sig of the token before which LIMIT goes
			for (int i = 0; i < sig.Count; i++)
			{
				Tok t = sig[i], prev = i > 0 ? sig[i - 1] : null, next = i + 1 < sig.Count ? sig[i + 1] : null;
				if (t.Kind == Kind.Param)
				{
					if (t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
					{
						t.Kind = Kind.Word;
						t.Text = "last_insert_rowid()";
					}
					else if (positional)
						t.Text = "?";
				}
				else if (t.Is("&"))
					t.Text = "||";
				else if (t.Is("+") && (prev?.Kind == Kind.Str || next?.Kind == Kind.Str || IsTextColumn(sig, prev) || IsTextColumn(sig, next)))
					t.Text = "||";
				else if ((t.Is("Left") || t.Is("Right")) && next != null && next.Is("("))
					t.Text += "Str";
				else if (t.Is("IsNull") && next != null && next.Is("("))
				{
					int close = Matching(sig, i + 1);
					if (close > 0 && !TopLevelComma(sig, i + 1, close))
					{
						t.Hide = true;
						t.Post = "(";
						sig[close].Post = " IS NULL)";
					}
				}
				else if (t.Is("TOP") && prev != null && next?.Kind == Kind.Num
					&& (prev.Is("SELECT") || prev.Is("DISTINCT") || prev.Is("DISTINCTROW") || prev.Is("ALL")))
				{
					limits[EndOfSelect(sig, i)] = " LIMIT " + next.Text + " ";
					t.Hide = true;
					next.Hide = true;
				}
				else if (t.Is("DISTINCTROW"))
					t.Text = "DISTINCT";
			}
			// DELETE t FROM t / DELETE * FROM t -> DELETE FROM t
			if (sig.Count > 1 && sig[0].Is("DELETE") && !sig[1].Is("FROM"))
				for (int j = 1; j < sig.Count && !sig[j].Is("FROM"); j++)
					sig[j].Hide = true;
			// (SELECT ...) UNION (SELECT ...) -> SELECT ... UNION SELECT ...
			for (int i = 0; i + 1 < sig.Count; i++)
			{
				if (!sig[i].Is("(") || !sig[i + 1].Is("SELECT"))
					continue;
				int close = Matching(sig, i);
				bool before = i > 0 && (sig[i - 1].Is("UNION") || sig[i - 1].Is("ALL") && i > 1 && sig[i - 2].Is("UNION"));
				if (close > 0 && (before || close + 1 < sig.Count && sig[close + 1].Is("UNION")))
				{
					sig[i].Hide = true;
					sig[close].Hide = true;
				}
			}
			foreach (var kv in limits)
			{
				if (kv.Key < sig.Count)
					sig[kv.Key].Pre = kv.Value + sig[kv.Key].Pre;
				else
					sig[sig.Count - 1].Post += kv.Value;
			}
			string sql = string.Concat(toks);
			return RewriteJoinedUpdate(sql) ?? sql;
		}

		/// <summary>Whether the word is a text column of one of the tables the statement names.</summary>
		private bool IsTextColumn(List<Tok> sig, Tok word)
		{
			if (isTextColumn == null || word == null || word.Kind != Kind.Word)
				return false;
			string col = word.Text;
			int dot = LastDotOutsideBrackets(col);
			var tables = new List<string>();
			if (dot > 0)
			{
				tables.Add(Unbracket(col.Substring(0, dot)));
				col = col.Substring(dot + 1);
			}
			else
				for (int j = 1; j < sig.Count; j++)
					if (sig[j].Kind == Kind.Word && (sig[j - 1].Is("FROM") || sig[j - 1].Is("JOIN") || sig[j - 1].Is("UPDATE") || sig[j - 1].Is("INTO")))
						tables.Add(Unbracket(sig[j].Text));
			return tables.Any(tb => isTextColumn(tb, Unbracket(col)));
		}

		/// <summary>Index of the ")" that ends the SELECT holding sig[i], or of a final ";", or sig.Count.</summary>
		private static int EndOfSelect(List<Tok> sig, int i)
		{
			int depth = 0;
			for (int j = i + 1; j < sig.Count; j++)
			{
				if (sig[j].Is("(")) depth++;
				else if (sig[j].Is(")") && depth-- == 0) return j;
				else if (sig[j].Is(";") && depth == 0) return j;
			}
			return sig.Count;
		}

		private static int Matching(List<Tok> sig, int open)
		{
			int depth = 0;
			for (int j = open; j < sig.Count; j++)
			{
				if (sig[j].Is("(")) depth++;
				else if (sig[j].Is(")") && --depth == 0) return j;
			}
			return -1;
		}

		private static bool TopLevelComma(List<Tok> sig, int open, int close)
		{
			int depth = 0;
			for (int j = open + 1; j < close; j++)
			{
				if (sig[j].Is("(")) depth++;
				else if (sig[j].Is(")")) depth--;
				else if (depth == 0 && sig[j].Is(",")) return true;
			}
			return false;
		}

		/// <summary>
		/// UPDATE &lt;joined tables&gt; SET a.x = v, ... [WHERE c] becomes
		/// UPDATE a SET x = v, ... WHERE rowid IN (SELECT a.JetRowId FROM &lt;joined tables, a read with its rowid as JetRowId&gt; [WHERE c]).
		/// Returns null when the statement is no joined UPDATE.
		/// </summary>
		private string RewriteJoinedUpdate(string sql)
		{
			var sig = Lex(sql).Where(t => t.Kind != Kind.Space).ToList();
			if (sig.Count == 0 || !sig[0].Is("UPDATE"))
				return null;
			int set = -1, where = -1, depth = 0;
			bool join = false;
			for (int j = 1; j < sig.Count; j++)
			{
				if (sig[j].Is("(")) depth++;
				else if (sig[j].Is(")")) depth--;
				else if (sig[j].Is("JOIN")) join = true;
				else if (depth == 0 && set < 0 && sig[j].Is("SET")) set = j;
				else if (depth == 0 && set > 0 && sig[j].Is("WHERE")) { where = j; break; }
			}
			if (!join || set < 0)
				return null;
			// Tables of the join: words after UPDATE, JOIN or "(" that are no keyword.
			var tables = new List<string>();
			for (int j = 1; j < set; j++)
				if (sig[j].Kind == Kind.Word && (sig[j - 1].Is("UPDATE") || sig[j - 1].Is("JOIN") || sig[j - 1].Is("(")))
					tables.Add(Unbracket(sig[j].Text));
			int end = where > 0 ? where : sig.Count;
			if (end > set + 1 && sig[end - 1].Is(";"))
				end--;
			// Assignments: drop the table qualifier of each target column.
			string target = null;
			var assigns = new StringBuilder();
			depth = 0;
			bool atTarget = true;
			for (int j = set + 1; j < end; j++)
			{
				Tok t = sig[j];
				if (t.Is("(")) depth++;
				else if (t.Is(")")) depth--;
				if (atTarget && t.Kind == Kind.Word)
				{
					string col = t.Text;
					int dot = LastDotOutsideBrackets(col);
					if (dot > 0)
					{
						target = target ?? Unbracket(col.Substring(0, dot));
						col = col.Substring(dot + 1);
					}
					else if (target == null && tableHasColumn != null)
						target = tables.FirstOrDefault(tb => tableHasColumn(tb, Unbracket(col)));
					assigns.Append(col);
					atTarget = false;
					continue;
				}
				if (depth == 0 && t.Is(","))
					atTarget = true;
				assigns.Append(t.Kind == Kind.Word || t.Kind == Kind.Str || t.Kind == Kind.Num || t.Kind == Kind.Param ? " " + t.Text + " " : t.Text);
			}
			if (target == null)
				return null;
			// A table inside a parenthesised join hides its rowid from SQLite, so the target exposes it as a column.
			string from = string.Join(" ", sig.Skip(1).Take(set - 1).Select((t, k) => t.Kind == Kind.Word && Unbracket(t.Text).Equals(target, StringComparison.OrdinalIgnoreCase)
				&& (sig[k].Is("UPDATE") || sig[k].Is("JOIN") || sig[k].Is("(")) ? $"(SELECT rowid AS [JetRowId], * FROM [{target}]) AS [{target}]" : t.Text));
			string cond = where > 0 ? " " + string.Join(" ", sig.Skip(where).Take(sig.Count - where).Where(t => !t.Is(";")).Select(t => t.Text)) : "";
			return $"UPDATE [{target}] SET {assigns} WHERE rowid IN (SELECT [{target}].[JetRowId] FROM {from}{cond})";
		}

		private static int LastDotOutsideBrackets(string word)
		{
			bool inBr = false;
			for (int i = word.Length - 1; i >= 0; i--)
			{
				if (word[i] == ']') inBr = true;
				else if (word[i] == '[') inBr = false;
				else if (word[i] == '.' && !inBr) return i;
			}
			return -1;
		}

		private static string Unbracket(string s) => s.StartsWith("[") && s.EndsWith("]") ? s.Substring(1, s.Length - 2) : s;

		/// <summary>Splits SQL into tokens; a word includes dotted and bracketed parts (a.[b c]).</summary>
		private static List<Tok> Lex(string sql)
		{
			var list = new List<Tok>();
			int i = 0, n = sql.Length;
			while (i < n)
			{
				char c = sql[i];
				int s = i;
				if (char.IsWhiteSpace(c))
				{
					while (i < n && char.IsWhiteSpace(sql[i])) i++;
					list.Add(new Tok(Kind.Space, sql.Substring(s, i - s)));
				}
				else if (c == '\'' || c == '"')
				{
					var sb = new StringBuilder();
					i++;
					while (i < n)
					{
						if (sql[i] == c)
						{
							if (i + 1 < n && sql[i + 1] == c) { sb.Append(c); i += 2; continue; }
							i++;
							break;
						}
						sb.Append(sql[i++]);
					}
					list.Add(new Tok(Kind.Str, "'" + sb.ToString().Replace("'", "''") + "'"));
				}
				else if (c == '#' && sql.IndexOf('#', i + 1) > i && DateLiteral(sql.Substring(i + 1, sql.IndexOf('#', i + 1) - i - 1), out string lit))
				{
					i = sql.IndexOf('#', i + 1) + 1;
					list.Add(new Tok(Kind.Str, lit));
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
				{
					while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.')) i++;
					list.Add(new Tok(Kind.Num, sql.Substring(s, i - s)));
				}
				else if (c == '?')
				{
					i++;
					list.Add(new Tok(Kind.Param, "?"));
				}
				else if (c == '@' && i + 1 < n && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_' || sql[i + 1] == '@'))
				{
					i += sql[i + 1] == '@' ? 2 : 1;
					while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
					list.Add(new Tok(Kind.Param, sql.Substring(s, i - s)));
				}
				else if (char.IsLetter(c) || c == '_' || c == '[' || c == '`')
				{
					while (i < n)
					{
						if (sql[i] == '[' || sql[i] == '`')
						{
							char close = sql[i] == '[' ? ']' : '`';
							int e = sql.IndexOf(close, i + 1);
							i = e < 0 ? n : e + 1;
						}
						else if (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$')
							i++;
						else if (sql[i] == '.' && i + 1 < n && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_' || sql[i + 1] == '[' || sql[i + 1] == '*'))
							i++;
						else if (sql[i] == '*' && sql[i - 1] == '.')
							i++;
						else
							break;
					}
					list.Add(new Tok(Kind.Word, sql.Substring(s, i - s)));
				}
				else
				{
					i++;
					if (i < n && ((c == '<' && (sql[i] == '>' || sql[i] == '=')) || (c == '>' && sql[i] == '=') || (c == '|' && sql[i] == '|') || (c == '!' && sql[i] == '=')))
						i++;
					list.Add(new Tok(Kind.Punct, sql.Substring(s, i - s)));
				}
			}
			return list;
		}

		private static bool DateLiteral(string text, out string literal)
		{
			literal = null;
			if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
				return false;
			literal = "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			return true;
		}
	}
}
