/*
 * Holds a firmware date as year, month and day fields and renders it as one string.
 */
using AppHelper.Attributes;
using DevOperate;

namespace DevOperate
{
    public class DevDate
    {
        [PresetData("fw_year"), ByteData(1)]
        public ushort Year { get; set; }

        [PresetData("fw_month"), ByteData(2)]
        public byte Month { get; set; }

        [PresetData("fw_day"), ByteData(3)]
        public byte Day { get; set; }

        public override string ToString() => FirmwareDate;

        /// <summary>
        /// The numbers are joined unpadded, so Month 5 adds "5", not "05".
        /// </summary>
        public string FirmwareDate => Year.ToString() + Month.ToString() + Day.ToString();
    }
}
