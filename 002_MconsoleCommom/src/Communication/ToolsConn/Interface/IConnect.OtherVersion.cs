/*
 * Synchronous connection contract for getting and setting status, closing, and sending a DataFrame
 * with a bool result.
 */
using DevOperate;

namespace Mconsole.Commom.Communication.ToolsConn.Interface;

public interface IConnect
{
	bool GetConnStatus();

	void SetConnStatus(bool state);

	void CloseConn();

	bool DataSending(DataFrame data);
}
