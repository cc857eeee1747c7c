// STAND-IN, not Microsoft's interop assembly: the few interfaces of the Windows Firewall COM
// library (NetFwTypeLib, ProgID "HNetCfg.FwMgr") that the app calls. There is no COM here, so
// nothing implements them and the app's own error path runs where it creates the firewall manager.
namespace NetFwTypeLib
{
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }
    }
}
