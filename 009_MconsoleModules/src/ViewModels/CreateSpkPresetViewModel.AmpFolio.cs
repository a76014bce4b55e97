// Another version's speaker preset creation: its XML "Speaker Folio" and .folio preset tables
// (SaveToFolio, the Edit rows), the preset's binary file and channel records sent to that
// version's amplifier as its own frames (WriteSpkPreset, SpeakPresetSave*, ChannelData over
// CommDataInstance/ModuleAddress/SendSpkPreset), its per-parameter export and lock masks (AllExport,
// AllLock, Spk_ALL*CheckChangeEvent) and its static preset lock (PasswordChange). Nothing in this
// version holds these; its preset file is the JSON SpeakerPresetModel the speaker preset dialog
// writes. Left out of the build.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using DevOperate;
using static DevOperate.XMLCommonHelper;
using System.Xml;
using System.Windows;
using System.Xml.Serialization;
using System.IO.Ports;
using System.Collections.Concurrent;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Linq.Expressions;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Commom.CommonClass;
using Mconsole.Commom.Define;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Language;
using Mconsole.Controls.WinDialog;
using Mconsole.Modules.Helpers;
using Mconsole.Modules.Method.SpeakerPreset;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels.FunctionModule.AMP;
using Mconsole.Modules.ViewModels.FunctionModule.FunctionChildModule.SpeakerPreset_Method;
using Mconsole.RBAC.Models;
using UIHelper = Mconsole.Modules.Method.UIHelper;
using Prism.Commands;
using System.Windows.Documents;
using static System.Net.Mime.MediaTypeNames;


namespace Mconsole.Modules.ViewModels
{
    public partial class CreateSpkPresetViewModel
    {
        /// <summary>
        /// Builds and stores a speaker preset from the dialog's state, then sends it to the
        /// amplifier as a series of frames. Check-box handlers fold each export or lock tick into
        /// four mask fields, which ChannelData and SpeakPresetSaveEnd read later, so ticks must be
        /// settled before saving. SaveToFolio first asks ConfirmAmpMethod, then rewrites the
        /// preset's DataSet node in the XML store and its row in the .folio table; only if all of
        /// that succeeds does WriteSpkPreset run. That method sends the 64-byte header, the
        /// device's preset byte with this preset's bit set, one frame per checked channel, and
        /// closing frames with the masks and totals. newId, Editsp, mode and _path steer both
        /// stages.
        /// </summary>
        private DelegateCommand<SpeakerPreset_ChannelState> _AllExportCommand;

        /// <summary>
        /// Built on first read and kept, so every binding gets the same command; AllExport receives
        /// the clicked row's state.
        /// </summary>
        public DelegateCommand<SpeakerPreset_ChannelState> AllExportCommand => _AllExportCommand ?? (_AllExportCommand = new DelegateCommand<SpeakerPreset_ChannelState>(AllExport));


        private DelegateCommand<SpeakerPreset_ChannelState> _AllLockCommand;

        public DelegateCommand<SpeakerPreset_ChannelState> AllLockCommand => _AllLockCommand ?? (_AllLockCommand = new DelegateCommand<SpeakerPreset_ChannelState>(AllLock));


        /// <summary>
        /// Handles the two all-export rows. Address 0x8004 passes index 0 and 0x8005 passes index 1
        /// to UpdateCheckStates, together with the row's check state and the current _spkAllValue,
        /// and the result replaces the mask. Any other address leaves the mask alone.
        /// </summary>
        private void AllExport(SpeakerPreset_ChannelState state)
        {
            if (state.ParamAddr == 0x8004)
            {
                uint AllValue = UpdateCheckStates(0, (bool)state.Checked, _spkAllValue);
                _spkAllValue = AllValue;
            }
            if (state.ParamAddr == 0x8005)
            {
                uint Value = UpdateCheckStates(1, (bool)state.Checked, _spkAllValue);
                _spkAllValue = Value;
            }
        }

        /// <summary>
        /// Works like AllExport, but for the two all-lock rows, 0x8006 and 0x8007, on
        /// _spkLockAllValue.
        /// </summary>
        private void AllLock(SpeakerPreset_ChannelState state)
        {
            if (state.ParamAddr == 0x8006)
            {
                uint AllValue = UpdateCheckStates(0, (bool)state.Checked, _spkLockAllValue);
                _spkLockAllValue = AllValue;
            }
            if (state.ParamAddr == 0x8007)
            {
                uint Value = UpdateCheckStates(1, (bool)state.Checked, _spkLockAllValue);
                _spkLockAllValue = Value;
            }
        }

