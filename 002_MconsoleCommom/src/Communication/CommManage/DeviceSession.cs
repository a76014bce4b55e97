/*
 * Wraps one connection with an outgoing frame queue drained by a background loop that starts in
 * the constructor. Callers enqueue frames; the loop sends them one at a time and re-queues any
 * frame whose send reports failure. When the queue is empty it waits 500 ms between checks and, if
 * a heartbeat interval is set, sends a heartbeat command. Incoming data from the connection is
 * re-raised as PacketReceived tagged with this session's DeviceId. A channel disconnect is
 * reported through Heartbeat_Event with an error code, and Dispose stops the loop before
 * disconnecting the channel.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.AppHelper;
using Mconsole.Commom.Communication.Http;
using Mconsole.Commom.Communication.Interface;

namespace Mconsole.Commom.Communication.CommManage
{
    public sealed class DeviceSession : IDeviceSession, IDisposable
    {
        /// <summary>
        /// Taken from the connection's token on each read, not cached.
        /// </summary>
        public string DeviceId => _connection.ConnectionToken;

        public event Action<string, DataFrame> PacketReceived;

        public event Action<string> Heartbeat_Event;
        public event Action<string> TimeOut_Event;


        private readonly IConnection _connection;
        private ConcurrentQueue<DataFrame> _sendQueue = new ConcurrentQueue<DataFrame>();
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly Task _ioTask;
        private readonly int _heatbeatInterval;
        private readonly int _timeOut;
        private readonly int _timeOutNum;
        AutoResetEvent _receivedReset;

        public DeviceSession(IConnection channel)
        {
            _connection = channel;
            // The send loop starts before the data and disconnect handlers are attached.
            _ioTask = SendTask();
            _connection.DataReceived += OnChannelData;
            // Disconnects are reported on the heartbeat event, so its subscribers must tell the
            // ErrorCode.Disconect string apart from a device id.
            _connection.Disconnected += (c, d) =>
            {
                var enum_val = Heartbeat_Event;
                enum_val?.Invoke(ErrorCode.Disconect);
            };

        }

        public void EnqueueSend(DataFrame packet)
        {
            _sendQueue.Enqueue(packet);
        }

        /// <summary>
        /// The connection's own id argument is ignored; subscribers always receive this session's
        /// DeviceId.
        /// </summary>
        private void OnChannelData(string id, DataFrame data)
        {
            var enum_val = PacketReceived;
            enum_val?.Invoke(this.DeviceId, data);
        }

        /// <summary>
        /// Runs until Dispose cancels _cts. Neither the Delay nor the Send receives the token, so
        /// the loop only notices cancellation after the current send or delay finishes.
        /// </summary>
        private async Task SendTask()
        {
            var lastSendAction = DateTime.Now;
            while (!_cts.IsCancellationRequested)
            {
                try
                {
                    // A dequeued frame is sent immediately with no delay, so a full queue drains
                    // back to back.
                    if (_sendQueue.TryDequeue(out var frame))
                    {
                        var success = await _connection.Send(frame);
                        lastSendAction = DateTime.Now;
                        // A failed frame goes to the tail of the queue, behind frames added
                        // meanwhile, so send order is not kept after a failure. lastSendAction is
                        // updated on failure too.
                        if (!success)
                        {
                            _sendQueue.Enqueue(frame);
                        }
                    }
                    else
                    {
                        // The heartbeat branch runs only when _heatbeatInterval is positive and
                        // only while the queue is empty. The interval is measured in seconds since
                        // the last send attempt of any kind.
                        if (_heatbeatInterval > 0)
                        {
                            var stamp = (DateTime.Now - lastSendAction).TotalSeconds;
                            if (stamp >= _heatbeatInterval)
                            {
                                lastSendAction = DateTime.Now;
                                Loghelper.Info_All($"Send heartbeat of {Thread.CurrentThread.Name}.");

                                var cmd = DataFrame.Create(EnCommand.Cmd_Heartbeat);
                                // The heartbeat send is not awaited and its result is not checked,
                                // so the event below fires whether or not it succeeds.
                                _connection.Send(cmd).ConfigureAwait(false);

                                var enum_val = Heartbeat_Event;
                                enum_val?.Invoke(this.DeviceId);
                            }
                        }

                        await Task.Delay(500);
                    }
                }
                catch (OperationCanceledException ex)
                {
                }
                catch (Exception ex)
                {
                    Loghelper.Error_All($"Exception of {Thread.CurrentThread.Name}.Info:{ex.Message },Stack:{ex.StackTrace}");
                }
            }
        }

        public void Dispose()
        {
            _cts.Cancel();
            // Waits at most 2 seconds for the loop to exit, and exceptions from the wait are
            // swallowed. The finally block disconnects the channel even if the loop is still
            // mid-send, for example during a 10-second HTTP timeout.
            try { _ioTask.Wait(2000); }
            catch (Exception ex)
            {

            }
            finally
            {
                _connection.Disconnect();
            }
        }

        /// <summary>
        /// Removes at most 11 items: for example, with 20 queued items count reaches 11 on the
        /// eleventh dequeue and the loop breaks, leaving 9.
        /// </summary>
        public static void QueueClear<T>(ref ConcurrentQueue<T> q)
        {
            var count = 0;
            while (q.TryDequeue(out T packet))
            {
                count++;
                if (count > 10)
                {
                    break;
                }
            }
        }

        public void UpdateUrl(string url)
        {
            _connection.URL = url;
        }
    }


}
