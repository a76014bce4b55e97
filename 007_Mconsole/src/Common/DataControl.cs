/*
 * Builds the device menu at startup and loads each device's module and parameter files. GetAllData
 * is the entry point. GetDeviceData reads the device lists from the Rs485 and Ethernet folders,
 * builds MenuList through MakeMenuList and sets MenuMaked. Only when that flag is true does
 * MakeDevModelAndParam re-read the same folders, match devices to the built menu entries and fill
 * modList and paramList, which GetAllData then passes to Dbase one by one. MakeDevModelAndParam
 * reads MenuList, so it must run after MakeMenuList, and progress texts go out through a
 * SettingControl delegate wired to MessageHub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Mconsole.Commom.Models;
using System.IO;
using Mconsole.Commom.Helper;

namespace Mconsole.Common
{
    public partial class DataControl
    {
        /// <summary>
        /// 菜单Menu的列表源
        /// </summary>
        public static ObservableCollection<MenuInfo> MenuList = new ObservableCollection<MenuInfo>();
        /// <summary>
        /// 模块列表
        /// </summary>
        private static List<ModIndexModel> modList { get; set; }
        /// <summary>
        /// Parameter-file entries (key and path) that MakeDevModelAndParam builds and GetAllData
        /// reads; like modList, it is replaced only when at least one device is found.
        /// </summary>
        private static List<ParamModel> paramList { get; set; }
        /// <summary>
        /// True only when GetDeviceData found at least one device and built the menu and read the
        /// RS485 interface file without an exception; GetAllData loads files only when it is true.
        /// </summary>
        public static bool MenuMaked = false;

        /// <summary>
        /// 获取设备菜单
        /// </summary>
        private static void GetDeviceData()
        {
            try
            {
                //主程序所在目录
                var Programpath = AppDomain.CurrentDomain.BaseDirectory;
                // Devices come from two folders under the program directory, and Rs485 devices are
                // placed before Ethernet ones in devList.
                var interfaceFile1 = Path.Combine(Programpath, @"Device\Rs485\");
                var interfaceFile2 = Path.Combine(Programpath, @"Device\Ethernet\");

                List<DeviceModel> devList = new List<DeviceModel>();
                List<DeviceModel> _485list = Dbase.GetDeviceFromFile(interfaceFile1);
                List<DeviceModel> _Ethernet = Dbase.GetDeviceFromFile(interfaceFile2);

                if (_485list.Count != 0)
                {
                    devList.AddRange(_485list);
                }
                if (_Ethernet.Count != 0)
                {
                    devList.AddRange(_Ethernet);
                }

                // With no device in either folder the menu is left as it was, and GetAllData loads
                // nothing.
                if (devList.Count >= 1)
                {
                    MakeMenuList(devList);

                    // The RS485 interface file is read only after the menu is built; if reading it
                    // throws, the catch below clears MenuMaked although MenuList has already been
                    // replaced.
                    var interfaceFile = Path.Combine(Programpath, @"Device\Rs485\" + "RS485_Com_Interface" + ".json");
                    //导入RS485配置
                    Dbase.GetComInterface(interfaceFile);//导入配置文件Modbus参数

                    MenuMaked = true;
                }
                else
                {
                    MenuMaked = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading devices, building the menu or reading the interface
                // file ends here and leaves the flag false.
                MenuMaked = false;
            }
        }

        /// <summary>
        /// 生成设备的指令和参数数据
        /// </summary>
        private static void MakeDevModelAndParam()
        {
            //主程序所在目录
            var Programpath = AppDomain.CurrentDomain.BaseDirectory;
            // The device folders are read again here, in the same Rs485-then-Ethernet order as in
            // GetDeviceData.
            var interfaceFile1 = Path.Combine(Programpath, @"Device\Rs485\");
            var interfaceFile2 = Path.Combine(Programpath, @"Device\Ethernet\");

            List<DeviceModel> devList = new List<DeviceModel>();
            List<DeviceModel> _485list = Dbase.GetDeviceFromFile(interfaceFile1);
            List<DeviceModel> _Ethernet = Dbase.GetDeviceFromFile(interfaceFile2);

            if (_485list.Count != 0)
            {
                devList.AddRange(_485list);
            }
            if (_Ethernet.Count != 0)
            {
                devList.AddRange(_Ethernet);
            }

            if (devList.Count >= 1)
            {
                List<ModIndexModel> moduleFiles = new List<ModIndexModel>();
                List<ParamModel> paramFiles = new List<ParamModel>();
                // Walks every entry of every MenuInfo that has a Menulist, so MakeMenuList must
                // have run first; a device belongs to an entry when its IsoLanguage equals the
                // entry's Translation, which MakeMenuList set to the type's SimpleType.
                foreach (DevInterface item in MenuList.Where(m => m.Menulist != null).SelectMany(m => m.Menulist))
                {
                    foreach (DeviceModel d in devList)
                    {
                        if (d.IsoLanguage == item.Translation)
                        {
                            // Split always gives at least one piece; empty pieces, such as the one
                            // after a trailing '#', are skipped.
                            List<string> np = d.NotifyParamKey.Split('#').ToList();
                            if (np.Count >= 1)
                            {
                                for (int i = 0; i < np.Count; i++)
                                {
                                    if (!string.IsNullOrEmpty(np[i]))
                                    {
                                        // The key joins the trimmed menu name, "ZW", the trimmed
                                        // device type, '#' and the file name: name "Meter", type
                                        // "PM" and piece "a.json" give "MeterZWPM#a.json", with
                                        // "a.json" as the path.
                                        string key = item.Name.Trim() + "ZW" + d.Type.Trim() + "#" + np[i];
                                        string path = np[i];
                                        ModIndexModel model = new ModIndexModel
                                        {
                                            Key = key,
                                            Path = path
                                        };
                                        moduleFiles.Add(model);
                                    }
                                }
                            }
                            // Command files are keyed the same way as the notify files and go into
                            // the same module list after them.
                            List<string> cp = d.CmdParamKey.Split('#').ToList();
                            if (cp.Count >= 1)
                            {
                                for (int i = 0; i < cp.Count; i++)
                                {
                                    if (!string.IsNullOrEmpty(cp[i]))
                                    {
                                        string key = item.Name.Trim() + "ZW" + d.Type.Trim() + "#" + cp[i];
                                        string path = cp[i];
                                        ModIndexModel model = new ModIndexModel
                                        {
                                            Key = key,
                                            Path = path
                                        };
                                        moduleFiles.Add(model);
                                    }
                                }
                            }
                            // The test trims ParamFileKey; the key uses the untrimmed value, and
                            // the path is ModelParamFiles.
                            if (!string.IsNullOrEmpty(d.ParamFileKey.Trim()))
                            {
                                string key = item.Name.Trim() + "ZW" + d.Type.Trim() + "#" + d.ParamFileKey;
                                ParamModel model = new ParamModel
                                {
                                    Key = key,
                                    Path = d.ModelParamFiles
                                };
                                paramFiles.Add(model);
                            }
                        }
                    }
                }
                // Both lists are assigned only here, so a call that finds no devices leaves what
                // an earlier call stored.
                modList = moduleFiles;
                paramList = paramFiles;
            }
        }

        /// <summary>
        /// /// 制作主菜单列表
        /// </summary>
        private static void MakeMenuList(List<DeviceModel> devList)
        {
            // One device stands for each Type: the first one in that group whose IsoLanguage
            // equals its Translation.
            List<DeviceModel> distDevList = devList.GroupBy(p => p.Type).
                                            Select(g => g.FirstOrDefault(p => p.IsoLanguage.Equals(p.Translation))).ToList();


            // Menu entries follow DisplayOrder, and each entry's SubMenuData holds one SubMenu per
            // device of that Type, in devList order.
            List<DevInterface> typeMenus = distDevList.OrderBy(p => p.DisplayOrder).Select(p => new DevInterface
            {
                Name = p.SimpleType,
                Translation = p.SimpleType,
                IsoLanguage = p.SimpleTypeEn,
                SubMenuData = devList.Where(g => g.Type.Equals(p.Type)).Select(
                    g => new SubMenu()
                    {
                        SubMenuTransLationList = g.SimpleModelNameList,
                        Tranlationlist = g.ModelNameList,
                        IsoLanguage = g.IsoLanguage
                    }).ToList()
            }).ToList();


            foreach (DevInterface item in typeMenus)
            {
                // Before the insert below, SubMenuData[0] is the first device of the type, so the
                // models collected are those of devices whose Translation appears in that device's
                // SimpleModelNameList.
                var matchingDevices = devList.Where(p => p.Translation.Equals(item.Translation)).ToArray();
                string name = item.Name;
                string number = "";
                for (int a = 0; a < matchingDevices.Length; a++)
                {
                    if (item.SubMenuData[0].SubMenuTransLationList.Contains(matchingDevices[a].Translation))
                    {
                        // Each model is followed by '/': models "A1" and "B2" give "A1/B2/".
                        number = number + matchingDevices[a].Model + "/";
                    }
                }
                // The summary entry goes first, so from here on SubMenuData[0] is this entry and
                // the device entries start at index 1.
                item.SubMenuData.Insert(0, new SubMenu()
                {
                    SubMenuTransLationList = "on",
                    Tranlationlist = name,
                    Models = number
                });

                string isoLanguage = item.IsoLanguage;
                // A '/' would split the path, so a translation "A/B" looks in a folder named
                // "A@B"; if that folder is missing, the shared default image is used.
                string typeMd = item.Translation.Replace("/", "@");
                var mcf = Path.Combine(DataControl.GetCurrentFilePath("DevInterface", isoLanguage), typeMd);
                if (Directory.Exists(mcf))
                {
                    item.DevImgPath = mcf + @"\device.png";
                }
                else
                {
                    item.DevImgPath = @"Image/DeviceJsons/device.png";
                }
            }

            MenuInfo tempInfo = null;
            // Entries are grouped by IsoLanguage, which holds the type's SimpleTypeEn, giving one
            // MenuInfo per group with the group key as its header.
            MenuList = new ObservableCollection<MenuInfo>(
                from p1 in typeMenus
                group p1 by p1.IsoLanguage into g1
                select new MenuInfo()
                {
                    Header = g1.Key,
                    Menulist = g1.ToObservableCollection(),
                    Displayorder = 1
                }
                                );
            // The group whose header equals the current culture's two-letter code (for example
            // "en") is marked checked; if none matches, none is checked.
            tempInfo = MenuList.FirstOrDefault(p => p.Header.Equals(SysGlobal.CultureType.TwoLetterISOLanguageName));
            if (tempInfo != null) tempInfo.IsChecked = true;
            // A fixed "more" group is appended last, with Displayorder 2 and a single "ok" entry.
            MenuList.Insert(MenuList.Count(), new MenuInfo()
            {
                Header = "more",
                Displayorder = 2,
                Menulist = new ObservableCollection<DevInterface>() { new DevInterface() { Name = "ok" } }
            });
        }

        /// <summary>
        /// 获取我的设备数据
        /// </summary>
        public static void GetAllData()
        {
            // Progress texts go through this instance's delegate, which is wired to MessageHub and
            // so reaches the debug output.
            SettingControl reporter = new SettingControl();
            reporter.richTextBox_LoadAllData += MessageHub.OnMessage;
            reporter.richTextBox_LoadAllData(I18N("Program.Loading.LoadDevices"));
            reporter.richTextBox_LoadAllData(I18N("AllUI.PLwaiting"));

            try
            {
                //加载设备列表
                GetDeviceData();
                //加载模块配置文件	
                if (MenuMaked)
                {
                    // Module files are loaded before parameter files, and each file is announced
                    // with its path before it is loaded.
                    MakeDevModelAndParam();
                    foreach (ModIndexModel item in modList)
                    {
                        reporter.richTextBox_LoadAllData(I18N("Program.Loading.LoadDeviceModules") + @"：[" + item.Path + "]");
                        Dbase.getModParamFromFile(item.Key, item.Path);
                    }

                    reporter.richTextBox_LoadAllData(I18N("AllUI.PLwaiting"));
                    //加载Modbus解析模块配置文件参数
                    foreach (ParamModel item in paramList)
                    {
                        reporter.richTextBox_LoadAllData(I18N("Program.Loading.LoadDeviceParamFile") + @"：[" + item.Path + "]");
                        Dbase.getModbusParamFromFile(item.Key, item.Path);
                    }

                    // "Over" is sent only when every file has loaded; an exception anywhere ends
                    // loading in the empty catch below.
                    reporter.richTextBox_LoadAllData("Over");
                }
            }
            catch (Exception ex)
            {
            }
        }

        private static class MessageHub
        {
            /// <summary>
            /// A public static delegate, so it can be replaced before GetAllData runs to send the
            /// texts elsewhere.
            /// </summary>
            public static Action<string> OnMessage = message => System.Diagnostics.Debug.WriteLine(message);
        }
    }
}
