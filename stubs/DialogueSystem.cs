// Stand-in for PixelCrushers.DialogueSystem (a paid asset): Lua variables and quest entry states are kept in
// tables, and PersistentDataManager writes and reads those tables as a string. Only what src/ calls.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueLua
    {
        internal static readonly SortedDictionary<string, string> variables = new SortedDictionary<string, string>();
        public static void SetVariable(string variable, object value)
        {
            variables[variable] = System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        /// <summary>A variable's value as text ("" when unset), for the host and the tests.</summary>
        public static string GetVariable(string variable) { return variables.TryGetValue(variable, out string v) ? v : ""; }
    }

    public static class QuestLog
    {
        internal static readonly SortedDictionary<string, string> entries = new SortedDictionary<string, string>();
        public static void SetQuestEntryState(string questName, double entryNumber, string state)
        {
            entries[questName + " [" + entryNumber.ToString(CultureInfo.InvariantCulture) + "]"] = state;
        }
        /// <summary>An entry's state ("" when unset), for the host and the tests.</summary>
        public static string GetQuestEntryState(string questName, double entryNumber)
        {
            return entries.TryGetValue(questName + " [" + entryNumber.ToString(CultureInfo.InvariantCulture) + "]", out string s) ? s : "";
        }
    }

    public static class PersistentDataManager
    {
        public static string GetSaveData()
        {
            return string.Join("\n", DialogueLua.variables.Select(v => "V\t" + v.Key + "\t" + v.Value)
                .Concat(QuestLog.entries.Select(q => "Q\t" + q.Key + "\t" + q.Value)));
        }
        public static void ApplySaveData(string saveData)
        {
            DialogueLua.variables.Clear();
            QuestLog.entries.Clear();
            foreach (string line in (saveData ?? "").Split('\n').Where(l => l.Length > 0))
            {
                string[] f = line.Split('\t');
                (f[0] == "V" ? DialogueLua.variables : QuestLog.entries)[f[1]] = f[2];
            }
        }
    }
}
