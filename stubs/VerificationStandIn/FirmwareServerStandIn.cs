// Stand-in for the firmware resource server, which can't be had here. The project's own client
// (002 FirmwareUpdateSercice) downloads encrypted firmware files from that server and reads them;
// this replacement answers the way an unreachable server does: every web upgrade is refused and
// no firmware file is read, so the batch dialog's upgrade stays off while its backup works.
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Interface;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace VerificationStandIn
{
    public class FirmwareServerStandIn : IFirmwareUpdate
    {
        public Task<IResult> UpDate_Web(string filePath, string addressBase, string http, IProgress<int> progress, CancellationToken cts)
            => Task.FromResult<IResult>(new Result { Success = false, Message = "firmware server unreachable" });

        public object ReadUpdateFile(string path, out uint proid)
        {
            proid = 0;
            return null;
        }

        public void Dispose()
        {
        }
    }
}
