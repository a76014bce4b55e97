/*
 * Holds an IPv4 address as four separately bound octet strings whose setters pass input through
 * IsValidUShort, so an octet changes only to text that parses as an integer from 0 to 255. Both
 * SetIP overloads fill the octets through those same setters, and GetIP joins them back with dots.
 */
using Mconsole.Commom;
using Prism.Mvvm;
using System;
#nullable enable
namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// IP地址模式
    /// </summary>
    public partial class IPModel : BindableBase
    {

        /// <summary>
        /// Upper bound for an octet: "255" is accepted, "256" is refused.
        /// </summary>
        ushort numMax = byte.MaxValue;
        string _ipA=string.Empty;
        string _ipB = string.Empty;
        string _ipC = string.Empty;
        string _ipD = string.Empty;
        /// <summary>
        /// IP地址 A位
        /// </summary>
        public string IPA {
            get => _ipA;
            set => SetProperty(ref _ipA, IsValidUShort(value, _ipA));
        }
        /// <summary>
        /// IP地址 B位
        /// </summary>
        public string IPB { get => _ipB;
            set => SetProperty(ref _ipB, IsValidUShort(value, _ipB));
        }
        /// <summary>
        /// IP地址 C位
        /// </summary>
        public string IPC
        {
            get => _ipC;
            set => SetProperty(ref _ipC, IsValidUShort(value, _ipC));
        }
        /// <summary>
        /// IP地址 D位
        /// </summary>
        public string IPD
        {
            get => _ipD;
            set => SetProperty(ref _ipD, IsValidUShort(value, _ipD));
        }
        string IsValidUShort(string newText, string oldText)
        {
            // Rejected text yields the old value, so SetProperty sees no change and raises no
            // notification; "", "abc", "-1" and "300" all leave the octet as it was, while "007"
            // is stored verbatim.
            if (!int.TryParse(newText, out int res) || res < 0 || res > numMax)
            {
                return oldText;
            }
            else
                return newText;
        }
        /// <summary>
        /// 获取IP
        /// </summary>
        /// <returns></returns>
        public string GetIP()
        {
            return IPA + '.' + IPB + '.' + IPC + '.' + IPD;
        }
        /// <summary>
        /// 设置IP
        /// </summary>
        /// <param name="ip"></param>
        public void SetIP(string ip)
        {
            // Fewer than four dot-separated parts throws when indexing arr; extra parts are
            // ignored.
            var arr = ip.Split('.');
            IPA = arr[0];
            IPB = arr[1];
            IPC = arr[2];
            IPD = arr[3];
        }
        /// <summary>
        /// 设置IP
        /// </summary>
        /// <param name="ip"></param>
        public void SetIP(byte[] ip)
        {
            var arr = ip;
            // Byte values always fall within 0..255, so none is rejected.
            IPA = arr[0].ToString();
            IPB = arr[1].ToString();
            IPC = arr[2].ToString();
            IPD = arr[3].ToString();
        }
        string IsValueNull(string newText)
        {
            return newText == string.Empty ? "0" : newText;
        }
    }
}
