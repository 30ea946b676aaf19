using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace AlreNix
{
	public class Processor
	{
		// LFS colours ^0 to ^8 in RTF; ^9, the text's own colour, is the RTF default (\cf0)
		private static readonly string RtfColorTable = @"{\colortbl ;\red0\green0\blue0;\red255\green0\blue0;\red0\green255\blue0;\red255\green255\blue0;\red0\green0\blue255;\red255\green0\blue255;\red0\green255\blue255;\red255\green255\blue255;\red192\green192\blue192;}";

		public static void HistoryAdd(string Title, string Text)
		{
			Brivimex.History.Add(new clsHistory { Title = Title, Text = Text });
		}

		public static void ErrorRecord(Exception ex)
		{
			Record("Error", ex);
		}

		public static void InSimErrorRecord(Exception ex)
		{
			Record("InSim error", ex);
		}

		private static void Record(string Kind, Exception ex)
		{
			HistoryAdd(Kind + ": " + ex.Message, ex.ToString());
			File.AppendAllText(Program.LogPath, "[" + DateTime.Now + "] " + Kind + ": " + ex + Globals.nl);
		}

		// Drops code-page switches and turns escapes into their characters; colours stay
		public static string StripLFSTags(string Text)
		{
			return StripLFSTags(Text, true);
		}

		public static string StripLFSTagsAndColors(string Text)
		{
			return StripLFSTags(Text, false);
		}

		private static string StripLFSTags(string Text, bool KeepColors)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < Text.Length; i++)
			{
				if (Text[i] == '^' && i + 1 < Text.Length)
				{
					char code = Text[i + 1];
					int escape = "vacdsqtlrh^".IndexOf(code);

					if (escape > -1)
					{
						result.Append("|*:\\/?\"<>#^"[escape]);
						i++;
						continue;
					}
					if ("LGCJETBHSK".IndexOf(code) > -1 || (code >= '0' && code <= '9' && !KeepColors))
					{
						i++;
						continue;
					}
				}
				result.Append(Text[i]);
			}
			return result.ToString();
		}

		public static string ConvertLFSColorsToRtf(string Text)
		{
			StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0" + RtfColorTable);

			for (int i = 0; i < Text.Length; i++)
			{
				char c = Text[i];

				if (c == '^' && i + 1 < Text.Length && Text[i + 1] >= '0' && Text[i + 1] <= '9')
				{
					int color = Text[i + 1] - '0';
					rtf.Append(@"\cf" + (color == 9 ? 0 : color + 1) + " ");
					i++;
				}
				else if (c == '\\' || c == '{' || c == '}')
				{
					rtf.Append('\\').Append(c);
				}
				else if (c > 127)
				{
					rtf.Append(@"\u" + (short)c + "?");
				}
				else
				{
					rtf.Append(c);
				}
			}
			return rtf.Append('}').ToString();
		}

		// Crashes on purpose (!crash): thrown on a thread of its own, so that it is unhandled as a real crash is
		public static void crash()
		{
			new Thread(() => { throw new InvalidOperationException("Crash requested with !crash."); }).Start();
		}

		public static void SendCrashMail(Exception ex)
		{
			Vitals.SendSyncMail("sender@mail.example", "sender@mail.example", "AlreNix crash report: " + ex.Message,
				"<pre>" + WebUtility.HtmlEncode(ex.Message + Globals.nl + ex.StackTrace) + "</pre>");
		}
	}
}
