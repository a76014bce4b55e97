/*
 * Asynchronously loads the preset at an index for a key and returns IResult.
 */
using DevOperate.Interfaces;
using System.Threading.Tasks;

namespace Mconsole.Commom.Interface
{
    public interface IWebDevPreset
    {
        Task<IResult> LoadPreset(int index, string key);
    }
}
