/*
 * Converts an EQPresetModel to and from a string form.
 */
using DevOperate;

namespace Mconsole.Commom.Interface
{
    public interface IEQPreset
    {
        EQPresetModel DictStringToObjece(string json);
        string ObjeceToDictString(EQPresetModel data);
    }
}
