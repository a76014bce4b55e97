/*
 * Named participant holding a MediatorBase and accepting generic ValueChange notifications.
 */
using Mconsole.Commom.Models.Mediator;

namespace Mconsole.Commom.Interface;

public interface IChange
{
	MediatorBase Mediator { get; set; }

	string Name { get; set; }

	void ValueChange<T>(T data);
}
