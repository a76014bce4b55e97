/*
 * Builds the 联调 link parameter lists of a project, turns them into CheckBox controls for a window,
 * and reads back which ones are checked. The static methods read link groups from
 * DevCfg.Interface.ProLinkPool by project id. CreateLinkParam merges general and channel links,
 * MakeLinkParaForString parses a text form of links, and IsLink and IsNetLink find the links that
 * touch one channel, module and parameter of a device. An instance holds a four-column DataTable.
 * CreateNodes pairs its rows by position with the entries of a link dictionary, and GetFullString
 * pairs them with the names from GetParamList.
 */
using Mconsole.BLL;
using Mconsole.Commom.Helper;
using Mconsole.UI;
using DevCfg;
using DevOperate;
using DevOperate.API;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Commom.Helper
{
    class LinkHelper
    {
        #region
        /// <summary>
        /// Each row holds 返回值, 显示值, 模块 and 参数. Rows are addressed only by index, so their order
        /// must match the dictionaries and lists they are paired with.
        /// </summary>
        private DataTable dt;
        private Window _win;
        private static readonly string[] excludeModule = {
            "CTRL",//控制模块
            "BYPASS",//bypass
            "DHCP",
            "PMUTE"
        };
        private uint _proid;

        /// <summary>
        /// _proid is assigned only in Reset.
        /// </summary>
        public uint ProID { get { return _proid; } }
        #endregion
        #region 构造函数
        /// <summary>
        /// This constructor leaves dt unset, so Reset must run before CreateNodes or GetFullString,
        /// which would otherwise throw NullReferenceException.
        /// </summary>
        public LinkHelper(Window win)
        {
            _win = win;
        }
        /// <summary>
        /// Builds the empty four-column table but does not store proid; ProID stays 0 until Reset
        /// is called.
        /// </summary>
        public LinkHelper(Window win, uint proid)
        {
            _win = win;
            if (dt != null)
                dt.Clear();
            else
            {

                dt = new DataTable();
                dt.Columns.Add("返回值");
                dt.Columns.Add("显示值");
                dt.Columns.Add("模块");
                dt.Columns.Add("参数");
            }
            if (proid < 1)
                return;
        }
        public void Reset(uint proid)
        {
            _proid = proid;
            // Clearing keeps the columns, so a table that is reused keeps its schema and only
            // loses its rows.
            if (dt != null)
                dt.Clear();
            else
            {

                dt = new DataTable();
                dt.Columns.Add("返回值");
                dt.Columns.Add("显示值");
                dt.Columns.Add("模块");
                dt.Columns.Add("参数");
            }
            if (proid < 1)
                return;
        }
        #endregion
        #region 将选择的联调项保存起来并返回
        /// <summary>
        /// Keeps row i when the checkbox stored under the i-th parameter name is checked; a null
        /// IsChecked counts as unchecked. The table must have at least as many rows as GetParamList
        /// returns, or dt.Rows[i] throws.
        /// </summary>
        public Dictionary<string, ArrayList> GetFullString(Dictionary<string, CheckBox> paramsItemMap)
        {
            DataTable selectedItem = dt.Clone();
            var paraList = GetParamList();
            for (int i = 0; i < paraList.Count; i++)
            {
                if (paramsItemMap.ContainsKey(paraList[i]) && (paramsItemMap[paraList[i]].IsChecked.HasValue && paramsItemMap[paraList[i]].IsChecked.Value))
                {
                    DataRow dr = dt.Rows[i];
                    DataRow seldr = selectedItem.NewRow();
                    seldr["返回值"] = dr["返回值"];
                    seldr["显示值"] = dr["显示值"];
                    seldr["模块"] = dr["模块"];
                    seldr["参数"] = dr["参数"];
                    selectedItem.Rows.Add(seldr);
                }
            }

            Dictionary<string, ArrayList> linkPara = new Dictionary<string, ArrayList>();

            // The result is keyed by 返回值 and holds [显示值, 模块, 参数]. Two selected rows with the same
            // 返回值 make Add throw ArgumentException.
            foreach (DataRow dr in selectedItem.Rows)
            {
                string key = dr["返回值"].ToString();
                ArrayList val = new ArrayList();
                val.Add(dr["显示值"].ToString());
                val.Add(dr["模块"] as ArrayList);
                val.Add(dr["参数"] as ArrayList);
                linkPara.Add(key, val);
            }
            return linkPara;
        }
        #endregion
        #region 将驱动库中的联调参数转换成为UI的参数(构造参数列表

        /// <summary>
        /// Returns an empty dictionary when the project has no link group or the group has no links
        /// of either type.
        /// </summary>
        public static Dictionary<string, ArrayList> CreateLinkParam(uint proid, string type)
        {
            IProjectCfg proCfg = DevCfg.Interface.ProLinkPool;
            Dictionary<string, ArrayList> normalLinkParams = null;
            Dictionary<string, ArrayList> channelLinkParams = null;
            ProLinkGroup pLinkGroup = proCfg.FindProLinkGroup(proid);
            if (pLinkGroup != null)
            {
                var normalGroup = pLinkGroup.GetLinkByType(LinkType.通用联动);
                if (normalGroup != null)
                {

                    normalLinkParams = normalGroup.GetDatas();
                }

                var channelGroup = pLinkGroup.GetLinkByType(LinkType.通道联动);
                if (channelGroup != null)
                {

                    channelLinkParams = channelGroup.GetDatas();
                }
            }

            Dictionary<string, ArrayList> linkParams = new Dictionary<string, ArrayList>();
            // General links are copied as they are and are added first, so when a key appears in
            // both groups, the general entry wins.
            if (normalLinkParams != null)
            {
                foreach (KeyValuePair<string, ArrayList> kvp in normalLinkParams)
                {
                    if (!linkParams.ContainsKey(kvp.Key))
                    {

                        linkParams.Add(kvp.Key, kvp.Value);
                    }
                }
            }

            if (channelLinkParams != null)
            {
                foreach (KeyValuePair<string, ArrayList> temp in channelLinkParams)
                {
                    if (!linkParams.ContainsKey(temp.Key))
                    {
                        // A channel link's value must have at least two elements. Only its first
                        // two are kept, each cast with 'as', so an element that is not an
                        // ArrayList becomes null.
                        ArrayList keys = temp.Value[0] as ArrayList;
                        ArrayList vals = temp.Value[1] as ArrayList;
                        ArrayList para = new ArrayList();
                        para.Add(keys);
                        para.Add(vals);
                        linkParams.Add(temp.Key, para);
                    }
                }
            }
            return linkParams;
        }
        /// <summary>
        /// Walks linkpara in enumeration order, pairing entry n with row n, and stops once the rows
        /// run out. The returned map is keyed by the entry's key, and entries that are not accepted
        /// get no checkbox.
        /// </summary>
        public Dictionary<string, CheckBox> CreateNodes(Dictionary<string, ArrayList> linkpara, string type, string mainDevStates)
        {
            Dictionary<string, CheckBox> checkBoxMap = new Dictionary<string, CheckBox>();

            int i = 0;
            foreach (KeyValuePair<string, ArrayList> param in linkpara)
            {
                if (dt.Rows.Count > i)
                {
                    DataRow row = dt.Rows[i];
                    string rname = row["显示值"].ToString();
                    string[] mdNames = (string[])(row["模块"]);
                    string[] paNames = (string[])(row["参数"]);
                    if (type == "UI")
                    {
                        // When mainDevStates contains "E" or "L", each row gets a checkbox. It is
                        // styled menuCheckBox only when its first module name is one of
                        // ModuleHelper.GetEnumModuleNames.
                        if (mainDevStates.Contains("E") || mainDevStates.Contains("L"))
                        {
                            CheckBox cb = new CheckBox();
                            cb.Content = rname;
                            IList<string> modules = Mconsole.Commom.Helper.ModuleHelper.GetEnumModuleNames().ToList();
                            string mdName = mdNames[0];
                            if (modules.Contains(mdName))
                            {
                                // FindResource throws when _win cannot resolve the key, so
                                // menuCheckBox and editCheckBox must be reachable from the
                                // window's resources.
                                cb.Style = _win.FindResource("menuCheckBox") as Style;
                            }
                            checkBoxMap.Add(param.Key, cb);
                        }
                        else
                        {
                            bool bexit = false;
                            // Scans the row's module/parameter pairs until one decides. Pairs
                            // whose parameter contains BYPASS do not decide. mdNames and paNames
                            // are read at the same index, so paNames must be at least as long as
                            // mdNames.
                            for (int j = 0; (j < mdNames.Length) && !bexit; j++)
                            {
                                var cName = paNames[j];
                                // These four module names end the scan at once, and the row then
                                // gets the white menu checkbox below.
                                if (mdNames[j] == "CTRL" || mdNames[j] == "UIDISPLAY" || mdNames[j] == "HardWidth" || mdNames[j] == "DEVICE")
                                {
                                    bexit = true;
                                }
                                else if ((!mdNames[j].Contains("HP") && !mdNames[j].Contains("LP")) || paNames[j] != "IDFrequency")
                                {
                                    if (!cName.Contains("BYPASS"))
                                    {
                                        bexit = true;
                                        if (mdNames[j] == "NET" || mdNames[j] == "CAR")
                                        {
                                            if (checkBoxMap.ContainsKey(param.Key))
                                            {
                                                continue;
                                            }
                                            CheckBox cb = new CheckBox();
                                            cb.Content = rname;
                                            cb.Style = _win.FindResource("menuCheckBox") as Style;
                                            cb.Foreground = Brushes.White;
                                            checkBoxMap.Add(param.Key, cb);
                                            continue;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // In this branch cName is "IDFrequency", so chnName is its
                                    // last character, "y", and the pair decides only when
                                    // mainDevStates equals that.
                                    string chnName = cName.Substring(cName.Length - 1, 1);
                                    if (mainDevStates == chnName)
                                    {
                                        bexit = true;
                                        if (mdNames[j] == "NET" || mdNames[j] == "CAR")
                                        {
                                            CheckBox cb = new CheckBox();
                                            cb.Content = rname;
                                            cb.Style = _win.FindResource("menuCheckBox") as Style;
                                            cb.Foreground = Brushes.White;
                                            checkBoxMap.Add(param.Key, cb);
                                            continue;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                            // When no pair decided, the row gets no checkbox, but the row index
                            // still advances to stay paired with the next entry.
                            if (!bexit)
                            {
                                i++;
                                continue;
                            }
                            CheckBox ebcb = new CheckBox();
                            ebcb.Content = rname;
                            ebcb.Style = _win.FindResource("menuCheckBox") as Style;
                            ebcb.Foreground = Brushes.White;
                            checkBoxMap.Add(param.Key, ebcb);
                        }
                    }
                    else if ((!row["模块"].ToString().Contains("HP") && !row["模块"].ToString().Contains("LP")) || row["参数"].ToString() != "IDFrequency")
                    {
                        CheckBox eb1cb = new CheckBox();
                        eb1cb.Content = rname;
                        eb1cb.Style = _win.FindResource("editCheckBox") as Style;
                        checkBoxMap.Add(param.Key, eb1cb);
                    }
                    else
                    {
                        // The index comes from the trimmed length, but the character is taken from
                        // the untrimmed text. For "Gain_A" this gives "A", which must equal
                        // mainDevStates for the box to be added.
                        string chnName2 = row["返回值"].ToString().Substring(row["返回值"].ToString().Trim().Length - 1, 1);
                        if (chnName2 == mainDevStates)
                        {
                            CheckBox eb2cb = new CheckBox();
                            eb2cb.Content = rname;
                            eb2cb.Style = _win.FindResource("editCheckBox") as Style;
                            checkBoxMap.Add(param.Key, eb2cb);
                        }
                    }
                    i++;
                    continue;
                }
                // Reached only when the table has fewer rows than linkpara has entries; the
                // remaining entries are dropped.
                break;
            }
            return checkBoxMap;
        }
        #endregion
        #region 将UI的联调参数转换成为驱动库所认识的参数(构造字符串)
        /// <summary>
        /// 将UI的联调参数转换成为驱动库所认识的参数(构造字符串)
        /// </summary>
        /// <param name="strPara"></param>
        /// <returns></returns>
        public static Dictionary<string, ArrayList> MakeLinkParaForString(string strPara)
        {
            // Expects "key:x-name,x-name;key2:…" and keeps the part after the first '-' of each
            // item. For example, "K1:1-Gain,2-Mute" gives K1 → ["Gain","Mute"]. A part without
            // ':', an item without '-', or a trailing ';' throws IndexOutOfRangeException, and a
            // repeated key throws in Add.
            var para = strPara.Split(';');
            Dictionary<string, ArrayList> linkPara = new Dictionary<string, ArrayList>();
            foreach (var p in para)
            {
                var keyValue = p.Split(':');
                var key = keyValue[0];
                var val = new ArrayList();
                var items = keyValue[1].Split(',');
                for (int i = 0; i < items.Length; i++)
                {
                    var itemParts = items[i].Split('-');
                    var mergeName = itemParts[1];
                    val.Add(mergeName);
                }
                linkPara.Add(key, val);
            }
            return linkPara;
        }
        #endregion
        #region 判断DevRelatedInfo是否存在其他设备联调项

        /// <summary>
        /// Returns null when no link matches. Otherwise the array has one slot per found link. A
        /// slot is filled only when the link's Module equals module and LinkChns relates chn to its
        /// channel group; all other slots stay null.
        /// </summary>
        public static string[] IsLink(DevRelatedInfo devRelated, string chn, string chnType, string module, string paraname)
        {
            var para = new System.Collections.ArrayList();
            // For channel-control modules on EDGE_DSP_MIX channels, the lookup first asks for
            // groups by the full [chn, chnType, module, paraname] key. If that finds none, it
            // falls back to matching content under the EDGE_DSP_MIX type.
            if (ModuleHelper.IsChannelCtrlModule(module) && chnType == Enum_Channel_Type.EDGE_DSP_MIX.ToString())
            {
                // The project must have a link group, since FindProLinkGroup's result is used
                // directly.
                para = new System.Collections.ArrayList(DevCfg.Interface.ProLinkPool.FindProLinkGroup(devRelated.ProTreeInfo.ProID)
                                                         .GetLinkGroupByCN(new string[] { chn, chnType, module, paraname }).ToArray());
                if (para == null || para.Count <= 0)
                {
                    para = new System.Collections.ArrayList(DevCfg.Interface.ProLinkPool.FindProLinkGroup(devRelated.ProTreeInfo.ProID)
                                                             .Items.FindAll(x => x.GetContent(Enum_Channel_Type.EDGE_DSP_MIX.ToString(), module, paraname)).ToArray());
                }
            }
            else
            {
                para.AddRange(DevCfg.Interface.ProLinkPool.FindProLinkGroup(devRelated.ProTreeInfo.ProID)
                                .Items.FindAll(x => x.GetContent(chnType, module, paraname)));
            }
            if (para == null || para.Count <= 0) return null;
            string[] strGuids = new string[para.Count];  // 参加联调的内容
            for (int i = 0; i < para.Count; i++)
            {
                // Every found item must be a ChannelLink, or this cast throws
                // InvalidCastException.
                ChannelLink tp = (ChannelLink)para[i];
                if (module == tp.Module)
                {
                    string[] strChns = LinkChns(chn, tp.ChannelGroup);
                    if (strChns != null && strChns.Length >= 2)
                    {
                        // For example, chn "2" in a link whose channel group starts with "1" and
                        // "2", with Module M and Para P, gives "2,1-M,P", with the queried channel
                        // first.
                        string strParam = strChns[0] + "," + strChns[1] + "-" + tp.Module + "," + tp.Para;
                        strGuids[i] = strParam;
                    }
                }
            }
            return strGuids;
        }


        /// <summary>
        /// channelGroup needs at least two ArrayLists, each starting with a string channel name.
        /// The result puts the channel related to chn first and is null when chn relates to
        /// neither.
        /// </summary>
        private static string[] LinkChns(string chn, List<ArrayList> channelGroup)
        {
            string[] chns = null;
            string curCHINNo = chn;
            string newChn0 = channelGroup[0][0] as string;
            string newChn1 = channelGroup[1][0] as string;
            if (curCHINNo == newChn0)
            {
                chns = new string[] { newChn0, newChn1 };
            }
            else if (curCHINNo == newChn1)
            {
                chns = new string[] { newChn1, newChn0 };
            }
            else  // 这里新增一个通道匹配的问题
            {
                // When chn matches neither channel exactly, the list from
                // IO.SWITCH.CHNNELIST.GetRelatedChn is searched, and the first channel of the
                // group is tried first.
                var chnList = IO.SWITCH.CHNNELIST.GetRelatedChn(curCHINNo, false);
                if (chnList.Contains(newChn0))
                    chns = new string[] { newChn0, newChn1 };
                else if (chnList.Contains(newChn1))
                    chns = new string[] { newChn1, newChn0 };

            }

            return chns;
        }
        /// <summary>
        /// 用GUID 得到其中一项联调
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static DevLinkGroup GetNetLink(string guid)
        {

            // DevRelatedBll.Search must find a record for guid, otherwise reading ProTreeInfo
            // throws. The result is the first group of that project whose Contain accepts the
            // guid.
            return DevCfg.Interface.ProLinkPool.FindLinkDevGroup(DevRelatedBll.Search(guid).ProTreeInfo.ProID)
                  .Find(g => g.Contain(guid));
        }
        /// <summary>
        /// 判断DevRelatedInfo是否存在网关设备联调项
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="chnType"></param>
        /// <param name="module"></param>
        /// <param name="paraname"></param>
        /// <returns></returns>
        public static DevRelatedInfo[] IsNetLink(DevRelatedInfo devRelated, string chnType, string module, string paraname)
        {
            // Returns null when no gateway group matches chnType, module and paraname.
            var para = DevCfg.Interface.ProLinkPool.FindLinkDevGroup(devRelated.ProTreeInfo.ProID)
                            .FindAll(g => g.GetContent(chnType, module, paraname));
            if (para == null || para.Count <= 0) return null;
            List<DevRelatedInfo> devRel = new List<DevRelatedInfo>();  // 参加联调的内容
            for (int i = 0; i < para.Count; i++)
            {
                var group = para[i];
                // Only groups whose Module equals module and whose DevGuid is this device's Guid
                // contribute. Each member guid of such a group is looked up with
                // DevRelatedBll.Search and added in order, so the array may be empty when other
                // devices' groups matched.
                if (module == group.Module && devRelated.ProTreeInfo.Guid == group.DevGuid)
                {
                    group.Group.ForEach(x =>
                        devRel.Add(DevRelatedBll.Search(x))
                    );
                }
            }
            return devRel.ToArray();
        }
        #endregion
    }

}
