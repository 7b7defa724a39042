// Stand-in for the game's records server (records.example), which WWW reaches in process:
// getrecord.php answers the best score of each of the four black holes, each followed by a comma;
// setrecord.php (level, score) keeps the higher score.
using System;
using System.Collections.Generic;
using System.Linq;

static class RecordsServer
{
    internal static string host = "records.example";
    static int[] best = new int[4];

    internal static string Answer(string path, Dictionary<string, string> form)
    {
        if (path == "/setrecord.php")
        {
            int level = int.Parse(form["level"]);
            best[level - 1] = Math.Max(best[level - 1], int.Parse(form["score"]));
            return "OK";
        }
        return path == "/getrecord.php" ? string.Concat(best.Select(score => score + ",")) : "";
    }
}
