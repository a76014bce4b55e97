/*
 * Base view model for amplifier function modules. The constructor records the current device guid
 * and then calls the CreateData hook. The language, preset-lock and data hooks are empty virtuals
 * for subclasses to fill. Dispose forces a garbage collection.
 */
using AppHelper;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.MVVM;
using Mconsole.Controls;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows;

namespace Mconsole.Modules.ViewModels.FunctionModule.AMP
{
    public class AMPBaseModel : BindableBase, IDisposable
    {
        protected string _guid;
        private bool _lock;
        public AMPBaseModel()
        {
            // Fixed at construction, so the instance stays tied to the device that was current
            // when it was built.
            _guid = CurMess?.DevGuid;
            // A virtual call from the base constructor runs a subclass override before that
            // subclass's constructor body.
            CreateData();
        }

        public DevMess CurMess
        {
            get
            {
                return Dictionaries.curDevMess;
            }
        }
        public DevRelatedInfo CurDevRel
        {
            get
            {
                if (Dictionaries.curDevMess?.DevGuid == null)
                    return null;
                return Dictionaries.curDevRelatedInfo[Dictionaries.curDevMess.DevGuid];
            }
        }
        public bool Lock
        {
            get { return _lock; }
            set { this.SetProperty(ref _lock, value); }
        }
        protected virtual void CreateData()
        {

        }
        #region 语言切换
        protected virtual void LanguageSwitching(string obj)
        {

        }
        #endregion
        #region 预设读、保存，窗体参数锁定
        /// <summary>
        /// 窗体参数锁定
        /// </summary>
        public virtual void PresetLockParam_LockObjectChanged()
        {

        }

        #endregion


        #region IDispose支持
        public virtual void Dispose()
        {
            // A subclass that overrides Dispose skips this collection unless it calls the base
            // method.
            GC.Collect();
        }

        #endregion
    }
}
