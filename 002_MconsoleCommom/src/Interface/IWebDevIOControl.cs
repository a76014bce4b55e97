using DevOperate;
using DevOperate.Interfaces;
using System.Threading.Tasks;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// Sends a frame to a device known by its key and address and gives back the outcome.
    /// </summary>
    public interface IWebDevIOControl
    {
        Task<IResult> APICommunication(string key, string ipAddress, DataFrame frame);
    }
}
