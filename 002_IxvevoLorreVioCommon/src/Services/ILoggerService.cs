/*
 * Logging contract with four severity levels, each taking a message string.
 */
namespace Ixvevo.LorreVio.Common.Services
{
    public interface ILoggerService
    {
        void Debug(string message);

        void Info(string message);

        void Warning(string message);

        void Error(string message);
    }
}