        private void Spk_ALLLocktCheckChangeEvent(SpeakerPreset_ChannelState obj)
        {
            // With the input module shown, the clicked row is ignored and every selected row
            // flagged as input is folded in turn into the input lock mask, each by its own index.
            // A later row therefore sees the mask left by the earlier one. Otherwise only the
            // clicked row is folded, by its index, into _spkLockAllValue.
            if ((bool)ModuleVisible.Fun_InputModule)
            {
                // ToList takes a snapshot, so changes to SelectedItems during the walk don't
                // affect it; with no input rows nothing changes.
                var model = SelectedItems.ToList().Where(x => x.IsInputModel == true).ToList();
                if (model.Count != 0)
                {
                    model.ForEach(x =>
                    {
                        if (x.ParamAddr == 0x8006)
                        {
                            UInt32 AllValue = UpdateCheckStates((int)x.index, (bool)x.Checked, _spkInputLockAllValue);
                            _spkInputLockAllValue = AllValue;
                        }
                        if (x.ParamAddr == 0x8007)
                        {
                            UInt32 Value = UpdateCheckStates((int)x.index, (bool)x.Checked, _spkInputLockAllValue);
                            _spkInputLockAllValue = Value;
                        }
                    }
                    );
                }
            }
            else
            {
                // Unlike AllLock, which uses the fixed indices 0 and 1, this uses the row's own
                // index.
                if (obj.ParamAddr == 0x8006)
                {
                    UInt32 AllValue = UpdateCheckStates((int)obj.index, (bool)obj.Checked, _spkLockAllValue);
                    _spkLockAllValue = AllValue;
                }
                if (obj.ParamAddr == 0x8007)
                {
                    UInt32 Value = UpdateCheckStates((int)obj.index, (bool)obj.Checked, _spkLockAllValue);
                    _spkLockAllValue = Value;
                }
            }
        }

        private void Spk_ALLExportCheckChangeEvent(SpeakerPreset_ChannelState obj)
        {
            // Mirrors the lock handler for export, using addresses 0x8004 and 0x8005. Input rows
            // go into _spkInputExportAllValue; otherwise the clicked row goes into _spkAllValue.
            if ((bool)ModuleVisible.Fun_InputModule)
            {
                var model = SelectedItems.ToList().Where(x => x.IsInputModel == true).ToList();
                if (model.Count != 0)
                {
                    model.ForEach(x =>
                    {
                        if (x.ParamAddr == 0x8004)
                        {
                            uint AllValue = UpdateCheckStates((int)x.index, (bool)x.Checked, _spkInputExportAllValue);
                            _spkInputExportAllValue = AllValue;
                        }
                        if (x.ParamAddr == 0x8005)
                        {
                            uint Value = UpdateCheckStates((int)x.index, (bool)x.Checked, _spkInputExportAllValue);
                            _spkInputExportAllValue = Value;
                        }
                    }
                    );
                }
            }
            else
            {
                if (obj.ParamAddr == 0x8004)
                {
                    uint AllValue = UpdateCheckStates((int)obj.index, (bool)obj.Checked, _spkAllValue);
                    _spkAllValue = AllValue;
                }
                if (obj.ParamAddr == 0x8005)
                {
                    uint Value = UpdateCheckStates((int)obj.index, (bool)obj.Checked, _spkAllValue);
                    _spkAllValue = Value;
                }
            }
        }

        private void PasswordChange()
        {
            // Runs UnlockProcessing first, then sets the lock type from the password. Any text
            // with a non-blank character gives 1; null, empty or blank gives 0, so "  " leaves the
            // preset unlocked.
            PresetLockParam.UnlockProcessing();
            if (!string.IsNullOrWhiteSpace(PassWord))
            {
                PresetLockParam.LockType = 1;
            }
            else
            {
                PresetLockParam.LockType = 0;
            }
        }

        // The Edit branch of OnDialogOpened: a row of the other version's preset table.
        private void EditFolioRow(DirectoryItem data)
        {
                    // Editsp is a new object filled from the row by Clone; SaveToFolio later picks
                    // the row to replace by Editsp.ID.
                    Editsp = new DirectoryItem();
                    Editsp.Clone(data, 1);
                    PresetName = data.PreSetName;
                    Edit = true;
                    // A row named "--" ticks nothing. Otherwise each of the row's channel module
                    // names ticks the first selected row with that name. Rows are only ever set,
                    // never cleared, so ticks left from before stay.
                    if(data.PreSetName != "--")
                        data.SpeakPresetChannels.ConvertAll(x => x.ModuleName).ForEach(ModuleName =>
                        {
                            var state = SelectedItems.ToList().Find(item => item.ModuleName == ModuleName.ToString());
                            if (state != null)
                            {
                                state.Checked = true;
                            }
                        });

                    // These write backing fields directly, so whatever the LockChecked and related
                    // property setters do does not run. The values come from the clone, not from
                    // data.
                    _lockChecked = Editsp.PreSetLock;
                    _exportChecked = Editsp.PreSetExport;
                    _lockAllChecked = Editsp.PreSetLockAll;
                    _exportAllChecked = Editsp.PreSetExportAll;

        }

