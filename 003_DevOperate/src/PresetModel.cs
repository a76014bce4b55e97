/*
 * LoadPreset carries an integer id, and PresetSave inherits it and adds a name string.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class LoadPreset
    {
        int _id;

        public int id { get { return _id; } set { _id = value; } }
    }

    public class PresetSave : LoadPreset
    {
        string _name;

        public string name { get { return _name; } set { _name = value; } }
    }
}
