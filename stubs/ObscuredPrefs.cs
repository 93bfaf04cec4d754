// Stand-in for the anti-cheat prefs library (CodeStage.AntiCheat.ObscuredTypes): ints kept in memory and
// saved as plain "key value" lines to prefs.txt in the working folder, read back at the next start.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeStage.AntiCheat.ObscuredTypes {

	public static class ObscuredPrefs {
		const string FileName = "prefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, int>();
					if(File.Exists(FileName))
						foreach(string line in File.ReadAllLines(FileName)) {
							int space = line.LastIndexOf(' ');
							values[line.Substring(0, space)] = int.Parse(line.Substring(space + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key) {
			int value;
			Values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + " " + p.Value));
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteAll() {
			Values.Clear();
			File.Delete(FileName);
		}
	}
}
