/*
 * default(ConnectionType) is 0, which matches neither UDP (4) nor TCP (5).
 */
namespace Mconsole.Commom.Communication;

public enum ConnectionType
{
	UDP = 4,
	TCP = 5
}
