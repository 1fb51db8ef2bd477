/*
 * Expands $(Name) placeholders in strings from a fixed table of named callbacks that read current
 * values from two settings singletons at call time. ContainsMacro only tests for a known
 * placeholder, while TryReplaceMacros rewrites the caller's string in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base
{
	public static class SettingsMacros
	{
		static readonly ProcessTempSettings processTS = ProcessTempSettings.GetInstance();

		static readonly TempSettings TS = TempSettings.GetInstance();

		/// <summary>
		/// Each entry is evaluated on every replacement, so values reflect the settings at that
		/// moment; nullable numbers without a value become "0".
		/// </summary>
		static readonly Dictionary<string, Func<string>> macros = new Dictionary<string, Func<string>>
		{
			{ "ActiveComponent", () => TS.ActivePartID?.ToString() ?? "0" },
			{ "ActiveUser", () => TS.UserName },
			{ "ActiveTool", () => TS.ActiveToolNr?.ToString() ?? "0" },
			{ "ActiveToolList", () => TS.ActiveToolListNr?.ToString() ?? "0" },
			{ "ActiveMachine", () => TS.ActiveMachineNr?.ToString() ?? "0" },
			{ "ActiveFolder", () => TS.ActiveNCFolderNr?.ToString() ?? "0" },
			{ "ActiveDuplo", () => processTS.DuploId?.ToString() ?? "0" },
			{ "ActiveJob", () => processTS.JobId?.ToString() ?? "0" },
		};

		public static bool ContainsMacro(string str)
		{
			foreach (string cleanMacroName in macros.Keys)
			{
				if (str.Contains("$(" + cleanMacroName + ")"))
				{
					return true;
				}
			}

			return false;
		}

		public static bool TryReplaceMacros(ref string str)
		{
			// A string without "$(" cannot hold a macro, so the loop is skipped. For example,
			// "$(ActiveJob)-x" with JobId 7 becomes "7-x" and returns true.
			if (!str.Contains("$("))
			{
				return false;
			}

			bool replaced = false;

			foreach (string cleanMacroName in macros.Keys)
			{
				string macro = "$(" + cleanMacroName + ")";

				if (str.Contains(macro))
				{
					str = str.Replace(macro, GetMacroValue(cleanMacroName));
					replaced = true;
				}
			}

			return replaced;
		}

		static string GetMacroValue(string cleanMacrosName)
		{
			if (!macros.TryGetValue(cleanMacrosName, out Func<string> value))
			{
				return null;
			}

			return value();
		}
	}
}
