namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    /// <summary>How a discovered printer is reached.</summary>
    public enum ConnectionType
    {
        Network,
        USB
    }
}
