using System.CodeDom.Compiler;
using System.Linq;
using System;
using System.Data;
using System.Runtime.CompilerServices;


/* 
 * 工具函数库：
 *  返回数据在区间裁断函数
 *  float强制裁断函数
 *  uint强制裁断函数
 *  double强制裁断函数
 *  int强制裁断函数
 *  射频功率计算函数
 *  电压与dB换算函数
 *  判断任意数据的某个bit是否置位
 *  置位
 *  清除位
 *  计汉明距离
 */
namespace AppHelper
{
    public class MathHelper
    {
        /**
         *  函数名：float Mid(float value, float min, float max)
         *  功能：实现对数据在区域内的裁断
         *  输入：目标值，值域下限，值域上限
         *  输出：在值域范围内的单精度浮点数
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Mid(float value, float min, float max)
        {
            // The bounds are expected to satisfy min <= max. A NaN value fails both comparisons
            // and is returned unchanged.
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }
            else
            {
                return value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Mid(float value, double min, double max)
        {
            // The clamp is done in double and then narrowed back to float.
            return (float)Math.Max(min, Math.Min(max, value));
        }
        /**
         *  函数名：uint Mid(uint value, uint min, uint max)
         *  功能：实现对数据在区域内的裁断
         *  输入：目标值，值域下限，值域上限
         *  输出：在值域范围内的32位无符号整型数
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Mid(uint value, uint min, uint max)
        {
            return (uint)Math.Max(min, Math.Min(max, value));
        }
        /**
         *  函数名：double Mid(double value, double min, double max)
         *  功能：实现对数据在区域内的裁断
         *  输入：目标值，值域下限，值域上限
         *  输出：在值域范围内的双精度浮点数
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Mid(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
        /**
         *  函数名：int Mid(int value, int min, int max)
         *  功能：实现对数据在区域内的裁断
         *  输入：目标值，值域下限，值域上限
         *  输出：在该值域范围内的32位有符号整型数
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Mid(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
        /**
         *  函数名：float PowerToVeltage(float power, float resistance)
         *  功能：根据功率和阻抗计算出输出射频电压
         *  输入：射频功率，射频阻抗
         *  输出：射频电压
         */
        //计算电压比较特例1
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double PowerToVeltage(float power, float resistance)
        {
            // V = sqrt(P*R), with the product computed in float. For example, 2 W into 50 ohms
            // gives 10 V. A negative product gives NaN.
            return Math.Sqrt(power * resistance);
        }

        /**
        *  函数名：float PowerToCurrent(float power, float voltage)
        *  功能：根据功率和电压计算出输出射频电流
        *  输入：射频功率，射频电压
        *  输出：射频电流
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float PowerToCurrent(float power, float voltage)
        {
            // This is float division, so a voltage of 0 gives Infinity or NaN rather than an
            // exception.
            return power / voltage;
        }
        /**
        *  函数名：double PowerToCurrentForR(float power, float resistance)
        *  功能：根据射频功率和阻抗计算出输出射频电流
        *  输入：射频功率，射频阻抗
        *  输出：射频电流
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double PowerToCurrentForR(float power, float resistance)
        {
            // I = sqrt(P/R). For example, 2 W and 50 ohms give 0.2 A.
            return Math.Sqrt(power / resistance);
        }
        /**
         *  函数名：double PowerToResistanceForU(float power, float u)
         *  功能：根据射频功率和射频电压计算射频阻抗
         *  输入：射频功率，射频电压
         *  输出：射频阻抗
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double PowerToResistanceForU(float power, float u)
        {
            // R = U^2/P. For example, 10 V and 2 W give 50 ohms, and a power of 0 gives Infinity.
            return Math.Pow(u, 2) / power;
        }
        /**
         *  函数名：float VeltageToPower(float voltage, float resistance)
         *  功能：根据输出射频电压和阻抗计算出射频功率
         *  输入：射频电压，射频阻抗
         *  输出：射频功率
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double VeltageToPower(float voltage, float resistance)
        {
            // The square is narrowed to float and divided in float before widening to double. For
            // example, 10 V over 50 ohms gives 2 W.
            return (float)Math.Pow(voltage, 2) / resistance;
        }
        /**
        *  函数名：float VeltageToCurrent(float voltage, float resistance)
        *  功能：根据输出射频电压和阻抗计算出射频电流
        *  输入：射频电压，射频阻抗
        *  输出：射频电流
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float VeltageToCurrent(float voltage, float resistance)
        {
            // The result is rounded to 3 decimals with banker's rounding. For example, 10 V over 3
            // ohms gives 3.333 A.
            return (float)Math.Round(voltage / resistance, 3);
        }
        /**
        *  函数名：double CurrentToPower(float current, float resistance)
        *  功能：根据射频电流和射频阻抗计算出射频功率
        *  输入：射频电流，射频阻抗
        *  输出：射频功率
        */
        //计算电压比较特例2、计算dB(power)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CurrentToPower(float current, float resistance)
        {
            // The product is computed in float and then widened. For example, 0.2 A and 50 ohms
            // give about 2 W.
            return current * current * resistance;
        }

