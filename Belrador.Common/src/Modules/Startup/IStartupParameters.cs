namespace Belrador.Common.Modules.Startup
{
    /// <summary>
    /// What an instrument and its core need at start-up.
    /// </summary>
    public interface IStartupParameters<TConfiguration>
    {
        TConfiguration Configuration { get; }
    }
}
