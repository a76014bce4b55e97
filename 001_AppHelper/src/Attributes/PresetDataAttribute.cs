/*
 * An attribute carrying an optional name and a node flag; the parameterless constructor leaves the
 * name null and Node false.
 */
using System;

namespace AppHelper.Attributes
{
    public class PresetDataAttribute : Attribute
    {
        private string _name;
        private bool _node;
        /// <summary>
        /// 名称
        /// </summary>
        public PresetDataAttribute(string name)
        {
            _name = name;
        }
        /// <summary>
        /// 无名称
        /// </summary>
        public PresetDataAttribute()
        {
        }
        /// <summary>
        /// 名称和节点
        /// </summary>
        public PresetDataAttribute(string name, bool node)
        {
            _name = name;
            _node = node;
        }
        public string Name => this._name;
        public bool Node => this._node;
        /// <summary>
        /// Returns the same field as Name.
        /// </summary>
        public string DATANAME => this._name;

        /// <summary>
        /// 是否为有名称的预设项
        /// </summary>
        public static bool IsPresetAttr(string name)
        {
            // True for any non-empty name: null and the empty string give false, while a single
            // space gives true.
            return !string.IsNullOrEmpty(name);
        }
    }
}
