/*
 * Eleven zero-based markers, from Online (0) to SyncData (10).
 */
namespace Mconsole.Commom.Communication;

public enum ReadMark
{
	Online,
	Read,
	LoadFact,
	SaveFact,
	LoadFile,
	Copy,
	ReadAll,
	Refresh,
	LoadChannel,
	CopyChannel,
	SyncData
}
