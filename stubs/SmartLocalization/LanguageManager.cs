// Stand-in for the SmartLocalization package: loads Localization.csv from the data folder (a header row
// "key,en,de,es,fr,it,pt-BR", then one row a key) and serves the texts of the loaded culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string englishName;
	}

	public class LanguageManager
	{
		internal static LanguageManager instance;
		readonly string[] codes;
		readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
		int column = 0;

		public string defaultLanguage = "en";
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public static LanguageManager Instance => instance ??= new LanguageManager();

		LanguageManager()
		{
			List<string[]> lines = File.ReadAllLines(Path.Combine(Application.dataPath, "Localization.csv")).Where(l => l.Length > 0).Select(Split).ToList();
			codes = lines[0].Skip(1).ToArray();
			foreach (string[] row in lines.Skip(1))
				rows[row[0]] = row.Skip(1).ToArray();
			ChangeLanguage(defaultLanguage);
		}

		/// <summary>Splits a CSV row; a quoted field may hold commas and doubled quotes.</summary>
		static string[] Split(string line)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
					field.Append(line[++i]);
				else if (c == '"')
					quoted = !quoted;
				else if (c == ',' && !quoted)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString());
			return fields.ToArray();
		}

		public void ChangeLanguage(string languageCode)
		{
			int index = System.Array.IndexOf(codes, languageCode);
			if (index < 0)
			{
				Debug.Log("SmartLocalization: language " + languageCode + " is not available");
				return;
			}
			column = index;
			CurrentlyLoadedCulture = new SmartCultureInfo { englishName = new CultureInfo(languageCode).EnglishName };
		}

		public string GetTextValue(string key) => key != null && rows.TryGetValue(key, out string[] row) && column < row.Length ? row[column] : null;

		public string GetSystemLanguageEnglishName()
		{
			CultureInfo ui = CultureInfo.CurrentUICulture;
			return ui.Equals(CultureInfo.InvariantCulture) ? "Unknown" : new CultureInfo(ui.TwoLetterISOLanguageName).EnglishName;
		}
	}
}
