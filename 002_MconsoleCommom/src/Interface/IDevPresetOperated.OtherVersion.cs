/*
 * Preset execution, import and export for a device key, plus Cancel, with events for progress (two
 * doubles and a bool), time-out and preset updates.
 */
using System;

namespace Mconsole.Commom.Interface;

public interface IDevPresetOperated
{
	void ExecutePreset(int index, string key);

	bool ImportPresetPackage(string key, string path);

	bool ImportPreset(string key, string path);

	void ExportPresetPackage(string key, string path);

	void Cancel();

	event Action<double, double, bool> ProgressEvent;

	event Action TimeOutEvent;

	event Action PresetUpdateEvent;
}
