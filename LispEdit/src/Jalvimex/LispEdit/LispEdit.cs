/*
 * Table-driven syntax highlighting for a FastColoredTextBox: a ReadCursor walks the text line by
 * line, and each StateTransition pairs a from-state with a MatchClass. When the cursor is in the
 * from-state and the matcher's regex matches at the cursor, the matcher styles the matched span
 * through MakeFor and the cursor moves to the to-state. Setting State also sets Style from
 * StateMap. MakeFor stores each finished line's end state, and it sets IsEOF when the text runs
 * out or when a line past EndLine ends in the state it already had. Every pattern is wrapped in
 * \G, so it can match only at the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using FastColoredTextBoxNS;
using Jalvimex.LispEdit;
using Timer = System.Windows.Forms.Timer;

internal class StateTransition
{
	public ReadCursor cursor;

	public int fromState;

	public int toState;

	public MatchClass matcher;

	public StateTransition(ReadCursor readCursor, MatchClass matchClass, int from, int to)
	{
		cursor = readCursor;
		// The to-state is also written into the matcher, which passes it to MakeFor as the line's
		// end state; if a matcher is shared by several transitions, the last one built sets this
		// value.
		matchClass.State = to;
		matcher = matchClass;
		fromState = from;
		toState = to;
	}

	public bool TryApply()
	{
		// A transition for another state leaves the cursor untouched, so callers can try every
		// transition in turn.
		if (cursor.State != fromState)
		{
			return false;
		}
		var applied = matcher.Match(cursor);
		if (applied)
		{
			// The matcher has already advanced the cursor; assigning State here also resets Style
			// from StateMap for the next span.
			cursor.State = toState;
		}
		return applied;
	}

	public override string ToString()
	{
		return string.Format("{0} {1} {2}", fromState, matcher.ToString(), toState);
	}
}

namespace Jalvimex.LispEdit
{
	public class ReadCursor
	{
		public int State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
				// StateMap is indexed by state number, so it needs an entry for every state that
				// any transition uses.
				Style = StateMap[state];
			}
		}

		public FastColoredTextBox fctb;

		public int iChar;

		public int iLine;

		public int EndLine;

		public string LineString;

		public TextStyleIndex Style;

		private int state;

		public List<TextStyleIndex> StateMap;

		public bool IsEOF;

		public string CurText
		{
			get
			{
				return LineString.Substring(iChar);
			}
		}

		public void Folding(int i)
		{
			// Openers add 1 and closers subtract 1, so a line's marker is the net count; MakeFor
			// resets it to 0 when the cursor enters a line.
			fctb[iLine].FoldingMarker += i;
		}

		public bool MakeFor(int len, int endState)
		{
			var r = false;
			// Arguments are evaluated left to right, so the span runs from the old iChar to the
			// advanced one; with iChar 4 and len 3, characters 4 to 7 are styled and iChar becomes
			// 7.
			fctb[iLine].SetStyle((byte)Style, StyleIndex.None, iChar, iChar += len);
			if (iChar >= LineString.Length)
			{
				// A line past EndLine that ends in the same state as before means the lines after
				// it need no new highlighting, so the walk stops there.
				if (fctb[iLine].EndState == endState)
				{
					if (iLine > EndLine)
					{
						IsEOF = true;
						return r;
					}
				}
				else
				{
					fctb[iLine].EndState = endState;
				}
				// A true result tells the caller that the cursor moved onto a new line.
				r = true;
				iLine++;
				iChar = 0;
				if (iLine == fctb.LinesCount)
				{
					LineString = null;
					IsEOF = true;
					return r;
				}
				LineString = fctb[iLine].Text;
				// The folding marker is cleared before any matcher adds to the new line.
				fctb[iLine].FoldingMarker = 0;
			}
			return r;
		}

		public ReadCursor()
		{
			StateMap = new List<TextStyleIndex>();
		}
	}

	/// <summary>
	/// A RegionParser holds a start matcher, an end matcher and the item matchers that are used
	/// inside a delimited region; all of them share the region's style.
	/// </summary>
	public class RegionParser : IEnumerable<ItemParser>
	{
		public readonly TextStyleIndex Style;

		internal readonly ItemParser StartParser;

		internal readonly EndParser StopParser;

		private readonly Regex startRegex;

		private readonly Regex endRegex;

		private List<ItemParser> items;

		public bool Multiline
		{
			get
			{
				return StopParser.Multiline;
			}
			set
			{
				StopParser.Multiline = value;
			}
		}

		public RegionParser(string startPattern, string endPattern, char escapeChar, bool ignoreCase, bool multiline, TextStyleIndex style)
		{
			items = new List<ItemParser>();
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			startRegex = new Regex("\\G(" + startPattern + ")", regexOptions);
			if (escapeChar != '\0' && !string.IsNullOrEmpty(endPattern))
			{
				var str = Regex.Escape(escapeChar.ToString());
				// The end only matches after an even number of escape characters, and those
				// characters are part of the match; with a backslash, \\" closes the region but \"
				// does not.
				endPattern = $"((?<!{str})(?:{str}{str})*)({endPattern})";
			}
			if (string.IsNullOrEmpty(endPattern))
			{
				// With no end pattern, the region ends at the end of its line.
				endPattern = ".*";
			}
			// The group keeps every alternative of the end pattern anchored at the cursor.
			endRegex = new Regex("\\G(?:" + endPattern + ")", regexOptions);
			Style = style;
			StartParser = new ItemParser(startRegex, Style);
			StopParser = new EndParser(endRegex, Style)
			{
				Multiline = multiline
			};
			// Multiline regions add one fold level at their start and remove it at their end.
			if (multiline)
			{
				StartParser.Folding = 1;
				StopParser.Folding = -1;
			}
		}

		public void AddItem(ItemParser item)
		{
			items.Add(item);
		}

		public IEnumerator<ItemParser> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class ItemParser : MatchClass
	{
		public readonly Regex Reg;

		public ItemParser(Regex reg, TextStyleIndex style)
		{
			Style = style;
			Reg = reg;
		}

		public ItemParser(string pattern, bool ignoreCase, TextStyleIndex style)
		{
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			Reg = new Regex("\\G(" + pattern + ")", regexOptions);
			Style = style;
		}

		public ItemParser(string pattern, bool ignoreCase, TextStyleIndex style, bool isKeyWord)
		{
			if (isKeyWord)
			{
				pattern = Regex.Escape(pattern);
			}
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			Reg = new Regex("\\G(" + pattern + ")", regexOptions);
			Style = style;
		}

		public override bool Match(ReadCursor cur)
		{
			var match = Reg.Match(cur.LineString, cur.iChar);
			if (match.Success)
			{
				cur.Folding(Folding);
				cur.Style = Style;
				cur.MakeFor(match.Length, State);
			}
			return match.Success;
		}

		public override string ToString()
		{
			return Reg.ToString();
		}
	}

	public class EndParser : MatchClass
	{
		public readonly Regex Reg;

		public int OutState;

		public bool Multiline;

		public EndParser(Regex reg, TextStyleIndex style)
		{
			Multiline = true;
			Reg = reg;
			Style = style;
		}

		public override bool Match(ReadCursor cur)
		{
			// A single-line region that is still open when a new line begins is treated as closed:
			// the previous line's end state becomes OutState, and nothing is consumed.
			if (!Multiline && cur.iChar == 0)
			{
				cur.fctb[cur.iLine - 1].EndState = OutState;
				return true;
			}
			else
			{
				var match = Reg.Match(cur.LineString, cur.iChar);
				if (match.Success)
				{
					cur.Folding(Folding);
					cur.Style = Style;
					cur.MakeFor(match.Length, State);
					return true;
				}
			}
			return false;
		}

		public override string ToString()
		{
			return Reg.ToString();
		}
	}

	public class KeyWordList : MatchClass
	{
		public readonly Regex Reg;

		private IEnumerable<Dictionary<string, TextStyleIndex>> keywordSets;

		public KeyWordList(string pattern, bool ignoreCase, TextStyleIndex style, IEnumerable<Dictionary<string, TextStyleIndex>> keywords)
		{
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			Reg = new Regex("\\G(" + pattern + ")", regexOptions);
			Style = style;
			keywordSets = keywords;
		}

		public override bool Match(ReadCursor cur)
		{
			var match = Reg.Match(cur.LineString, cur.iChar);
			if (match.Success)
			{
				// Keyword sets are searched in order and the first set that contains the match
				// wins. A word in no set keeps the parser's own Style.
				var style = Style;
				// The set collection is locked while it is searched, so other code that locks the
				// same object cannot change it during the lookup.
				lock (keywordSets)
				{
					foreach (var dictionary in keywordSets)
					{
						if (!dictionary.TryGetValue(match.Value, out var found))
						{
							continue;
						}
						style = found;
						break;
					}
				}
				cur.Style = style;
				cur.MakeFor(match.Length, State);
			}
			return match.Success;
		}

		public override string ToString()
		{
			return Reg.ToString();
		}
	}

	public class KeyWordParser : MatchClass
	{
		public readonly Regex Reg;

		public KeyIsMatch Check;

		public KeyWordParser(string pattern, bool ignoreCase, TextStyleIndex style, KeyIsMatch check)
		{
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			Reg = new Regex("\\G(" + pattern + ")", regexOptions);
			Style = style;
			Check = check;
		}

		public override bool Match(ReadCursor cur)
		{
			// With no Check assigned, this parser never matches, and the cursor does not move.
			if (Check == null)
			{
				return false;
			}
			var match = Reg.Match(cur.LineString, cur.iChar);
			if (match.Success)
			{
				// Check chooses the style from the matched word, the cursor and the match
				// position, so the same word can be styled differently depending on its context.
				cur.Style = Check.IsMatch(match.Value, cur, match.Index);
				cur.MakeFor(match.Length, State);
			}
			return match.Success;
		}

		public override string ToString()
		{
			return Reg.ToString();
		}
	}

	public class FoldingParser : MatchClass
	{
		private Regex startRegex;

		private Regex endRegex;

		public FoldingParser(string startPattern, string endpattern, bool ignoreCase, TextStyleIndex style)
		{
			var regexOptions = RegexOptions.Compiled;
			if (ignoreCase)
			{
				regexOptions |= RegexOptions.IgnoreCase;
			}
			startRegex = new Regex("\\G(" + startPattern + ")", regexOptions);
			endRegex = new Regex("\\G(" + endpattern + ")", regexOptions);
			Style = style;
		}

		public override bool Match(ReadCursor cur)
		{
			// The start pattern is tried first, so if both patterns match at the same position,
			// the text opens a fold rather than closing one.
			var match = startRegex.Match(cur.LineString, cur.iChar);
			if (match.Success)
			{
				cur.Folding(1);
				cur.Style = Style;
				cur.MakeFor(match.Length, State);
				return true;
			}
			match = endRegex.Match(cur.LineString, cur.iChar);
			if (match.Success)
			{
				cur.Folding(-1);
				cur.Style = Style;
				cur.MakeFor(match.Length, State);
				return true;
			}
			return false;
		}
	}
}
