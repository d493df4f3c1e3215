/*
 * Signature for reporting progress on an id; the outcome comes back as an Action<bool>.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
