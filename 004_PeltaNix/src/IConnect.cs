/*
 * Contract each device link meets: connect, close, send a DataFrame, get or set its connection
 * state, and report its settings, plus delegates for receive and send events.
 */
using DevOperate;

namespace PeltaNix;

public interface IConnect
{
    bool Connect();
    void CloseConn();

     bool DataSending(DataFrame data);

    bool GetConnStatus();
    void SetConnStatus(bool state);

    PeltaNix.Model.ConnInfoModel GetConnInfo();
}

public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

public delegate void DataSendEventHandler(object sender, System.EventArgs args);
