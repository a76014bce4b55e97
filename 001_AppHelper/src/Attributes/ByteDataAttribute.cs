/*
 * An attribute that holds a byte ordering index and an int version; the one-argument constructor
 * leaves Version at 0.
 */
using System;

namespace AppHelper.Attributes
{
    public class ByteDataAttribute: Attribute
    {
        private byte _index;
        private int _version;
        /// <summary>
        /// 序列化顺序
        /// </summary>
        public ByteDataAttribute(byte MSB2LSB)
        {
            _index = MSB2LSB;
        }
        public byte Index => this._index;
        /// <summary>
        /// 序列化顺序,版本号
        /// </summary>
        public ByteDataAttribute(byte index, int version)
        {
            _index = index;
            _version = version;
        }
        public int Version => this._version;
    }
}
