/*
 * Holds the bindable state of one device entry in a device menu. It covers identity (Guid, Name,
 * No, Key), connection details, status and lock flags, and a SubMenus collection of the same type
 * so entries can nest into a tree. Every settable property goes through Prism's SetProperty, which
 * stores the value and raises PropertyChanged only when the new value differs from the old one, so
 * a bound view refreshes field by field. Setting Key also announces a change to Title. The class
 * is partial, and its commands and DeviceInfo are read-only from outside.
 */
using DevOperate;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Calvonia.Modules.Models
{
    public partial class DeviceMenuModel : BindableBase
    {
        /// <summary>
        /// Backing field exposed read-only through DeleteCommand, so only code inside the class can
        /// assign the command.
        /// </summary>
        private DelegateCommand _deleteCommand;

        public DeviceMenuModel()
        {
        }

        public DeviceMenuModel(Action delete, Action refresh, Action mute)
        {
        }

        public DelegateCommand DeleteCommand => _deleteCommand;
        /// <summary>
        /// Get-only auto-properties, so RefreshCommand and MuteCommand can be assigned only during
        /// construction and never raise change notification.
        /// </summary>
        public DelegateCommand RefreshCommand { get; }
        public DelegateCommand MuteCommand { get; }

        private string _guid;
        public string Guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value); }
        }

        private ProGain _mainGain;
        public ProGain MainGain
        {
            get { return _mainGain; }
            set { SetProperty(ref _mainGain, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _No;
        public string No
        {
            get { return _No; }
            set { SetProperty(ref _No, value); }
        }

        private bool _MutVisibility;
        public bool MutVisibility
        {
            get { return _MutVisibility; }
            set { SetProperty(ref _MutVisibility, value); }
        }

        private string _key;
        public string Key
        {
            get { return _key; }
            // After storing the key it also raises PropertyChanged for Title, even when the key
            // was unchanged, so anything bound to Title re-reads it; the value held in _title is
            // not touched here.
            set { SetProperty(ref _key, value);RaisePropertyChanged("Title"); }
        }

        private string _title;
        [Mconsole.Commom.Attributes.Language]
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        /// <summary>
        /// Get-only, so it can be assigned only during construction, and it raises no change
        /// notification.
        /// </summary>
        public DevOperate.DevRelatedInfo DeviceInfo { get; }
        private AMPDeviceMark _deviceMark;
        public AMPDeviceMark DeviceMark
        {
            get { return _deviceMark; }
            set { SetProperty(ref _deviceMark, value); }
        }

        private ProFactoryName _factoryName;
        public ProFactoryName FactoryName
        {
            get { return _factoryName; }
            set { SetProperty(ref _factoryName, value); }
        }

        private string _connAddress;
        public string ConnAddress
        {
            get { return _connAddress; }
            set { SetProperty(ref _connAddress, value); }
        }

        private DeviceStatus _tatus;
        public DeviceStatus Status
        {
            get { return _tatus; }
            set { SetProperty(ref _tatus, value); }
        }

        private ProDeviceLockStatus _lockStatus;
        public ProDeviceLockStatus LockStatus
        {
            get { return _lockStatus; }
            set { SetProperty(ref _lockStatus, value); }
        }
        private bool _isNet;
        public bool IsNet
        {
            get { return _isNet; }
            set { SetProperty(ref _isNet, value); }
        }
        private bool _isWeb;
        public bool IsWeb
        {
            get { return _isWeb; }
            set { SetProperty(ref _isWeb, value); }
        }
        private bool _connVisible;
        public bool ConnVisible
        {
            get { return _connVisible; }
            set { SetProperty(ref _connVisible, value); }
        }
        private bool _unknownDevice;
        public bool UnknownDevice
        {
            get { return _unknownDevice; }
            set { SetProperty(ref _unknownDevice, value); }
        }

        private string netDelay;
        public string NetDelay
        {
            get { return netDelay; }
            set { SetProperty(ref netDelay, value); }
        }

        /// <summary>
        /// Held as a string rather than a color type, so any conversion for display happens in the
        /// binding or before assignment.
        /// </summary>
        private string netDelayColor;
        public string NetDelayColor
        {
            get { return netDelayColor; }
            set { SetProperty(ref netDelayColor, value); }
        }
        private bool _isVirtualtDev;
        public bool IsVirtualtDev
        {
            get { return _isVirtualtDev; }
            set { SetProperty(ref _isVirtualtDev, value); }
        }
        private bool _isNode;
        public bool IsNode
        {
            get { return _isNode; }
            set { SetProperty(ref _isNode, value); }
        }
        private bool _isLock;
        public bool IsLock
        {
            get { return _isLock; }
            set { SetProperty(ref _isLock, value); }
        }
        private bool _isLocation;
        public bool IsLocation
        {
            get { return _isLocation; }
            set { SetProperty(ref _isLocation, value); }
        }
        private bool _hasCustomerVerify;
        public bool HasCustomerVerify
        {
            get { return _hasCustomerVerify; }
            set { SetProperty(ref _hasCustomerVerify, value); }
        }

        private Enum_ConnectType _ConnectType;
        public Enum_ConnectType ConnectType
        {
            get { return _ConnectType; }
            set { SetProperty(ref _ConnectType, value); }
        }

        /// <summary>
        /// Changing it only notifies bindings; no other state in this class reacts to selection.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Child entries of the same type, giving a tree of any depth; replacing the collection
        /// raises PropertyChanged, while adding or removing children is announced by the
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<DeviceMenuModel> subMenus;
        public ObservableCollection<DeviceMenuModel> SubMenus
        {
            get { return subMenus; }
            set { SetProperty(ref subMenus, value); }
        }

        private Prism.Commands.DelegateCommand<DeviceMenuModel> _updataIPCommand;
        public event Action<DeviceMenuModel> SelectEvent;
    }
}
