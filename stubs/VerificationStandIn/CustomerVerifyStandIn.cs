// Stand-in for the customer verification server, which can't be had here. The project's own
// client (002 CustomerVerifyService) needs that server and its encrypted files; this replacement
// answers every check the way an unreachable or refusing server does: refused. Nothing sets it to accept.
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Interface;

namespace VerificationStandIn
{
    public class CustomerVerifyStandIn : ICustomerVerify
    {
        static IResult Refused() => new Result { Success = false, Message = "verification server refused" };

        public IResult VerifyForDialogWindow(string softwareId, string deviceId) => Refused();
        public IResult FileVerifyForDialogWindow(string deviceId, string path) => Refused();
        public IResult FileVerify(INetDev NetDev, string path) => Refused();
        public IResult FileVerifyForDialogWindow(INetDev NetDev, string path) => Refused();
        public IResult Verify(string softwareId, string deviceId) => Refused();
        public IResult Verify(INetDev NetDev, string deviceId) => Refused();
    }
}
