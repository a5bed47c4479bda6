namespace Log
{
    /// <summary>
    /// Severity of a log entry, from the least to the most severe.
    /// </summary>
    public enum Level
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    }

    /// <summary>
    /// Receives the entries of the server, its backend and the configurator, each under its source
    /// name.
    /// </summary>
    public interface ILogger
    {
        void Log(string source, Level level, string entry);
    }
}
