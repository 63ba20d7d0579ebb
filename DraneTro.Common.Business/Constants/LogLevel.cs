/*
 * Severity levels for ILogger; Debug and Trace sit numerically after Fatal.
 */
namespace DraneTro.Common.Business.Constants
{
    public enum LogLevel
    {
        Information, Warning, Error, Fatal, Debug, Trace
    }
}
