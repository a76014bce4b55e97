/*
 * Two-way conversion between EQPresetModel and a string form.
 */
using DevOperate;

namespace Mconsole.Commom.Interface;

public interface IEQPreset
{
	string ObjeceToDictString(EQPresetModel data);

	EQPresetModel DictStringToObjece(string json);
}
