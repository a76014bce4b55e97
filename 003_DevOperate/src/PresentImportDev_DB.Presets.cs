using System;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// The device preset window's store of saved preset data, by id: name, x and y values, range,
    /// time and centre. The slot of an id is DevConfig.Current.DevPresets.
    /// </summary>
    public partial class PresentImportDev_DB
    {
        private static readonly Dictionary<uint, Tuple<string, List<double>, double[], double?>> Saved = new Dictionary<uint, Tuple<string, List<double>, double[], double?>>();
        private static uint _lastId;

        public void Reset()
        {
            Saved.Clear();
        }

        /// <summary>
        /// Drops the rows of that name which no slot holds any more (the caller has emptied the slot).
        /// </summary>
        public void DeleteByGuidName(string name, uint index)
        {
            foreach (uint id in new List<uint>(Saved.Keys))
                if (Saved[id].Item1 == name && Array.IndexOf(DevConfig.Current.DevPresets, id) < 0)
                    Saved.Remove(id);
        }

        public uint Insert(string name, List<double> xvalue, double[] yvalue, double maxvalue, double minvalue, double lighttime, double? center)
        {
            uint id = ++_lastId;
            Saved[id] = Tuple.Create(name, xvalue, yvalue, center);
            return id;
        }

        public void GetValueForGuidByIndex(int index, out string name, out List<double> xvalue, out double[] yvalue, out double? center)
        {
            Saved.TryGetValue(DevConfig.Current.DevPresets[index], out Tuple<string, List<double>, double[], double?> row);
            name = row?.Item1;
            xvalue = row?.Item2;
            yvalue = row?.Item3;
            center = row?.Item4;
        }
    }
}