        /**
        *  函数名：double CurrentToVeltage(float current, float resistance)
        *  功能：根据射频电流和射频阻抗计算出射频电压
        *  输入：射频电流，射频阻抗
        *  输出：射频电压
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CurrentToVeltage(float current, float resistance)
        {
            //计算dB(amp)
            //计算mV
            return current * resistance;
        }

        /**
        *  函数名：double VeltageTodBu(float Veltage, float offset)
        *  功能：电压换算为dB值
        *  输入：电压，偏移量
        *  输出：dB值
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double VeltageTodBu(float Veltage, float offset)
        {
            //dB(uV power)，dB(mV power), dB(V power)
            return (10 * Math.Log10(Math.Pow(Veltage, 2))) - offset;
        }

        /// <summary>
        /// A double argument selects this overload, while a float argument selects
        /// VeltageTodBu(float), which returns 10*log10(V) with no 107 added. For example, 0.001
        /// gives -60 + 107 = 47.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double VeltageTodBu(double Veltage)
        {
            //dB(uV power)，dB(mV power), dB(V power)
            return ((10 * Math.Log10(Math.Pow(Veltage, 2)))) + 107;
        }

        /**
        *  函数名：double dBuToVeltage(float dBu, float offset)
        *  功能：dB值换算为电压
        *  输入：dB值，偏移量
        *  输出：电压
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double dBuToVeltage(float dBu, float offset)
        {
            //dB(mV amp)，dB(V amp)，dB(W power)
            return Math.Pow(10, (dBu + offset) / 20);
        }
        /// <summary>
        /// For example, 100 gives 20, and dBuToVeltage(float) maps 20 back to 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double VeltageTodBu(float Veltage)
        {
            //dB(mV amp)，dB(V amp)，dB(W power)
            return (10 * Math.Log10(Veltage));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double dBuToVeltage(float dBu)
        {
            //dB(mV amp)，dB(V amp)，dB(W power)
            return Math.Pow(10, (dBu / 10));
        }

        /**
        *  函数名：bool IsBitSet(int value, int bitIndex)
        *  功能：判断任意数据的某个bit是否置位
        *  输入：目标值，bit位置
        *  输出：布尔类型值
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBitSet(int value, int bitIndex)
        {
            // C# masks the shift count to 5 bits, so an index of 32 acts as 0 and an index of 31
            // tests the sign bit. For example, IsBitSet(5, 2) is true.
            return (value & (1 << bitIndex)) != 0;
        }
        /**
        *  函数名：int SetBit(int value, int bitPos)
        *  功能：置位
        *  输入：目标值，bit位置
        *  输出：置位后的数据
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SetBit(int value, int bitPos)
        {
            // value is a copy, so only the return value carries the result. For example, SetBit(5,
            // 1) gives 7.
            return value |= (1 << bitPos);
        }
        /**
        *  函数名：int ClearBit(int value, int bitPos)
        *  功能：清除位
        *  输入：目标值，bit位置
        *  输出：清除后的数据
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ClearBit(int value, int bitPos)
        {
            // For example, ClearBit(7, 0) gives 6; the caller's variable is not changed.
            return value &= ~(1 << bitPos);
        }
        #region 计汉明距离
        private static readonly int[] Table = new int[]
        {
                0, 1, 1, 2, 1, 2, 2, 3, 1, 2, 2, 3, 2, 3, 3, 4,
                1, 2, 2, 3, 2, 3, 3, 4, 2, 3, 3, 4, 3, 4, 4, 5,
                1, 2, 2, 3, 2, 3, 3, 4, 2, 3, 3, 4, 3, 4, 4, 5,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                //计算0到255的二进制中”1”的个数
                1, 2, 2, 3, 2, 3, 3, 4, 2, 3, 3, 4, 3, 4, 4, 5,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                3, 4, 4, 5, 4, 5, 5, 6, 4, 5, 5, 6, 5, 6, 6, 7,
                1, 2, 2, 3, 2, 3, 3, 4, 2, 3, 3, 4, 3, 4, 4, 5,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                3, 4, 4, 5, 4, 5, 5, 6, 4, 5, 5, 6, 5, 6, 6, 7,
                1, 2, 2, 3, 2, 3, 3, 4, 2, 3, 3, 4, 3, 4, 4, 5,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                3, 4, 4, 5, 4, 5, 5, 6, 4, 5, 5, 6, 5, 6, 6, 7,
                2, 3, 3, 4, 3, 4, 4, 5, 3, 4, 4, 5, 4, 5, 5, 6,
                3, 4, 4, 5, 4, 5, 5, 6, 4, 5, 5, 6, 5, 6, 6, 7,
                3, 4, 4, 5, 4, 5, 5, 6, 4, 5, 5, 6, 5, 6, 6, 7,
                4, 5, 5, 6, 5, 6, 6, 7, 5, 6, 6, 7, 6, 7, 7, 8
        };

        /// <summary>
        /// 计汉明距离
        /// </summary>
        /// <param name="v">目标值</param>
        /// <returns>置位的bit数</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int PopCount(int v)
        {
            // The byte order follows the machine's endianness. On little-endian hardware, bytes[0]
            // is the lowest byte, so 0x0103 gives 2 + 1 = 3.
            byte[] bytes = BitConverter.GetBytes(v);
            return Table[bytes[0]] + Table[bytes[1]] + Table[bytes[2]] + Table[bytes[3]];
        }

        /// <summary>
        /// 计汉明距离
        /// </summary>
        /// <param name="v">目标值数组</param>
        /// <returns>置位的bit数</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int PopCount(int[] v)
        {
            // A null or empty array throws. Every element is counted.
            if (v == null || v.Length < 1)
                throw new Exception("无效数组");
            if (v.Length == 1)
            {
                return PopCount(v[0]);
            }
            else
            {
                byte[] bytes = BitConverter.GetBytes(v[1]);
                return Table[bytes[0]] + Table[bytes[1]] + Table[bytes[2]] +
                    Table[bytes[3]] + PopCount(v[0]) + v.Skip(2).Sum(x => PopCount(x));
            }
        }
        #endregion
    }
}
