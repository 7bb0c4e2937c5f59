using log4net;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services
{
    /// <summary>
    /// The installer's one log4net logger, shared by the infrastructure and presentation parts.
    /// </summary>
    public static class HPDIntegratedInstallerLogger
    {
        public static readonly ILog Logger = LogManager.GetLogger(typeof(HPDIntegratedInstallerLogger));
    }
}
