// Stand-in for Lidgren.Network's NetIncomingMessageType: what a message read from a peer holds.
namespace Lidgren.Network
{
	public enum NetIncomingMessageType
	{
		StatusChanged,
		ConnectionApproval,
		Data
	}
}
