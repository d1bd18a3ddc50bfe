/*
 * Adapts the SDK's ILogger to NLog by passing each call to the NLog level of the same name.
 */
using TallaRen.Vesta.VestaSdk;

namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// The SDK's logger written to an NLog logger.
    /// </summary>
    public sealed class NLogLogger : ILogger
    {
        private readonly NLog.Logger logger;

        public NLogLogger(NLog.Logger logger)
        {
            this.logger = logger;
        }

        public void Debug(string message) => logger.Debug(message);

        public void Info(string message) => logger.Info(message);

        public void Warn(string message) => logger.Warn(message);

        /// <summary>
        /// Exceptions go to NLog's Error level, the only method whose target level differs from its
        /// name.
        /// </summary>
        public void Exception(Exception exception) => logger.Error(exception);
    }
}
