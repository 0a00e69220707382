// Stand-in for Lidgren.Network's NetConnectionStatus: the states a connection goes through.
namespace Lidgren.Network
{
	public enum NetConnectionStatus : byte
	{
		None,
		InitiatedConnect,
		Connected,
		Disconnecting,
		Disconnected
	}
}
