/*
 * Delegate shape for reporting a progress value by id, with a bool callback.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.OurUtils;
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
