/*
 * Passes each value change to two view models and, on every second call, also sends it to a data
 * model as a WebSocketModel; the IsEable flag alternates to pick the path. All three setters must
 * run first, because the view models are used on every call.
 */
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Stereotype;
using System;

namespace Mconsole.Commom.Models.Mediator
{
    public class GainMediator : MediatorBase
    {
        bool IsEable = false;
        IChange ViewModelA;
        IChange ViewModelB;
        IChange DataModel;

        public override void ValueChangeInvoke<T>(T data, IChange change)
        {
            if (IsEable)
            {
                ViewModelA.Change<T>(data);
                ViewModelB.Change<T>(data);

                WebSocketModel webSocketModel = new WebSocketModel();
                // Convert.ChangeType throws InvalidCastException unless data is a string or
                // IConvertible, which limits what T can be.
                var jsonArgs = (String)Convert.ChangeType(data, typeof(String));
                webSocketModel.SetParam(jsonArgs);

                webSocketModel.SetResult(jsonArgs);
                DataModel.Change(webSocketModel);

                IsEable = false;
            }
            else
            {
                ViewModelA.Change<T>(data);
                ViewModelB.Change<T>(data);
                IsEable = true;
            }
        }

        public void SetViewModelA(IChange data)
        {
            this.ViewModelA = data;
        }

        public void SetViewModelB(IChange data)
        {
            this.ViewModelB = data;
        }

        public void SetDataModel(IChange data)
        {
            this.DataModel = data;
        }
    }

}