        // The save of ExecuteSaveSpkPreset: the other version's preset tables and device.
        private void SaveToFolio()
        {
                try
                {
                    // A false answer from SpeakPreset(true) ends the save at once: no file is
                    // written and nothing is sent.
                    ConfirmAmpMethod btr = new ConfirmAmpMethod();
                    var BoolSpkFusion = btr.SpeakPreset(true);
                    if (BoolSpkFusion == false)
                    {
                        return;
                    }
                    else
                    {
                        XmlDocument doc = new XmlDocument();
                        var document = MSXML2_DOMDocument60Class();
                        var spk_path = AppDomain.CurrentDomain.BaseDirectory + "Speaker Folio";
                        // 创建目录
                        Directory.CreateDirectory(spk_path);
                        var spk_folio = spk_path + "\\" + "Speaker Folio.xml";
                        // 判断路径是否存在
                        schema(document, spk_folio);
                        // Load throws when the XML file is missing or malformed. The catch at the
                        // end logs it and returns, so WriteSpkPreset never runs.
                        doc.Load(spk_folio);
                        // mode  如果未编辑状态下的创建预设 先判断设备内是否有效预设 再去在XML创建Node节点
                        //edit  编辑状态下的预设的保存,只更新设备XML内有效预设
                        if (mode == "Edit")
                        {
                            List<DirectoryItem> directoryItems = new List<DirectoryItem>();
                            // The node serves only as a flag. When no DataSet has DataID '0x0140'
                            // and nothing is being edited, Editsp is taken from the .folio row
                            // whose ID is newId.
                            var node = doc.SelectSingleNode("Speaker_Config/DataSet[@DataID ='0x0140']");
                            // With no path set, the default .folio under the program folder is
                            // used and kept in _path for later saves.
                            _path = _path ?? AppDomain.CurrentDomain.BaseDirectory + "\\Speaker Folio" + "\\" + "archietus~preset~16x16.folio";
                            // The whole table is read into memory; the same lines are later passed
                            // to UpdateSpeakerConfig to be rewritten.
                            string[] allLines = File.ReadAllLines(_path);
                            directoryItems = SpeakerParser.ParseSpeakerConfig(allLines);
                            // 先确定Edit情况下为新建预设的case情况
                            if (node == null)
                            {
                                if (Editsp == null)
                                {
                                    var model = directoryItems.Find(x => x.ID == newId);
                                    Editsp = model;
                                }
                            }
                            // Editsp must be set here; if it is still null, reading Editsp.ID
                            // throws and the catch logs it. The DataSet found by this ID is the
                            // one removed next.
                            var element = doc.SelectSingleNode($"/Speaker_Config/DataSet[@DataID ={Editsp.ID}]") as XmlElement;

                            // 存在的预设需要先删除节点
                            if (element != null)
                            {
                                // Removing the old node first keeps one DataSet per preset instead
                                // of appending a duplicate.
                                element.ParentNode.RemoveChild(element);
                            }

                            var DataSets = doc.SelectSingleNode($"/Speaker_Config") as XmlElement; ;
                            var newElement = doc.CreateElement("DataSet");
                            var id = newId;
                            var title = PresetName;
                            //配置设备数据
                            newElement.SetAttribute("DataID", id.ToString());
                            newElement.SetAttribute("DataType", "UBYTE");
                            newElement.SetAttribute("DataSteps", "0x0100");
                            newElement.SetAttribute("Title", title.ToString());
                            newElement.SetAttribute("Codes", PassWord);
                            // The modified time is written in the current culture's format.
                            newElement.SetAttribute("Modified", DateTime.Now.ToString());
                            //获取所有上次被解析的数据
                            var Writedata = SpeakerParser.SpeakerPresetCurrent(AmpCommonMethod.bytesR);
                            foreach (var data in Writedata)
                            {
                                var dataSetNode = doc.CreateElement("DataRow");
                                dataSetNode.SetAttribute("DataType", "SYS");
                                string[] parts = data.Split(new[] { " : " }, StringSplitOptions.None);

                                string hexValue = parts[0];
                                string sendValue = parts[1];

                                dataSetNode.SetAttribute("Name", $"{hexValue} : ");
                                // The hex text is parsed and written back as at least two
                                // upper-case digits: "5" becomes "05", "1f" becomes "1F" and "1A3"
                                // stays "1A3".
                                dataSetNode.SetAttribute("IP", $"{Convert.ToInt64(sendValue, 16):X2}");
                                newElement.AppendChild(dataSetNode);
                            }
                            DataSets.AppendChild(newElement);
                            if (Editsp == null)
                            {
                                var model = directoryItems.Where(x => x.ID == newId).FirstOrDefault();
                                position = directoryItems.IndexOf(model);//找到具体下标
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = new Byte[16],
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked,
                                };
                            }
                            else
                            {
                                // The row with Editsp.ID is replaced in place. Its source file,
                                // ID, sample width, steps, valid flags and note are kept, while
                                // the name, password signature, channel list and check flags come
                                // from the dialog; both "Checked" flags take the lock-all and
                                // export-all values. If no row has that ID, model is null and the
                                // copy throws into the catch.
                                var model = directoryItems.Where(x => x.ID == Editsp.ID).FirstOrDefault();
                                position = directoryItems.IndexOf(model);//找到具体下标
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = model.PreSetValid,
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked
                                };
                            }
                            // The XML is saved before the table is rewritten, so if the table
                            // write fails the XML already holds the new preset.
                            XmlCommonHelper.SaveXmlDocument(spk_folio, doc);
                            //写文件
                            if (directoryItems != null)
                            {
                                // The table is rebuilt from the lines read earlier and the updated
                                // rows, then written over the whole file.
                                var WriteFolio = SpeakerParser.UpdateSpeakerConfig(allLines, directoryItems);
                                File.WriteAllLines(_path, WriteFolio);
                            }
                        }
                        else if (mode == "Add")
                        {
                            // Matches the Edit branch step for step, so a change made to one needs
                            // the same change in the other.
                            List<DirectoryItem> directoryItems = new List<DirectoryItem>();
                            var node = doc.SelectSingleNode("Speaker_Config/DataSet[@DataID ='0x0140']");
                            _path = _path ?? AppDomain.CurrentDomain.BaseDirectory + "\\Speaker Folio" + "\\" + "archietus~preset~16x16.folio";
                            string[] allLines = File.ReadAllLines(_path);
                            directoryItems = SpeakerParser.ParseSpeakerConfig(allLines);
                            // 先确定Edit情况下为新建预设的case情况
                            if (node == null)
                            {
                                if (Editsp == null)
                                {
                                    var model = directoryItems.Find(x => x.ID == newId);
                                    Editsp = model;
                                }
                            }
                            var element = doc.SelectSingleNode($"/Speaker_Config/DataSet[@DataID ={Editsp.ID}]") as XmlElement;

                            // 存在的预设需要先删除节点
                            if (element != null)
                            {
                                element.ParentNode.RemoveChild(element);
                            }

                            var DataSets = doc.SelectSingleNode($"/Speaker_Config") as XmlElement; ;
                            var newElement = doc.CreateElement("DataSet");
                            var id = newId;
                            var title = PresetName;
                            //配置设备数据
                            newElement.SetAttribute("DataID", id.ToString());
                            newElement.SetAttribute("DataType", "UBYTE");
                            newElement.SetAttribute("DataSteps", "0x0100");
                            newElement.SetAttribute("Title", title.ToString());
                            newElement.SetAttribute("Codes", PassWord);
                            newElement.SetAttribute("Modified", DateTime.Now.ToString());
                            //获取所有上次被解析的数据
                            var Writedata = SpeakerParser.SpeakerPresetCurrent(AmpCommonMethod.bytesR);
                            foreach (var data in Writedata)
                            {
                                var dataSetNode = doc.CreateElement("DataRow");
                                dataSetNode.SetAttribute("DataType", "SYS");
                                string[] parts = data.Split(new[] { " : " }, StringSplitOptions.None);

                                string hexValue = parts[0];
                                string sendValue = parts[1];

                                dataSetNode.SetAttribute("Name", $"{hexValue} : ");
                                dataSetNode.SetAttribute("IP", $"{Convert.ToInt64(sendValue, 16):X2}");
                                newElement.AppendChild(dataSetNode);
                            }
                            DataSets.AppendChild(newElement);
                            if (Editsp == null)
                            {
                                var model = directoryItems.Where(x => x.ID == newId).FirstOrDefault();
                                position = directoryItems.IndexOf(model);//找到具体下标
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = new Byte[16],
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked
                                };
                            }
                            else
                            {
                                var model = directoryItems.Where(x => x.ID == Editsp.ID).FirstOrDefault();
                                position = directoryItems.IndexOf(model);//找到具体下标
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = model.PreSetValid,
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked
                                };
                            }
                            XmlCommonHelper.SaveXmlDocument(spk_folio, doc);
                            //写文件
                            if (directoryItems != null)
                            {
                                var WriteFolio = SpeakerParser.UpdateSpeakerConfig(allLines, directoryItems);
                                File.WriteAllLines(_path, WriteFolio);
                            }
                        }
                        else
                        {
                            // 确定xml允许设置的最大个数
                            var node = doc.SelectSingleNode("Speaker_Config/DataSet[@DataID >='0x0B00']");
                            if (node == null)
                            {
                                var spk_arch_path = AppDomain.CurrentDomain.BaseDirectory + "Speaker Folio";
                                // 创建目录
                                Directory.CreateDirectory(spk_arch_path);
                                spk_path = spk_arch_path + "\\" + "archietus~preset~16x16.folio";
                                schema(document, spk_path);
                                doc.Load(spk_path);
                            }
                            else
                            {
                                if ((Editsp == null) && (mode == "Edit" || mode == "Add"))
                                {
                                    FlashMessageHelper.Instance.PublishCleanLog("No valid presets can be created");
                                    return;
                                }
                                else
                                {
                                    // Falls back to the default table path when none is set.
                                    _path = _path ?? AppDomain.CurrentDomain.BaseDirectory + "\\Speaker Folio" + "\\" + "archietus~preset~16x16.folio";
                                }
                            }
                            // 需要每次加载之前都需要去获取XML内的有效预设ID，方便根据最新的xml去获取id
                            List<DirectoryItem> directoryItems = new List<DirectoryItem>();
                            _path = _path ?? AppDomain.CurrentDomain.BaseDirectory + "\\Speaker Folio" + "\\" + "archietus~preset~16x16.folio";
                            string[] allLines = File.ReadAllLines(_path);
                            directoryItems = SpeakerParser.ParseSpeakerConfig(allLines);
                            // 先确定Edit情况下为新建预设的case情况

                            if (Editsp == null)
                            {
                                var model = directoryItems.Find(x => x.ID == newId);
                                Editsp = model;
                            }


                            // Removes the node by Editsp.ID as the other branches do; a null
                            // Editsp throws into the catch.
                            var element = doc.SelectSingleNode($"/Speaker_Config/DataSet[@DataID ={Editsp.ID}]") as XmlElement;
                            
                            // 存在的预设需要先删除节点
                            if (element != null)
                            {
                                element.ParentNode.RemoveChild(element);
                            }
                            

                            var DataSets = doc.SelectSingleNode($"/Speaker_Config") as XmlElement; ;
                            var newElement = doc.CreateElement("DataSet");
                            var id = newId;
                            var title = PresetName;
                            //配置设备数据
                            newElement.SetAttribute("DataID", id.ToString());
                            newElement.SetAttribute("DataType", "UBYTE");
                            newElement.SetAttribute("DataSteps", "0x0100");
                            newElement.SetAttribute("Title", title.ToString());
                            newElement.SetAttribute("Codes", PassWord);
                            newElement.SetAttribute("Modified", DateTime.Now.ToString());
                            //获取所有上次被解析的数据
                            var Writedata = SpeakerParser.SpeakerPresetCurrent(AmpCommonMethod.bytesR);
                            foreach (var data in Writedata)
                            {
                                var dataSetNode = doc.CreateElement("DataRow");
                                dataSetNode.SetAttribute("DataType", "SYS");
                                string[] parts = data.Split(new[] { " : " }, StringSplitOptions.None);

                                string hexValue = parts[0];
                                string sendValue = parts[1];

                                dataSetNode.SetAttribute("Name", $"{hexValue} : ");
                                dataSetNode.SetAttribute("IP", $"{Convert.ToInt64(sendValue, 16):X2}");
                                newElement.AppendChild(dataSetNode);
                            }
                            DataSets.AppendChild(newElement);
                            if (Editsp == null)
                            {
                                var model = directoryItems.Where(x => x.ID == newId).FirstOrDefault();
                                position = directoryItems.IndexOf(model);//找到具体下标
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = new Byte[16],
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked,
                                };
                                
                            }
                            else
                            {
                                var model = directoryItems.Where(x => x.ID == Editsp.ID).FirstOrDefault();
                              
                                position = directoryItems.IndexOf(model);//找到具体下标

                               
                                directoryItems[position] = new DirectoryItem
                                {
                                    SourceDataFile = model.SourceDataFile,
                                    ID = model.ID,
                                    BitPerSample = model.BitPerSample,
                                    Steps = model.Steps,
                                    PreSetValid = model.PreSetValid,
                                    Note = model.Note,
                                    PreSetName = PresetName,
                                    Signature = PassWord,
                                    SpeakPresetChannels = SpkChannelState,
                                    PreSetLock = LockChecked,
                                    PreSetExport = ExportChecked,
                                    PreSetLockAll = LockAllIsChecked,
                                    PreSetExportAll = ExportAllIsChecked,
                                    PreSetLockChecked = LockAllIsChecked,
                                    PreSetExportChecked = ExportAllIsChecked,
                                };


                            }
                            // Saved to spk_path, which is either Speaker Folio.xml or, when the
                            // query found nothing, the .folio table loaded above.
                            XmlCommonHelper.SaveXmlDocument(spk_path, doc);
                            //写文件
                            if (directoryItems != null)
                            {
                                var WriteFolio = SpeakerParser.UpdateSpeakerConfig(allLines, directoryItems);
                                File.WriteAllLines(_path, WriteFolio);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    FlashMessageHelper.Instance.PublishCleanLog(ex.ToString());
                    return;
                }
                // Runs only after a completed save; the early returns above skip it as well.
                WriteSpkPreset();
        }

        /// <summary>
        /// Sends frames in a fixed order: the header built from the dialog, the device bytes with
        /// this preset's bit set, one frame per checked channel, then the closing frames. TotalData
        /// has 12288 bytes, room for 512 channel records of 24 bytes each.
        /// </summary>
        private void WriteSpkPreset()
        {
            // 生成二进制
            byte[] spkFileAnChannelBytes = (byte[])GenerateSpkPresetFileAndChannel();
            // 写预设
            byte[] TotalData = new byte[12288];
            SpeakPresetSaveFileAndChannel(spkFileAnChannelBytes);
            // With no cached device bytes this step is skipped, and the other frames are still
            // sent.
            if (AmpCommonMethod.bytesR != null) {
                // Sets bit newId of byte 5 in the cached device bytes: newId 3 gives 8, so 0x01
                // becomes 0x09. The result is cut to a byte, so only newId 0 to 7 can set a bit
                // here. bytesR is changed in place, so the cache keeps the bit.
                var IdNumber = (int)Math.Pow(2, newId);
                AmpCommonMethod.bytesR[5] = (byte)(AmpCommonMethod.bytesR[5] | IdNumber);
                SendSpkPreset(AmpCommonMethod.bytesR);
            }
            SpeakPresetSaveChannelData(ref TotalData);
            SpeakPresetSaveEnd(spkFileAnChannelBytes, TotalData);
        }

        /// <summary>
        /// Builds the 64 data bytes of the preset record (name code, name, password) and,
        /// separately, the 64-byte array it returns. Only bytes 30 to 63 of the returned array are
        /// filled; bytes 0 to 29 stay zero.
        /// </summary>
        private byte[] GenerateSpkPresetFileAndChannel()
        {
            var SpkPresetAllCount = SelectedItems.Where(x => x.Checked == true).Count();
            List<byte[]> bytes = new List<byte[]>();
            SpeakerPresetModel speakPresetModel = new SpeakerPresetModel();
            SpeakPresetFile speakPresetFile = new SpeakPresetFile();
            SpeakPreset speakPreset = new SpeakPreset();
            speakPreset.PresetNo = (UInt16)newId; // 预设号
            UInt16 uid32 = 0; // 此处需要转，x是ASCII码
            int index = 0;
            // Sums (c << 8) | c over the name with 16-bit wrap-around, then adds 0x2019. Example:
            // "A" (0x41) gives 0x4141 + 0x2019 = 0x615A, stored high byte first as 0x61, 0x5A.
            foreach (char c in PresetName)
                uid32 += (UInt16)(((UInt16)c << 8) | (UInt16)c);
            uid32 += 0x2019;
            speakPreset.Data[index++] = (byte)(uid32 >> 8);
            speakPreset.Data[index++] = (byte)uid32;
            byte b = 0;
            int PresetName_Length = PresetName.Length;
            var PresetNameBytes = Encoding.ASCII.GetBytes(PresetName);
            string[] passwordParts = AMPBaseModel.ConvertStringToHexArray(PassWord);
            // Bytes 2 to 20 take up to 19 name bytes; byte 21 and every place after a short name
            // repeat the last name byte plus 3. "AB" gives 0x41, 0x42, then 0x45 through byte 21,
            // and an empty name gives 0x03 throughout. Encoding.ASCII turns non-ASCII characters
            // into '?'.
            for (index = 2; index < 22; index++)
            {
                if (index < 21 && index - 2 < PresetName_Length)
                {
                    speakPreset.Data[index] = PresetNameBytes[index - 2];
                    b = PresetNameBytes[index - 2];
                }
                else
                {
                    speakPreset.Data[index] = (byte)(b + 3);
                }
            }
            b = 0;
            // Bytes 22 to 29 take the password's first eight hex parts, so ConvertStringToHexArray
            // must yield at least eight or the indexing throws. Without a password, b stays 0 and
            // all eight bytes are 0x05.
            for (index = 22; index < 30; index++)
            {
                if (index < 30 && !String.IsNullOrWhiteSpace(PassWord))
                {
                    speakPreset.Data[index] = (byte)Convert.ToInt32(passwordParts[index - 22], 16);
                    b = (byte)Convert.ToInt32(passwordParts[index - 22], 16);
                }
                else
                {
                    speakPreset.Data[index] = (byte)(b + 5);
                }
            }

            // Clears bytes 30 to 63 of the record.
            for (index = 30; index < 64; index++)
            {
                speakPreset.Data[index] = 0; // 前面 刚赋值过255xff  多余的地方需要赋值为0
            }
            speakPresetModel.speakPreset.Add(speakPreset);
            speakPresetModel.speakPresetFile.Add(speakPresetFile);

            byte[] spkFileAndChannelBytes = new byte[64];

            // The file record gets the same preset number and a copy of the record's 64 bytes.
            SpeakPresetFile speakPresetFiles = speakPresetModel.speakPresetFile[0];
            speakPresetFiles.PresetNo = speakPresetModel.speakPreset[0].PresetNo;
            Array.Copy(speakPresetModel.speakPreset[0].Data, 0, speakPresetFiles.Data, 0, 64);
            speakPresetModel.speakPresetFile[0] = speakPresetFiles;
            
            // SpkChannelState is replaced by new rows that carry only the module names of the
            // checked rows.
            SpkChannelState = SelectedItems.Where(x => x.Checked == true).Select(x => new SpeakerPreset_ChannelState { ModuleName = x.ModuleName }).ToObservable();
            SpkChannelState.ToList().RemoveAll(x => x == null);
            speakPresetModel.speakPresetChannels = SpkChannelState.ToList().Select(x => new SpeakPresetChannel { ModuleName = x.ModuleName }).ToList<SpeakPresetChannel>();
            speakPresetModel.speakPresetChannels.RemoveAll(x => x == null);
            speakPresetModel.speakPresetChannels.RemoveAll(x => x.ModuleName == null);
            speakPresetModel.speakPresetChannels.ForEach(item =>
            {
                // ChannelNo comes from the ModList row with the same module name. A name missing
                // from ModList gives null and the UInt16 cast throws, so every checked module must
                // be in ModList.
                var modelindex = ModList.FirstOrDefault(x => x.ModuleName == item.ModuleName)?.index;
                item.ChannelNo = (UInt16)modelindex;
            });
            // The checksum is split into b1, its high byte, and b2, its low byte.
            uid32 = AMPBaseModel.GenerateChecksum(speakPresetFile);
            byte b1 = (byte)((uid32 >> 8) & 0xFF);
            byte b2 = (byte)(uid32 & 0xFF);
            b = 0;
            ushort CheckNum = 0;
            byte[] CheckNumByte = new byte[2];
            // With a password, bytes 30 and 31 hold b1 and b2, and every later byte is b2 plus its
            // index, wrapping past 255. Without one, each byte equals its index, from 30 up to 63.
            // CheckNum sums these bytes, including 62 and 63 before they are overwritten; without
            // a password it is 30 + 31 + ... + 63 = 1581.
            for (index = 30; index < 64; index++)
            {
                if (index == 30 && !String.IsNullOrWhiteSpace(PassWord))
                {
                    spkFileAndChannelBytes[index] = b1;
                    b = b1;
                    CheckNum += (ushort)b;
                }
                else if (index == 31 && !String.IsNullOrWhiteSpace(PassWord))
                {
                    spkFileAndChannelBytes[index] = b2;
                    b = b2;
                    CheckNum += (ushort)b;
                }
                else
                {
                    spkFileAndChannelBytes[index] = (byte)(b + index);
                    CheckNum += (ushort)spkFileAndChannelBytes[index];
                }
            }
            CheckNumByte = AMPBaseModel.DataLengthToBytes(CheckNum);
            // With no checked rows the last two bytes are 0xFF, 0xFF; otherwise they take the
            // first two bytes DataLengthToBytes makes of CheckNum.
            if (SpkPresetAllCount == 0)
            {
                spkFileAndChannelBytes[62] = 0xFF;
                spkFileAndChannelBytes[63] = 0xFF;
            }
            else if (SpkPresetAllCount > 0)
            {
                spkFileAndChannelBytes[62] = CheckNumByte[0];
                spkFileAndChannelBytes[63] = CheckNumByte[1];
            }
            return spkFileAndChannelBytes;
        }

        private void SpeakPresetSaveFileAndChannel(byte[] spkFileAndChannelBytes)
        {
            CommDataInstance commDataInstance = new CommDataInstance();
            // The cast to byte applies before each shift, so the first two address arguments are
            // always 0x03. The third is the low byte of SPK_FlieAndChannel plus 3.
            byte[] commDatafile = commDataInstance.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, ((byte)SpkPreset.SPK_FlieAndChannel >> 8) + 0x03, ((byte)SpkPreset.SPK_FlieAndChannel >> 16) + 0x03, ((byte)SpkPreset.SPK_FlieAndChannel & 0xFF) + 0x03, spkFileAndChannelBytes, 1);

            SendSpkPreset(commDatafile);
        }

        private void SpeakPresetSaveChannelData(ref byte[] TotalData)
        {
            var SpkPresetAllCount = SelectedItems.Where(x => x.Checked == true).Count();
            // Only checked rows are listed, so every ChannelData call below passes 1 as
            // ExportState.
            SpkChannelState = SelectedItems.Where(x => x.Checked == true);
            int i = 0;
            for (; i < SpkChannelState.ToList().Count; i++)
            {
                // Each channel goes out in its own frame at the same address, with the address
                // built as in the header frame. Frames leave in the order of the checked rows.
                byte[] SpkPreset1_Channel = ChannelData(SpkChannelState.ToList()[i].ModuleName, (uint)(SpkChannelState.ToList()[i].Checked == true ? 1 : 0));
                
                CommDataInstance commDataInstance = new CommDataInstance();
                byte[] singleCommdata = commDataInstance.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, ((byte)SpkPreset.SPK_BaseAddrCHANNEL >> 8) + 0x03, ((byte)SpkPreset.SPK_BaseAddrCHANNEL >> 16) + 0x03, ((byte)SpkPreset.SPK_BaseAddrCHANNEL & 0xFF) + 0x03, SpkPreset1_Channel, 1);
                SendSpkPreset(singleCommdata);
                // Record i fills bytes 24*i to 24*i+23 of TotalData. ChannelData must return at
                // least 24 bytes, and more than 512 checked rows would run past the buffer and
                // throw.
                Array.Copy(SpkPreset1_Channel, 0, TotalData, 24 * i, 24);
            }
        }

        private DataFrame SpeakPresetSaveEnd(byte[] spkFileAndChannelBytes, byte[] TotalData)
        {
            var SpkPresetAllCount = SelectedItems.Where(x => x.Checked == true).Count();
            byte[] ExportCount;
            byte[] LockCount;
            // With nothing checked, both masks are sent as zero, whatever the check handlers
            // stored.
            if (SpkPresetAllCount == 0)
            {
                 ExportCount = DataLengthToBytes((uint)0);
                 LockCount = DataLengthToBytes((uint)0);
            }
            else
            {
                ExportCount = DataLengthToBytes((uint)_spkAllValue);
                LockCount = DataLengthToBytes((uint)_spkLockAllValue);
            }


            // Config block: three 0xFF bytes, the first three bytes of the export mask, the first
            // three of the lock mask, and a last byte from CalCheckSum, computed while that byte
            // is still 0.
            byte[] data = new byte[10];
            data[0] = 0xFF;
            data[1] = 0xFF;
            data[2] = 0xFF;
            data[3] = ExportCount[0];
            data[4] = ExportCount[1];
            data[5] = ExportCount[2];
            data[6] = LockCount[0];
            data[7] = LockCount[1];
            data[8] = LockCount[2];
            data[9] = CommDataInstance.CalCheckSum(data);

            CommDataInstance commDataInstance = new CommDataInstance();
            byte[] commdataEnd1 = commDataInstance.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, (byte)SpkPreset.SPK_BaseAddr_Config, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, 0X20, data, 1);
            SendSpkPreset(commdataEnd1);

            byte[] data1 = new byte[8];
            // The header array from GenerateSpkPresetFileAndChannel is sent again, unchanged, as
            // this frame's data.
            data1 = spkFileAndChannelBytes; // SpkBinCode 与SPK文件的编码一致

            CommDataInstance commDataInstance1 = new CommDataInstance();
            byte[] singleCommdataEnd = commDataInstance1.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, (byte)((byte)SpkPreset.SPK_FlieAndChannelAndName >> 16), (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, (byte)SpkPreset.SPK_FlieAndChannelAndName, data1, 1);
            SendSpkPreset(singleCommdataEnd);

            CommDataInstance commDataInstance2 = new CommDataInstance();
            // TotalData goes out whole, all 12288 bytes, with unused records left zero.
            byte[] singleCommdataEnd1 = commDataInstance2.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, 0xF8, 0x02, 0x40, TotalData, 1);
            SendSpkPreset(singleCommdataEnd1);
            var id = newId;
            var DevId = 1 << id;
            byte[] datap = new byte[16];
            var parmaCount = SelectedItems.Where(x => x.Checked == true).Count();
            // datap is a new all-zero array, so FindFirstAvailableId finds index 0 free and
            // returns 1. The last frame therefore carries 1 when any row is checked and 0
            // otherwise.
            var TempDevId = FindFirstAvailableId(datap);
            // 后面再去进行下载操作，执行预设就会查询最新预设数据
            byte[] data1p = DataLengthToBytes((uint)(parmaCount == 0 ? 0 : TempDevId)); //解决只要更新预设 状态会更新下载状态

            CommDataInstance commDataInstance1p = new CommDataInstance();
            byte[] datacommdataEnd1p = commDataInstance1p.CommByte((byte)ModuleAddress.LOCAL_PC, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, CmdType.SET_VALUE, (byte)SpkPreset.SPK_Dev_AddrCHANNE, (byte)ModuleAddress.SPEAKER_PRESET_CONFIG, (byte)SpkPreset.SPK_SIGNALmbptr, data1p, 1);
            // The frame object returned by this last send is the method's result.
            return SendSpkPreset(datacommdataEnd1p);
        }

        private byte[] ChannelData(string channel, uint ExportState)
        {
            // Picks the mask a channel record carries. The four input modules (INPUT_AMP1/2,
            // INPUT_FIR1/2) take the input export mask, the other listed modules take
            // _spkAllValue, and any unlisted name encodes the ExportState passed in. The lock
            // masks play no part in channel records.
            switch (channel)
            {
                case "MATRIX_ROUTING_COLLECT":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "SE_GAIN_NETWORK_EQ":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "ADVANCED_SRC_PARAM":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "INPUT_AMP1":
                    ExportState = _spkInputExportAllValue;
                    return DataLengthToBytes(ExportState);
                case "INPUT_AMP2":
                    ExportState = _spkInputExportAllValue;
                    return DataLengthToBytes(ExportState);
                //新增Input_FIR
                case "INPUT_FIR1":
                    ExportState = _spkInputExportAllValue;
                    return DataLengthToBytes(ExportState);
                //新增Input_FIR
                case "INPUT_FIR2":
                    ExportState = _spkInputExportAllValue;
                    return DataLengthToBytes(ExportState);
                case "MIXER":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "AUXMIXER":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "PGM_MIC":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "A_EQ_COLLECT":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "FOUR_2":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "TWO_2":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "MATRIX_DAMPING":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "EXPANDER_TIME":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                //增加ACoupling，FIR音频链路
                case "PEQ_FLEXGAIN_COLLECT":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "ACOUPLING":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                case "FIR":
                    ExportState = _spkAllValue;
                    return DataLengthToBytes(ExportState);
                default:
                    return DataLengthToBytes(ExportState);
            }
        }

        private int FindFirstAvailableId(byte[] idControl)
        {
            // Returns 2 to the power of the first index that holds zero, so [0xFF, 0x00, …] gives
            // 2. The result is cast to a byte, so only indices 0 to 7 give a value that fits. With
            // no zero byte it returns 1, the same as a free index 0, so callers can't tell the two
            // apart.
            for (int i = 0; i < idControl.Length; i++)
            {
                if (idControl[i] == 0b00000000)
                {
                    return (byte)Math.Pow(2, i); ;
                }
            }
            return 1;//没有找到可用的ID
        }

        private int FindFirstAvailableId(int[] idControl)
        {
            // Runs the same search over ints: the first zero element at i gives 2 to the power i.
            for (int i = 0; i < idControl.Length * 8; i++)
            {
                if (idControl[i] == 0b00000000)
                {
                    return (int)Math.Pow(2, i);
                }
            }
            return 1;//没有找到可用的ID
        }

        private int[] SetPresetValid(int[] idControl, int target)
        {
            // Toggles one entry in place: 0 becomes 1 and any other value becomes 0, so target 1
            // of [0, 5] gives [0, 0]. The same array is returned.
            idControl[target] = idControl[target] == 0b00000000 ? 1 : 0;

            return idControl;
        }
    }
}
