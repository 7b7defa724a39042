/*
 * Callback type for reporting progress on an id, answered with a boolean.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
