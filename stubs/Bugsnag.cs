// Stand-in for Bugsnag's Unity notifier, which can't be had here (NuGet's Bugsnag for .NET
// has no LogSeverity): the severity that BugsnagConfig names. Nothing is reported.
public class Bugsnag
{
    public enum LogSeverity { Error }
}
