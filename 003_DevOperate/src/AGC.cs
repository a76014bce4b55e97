/*
 * Holds one set of AGC parameters as floats and uints, each tagged with a ByteData position and a
 * Link key. Setting AttackThrd or TargetThrd to -120 while it is still 0 raises a private flag. A
 * later CompareAndLinkObj call on the same object writes -120 into the linked object and clears
 * that flag. The flag only reaches the linked channel if CompareAndLinkObj runs after the setter.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    [Serializable]
    public class AGC : AGCModel, ICloneable
    {
        /// <summary>
        /// 恢复初始值标志：非 0 时 CompareAndLinkObj 把初始值带给联动通道
        /// </summary>
        private int _recoverAttackThrdFlag;
        /// <summary>
        /// Works like _recoverAttackThrdFlag, but for TargetThrd.
        /// </summary>
        private int _recoverTargetThrdFlag;

        private float _attackthrd;
        [ByteData(1)]
        [Link(Enum_LinkParam.AttackThrd)]
        public float AttackThrd
        {
            get { return _attackthrd; }
            set
            {
                // Exact float match: going from 0 to -120 sets the flag, but -100 to -120 or 0 to
                // -119.5 does not, and the value is stored either way.
                if (_attackthrd == 0 && value == -120) //判断是否恢复初始值
                {
                    _recoverAttackThrdFlag = 1;
                }
                _attackthrd = value;
            }
        }
        private float _targetThrd;
        [ByteData(2)]
        [Link(Enum_LinkParam.TargetThrd)]
        public float TargetThrd
        {
            get { return _targetThrd; }
            set
            {
                if (_targetThrd == 0 && value == -120) //判断是否恢复初始值
                {
                    _recoverTargetThrdFlag = 1;
                }
                _targetThrd = value;
            }
        }
        private float _ratio;
        [Link(Enum_LinkParam.Ratio)]
        [ByteData(3)]
        public float Ratio
        {
            get { return _ratio; }
            set
            {
                _ratio = value;
            }
        }
        private uint _attack;
        [Link(Enum_LinkParam.Attack)]
        [ByteData(4)]
        public uint Attack
        {
            get { return _attack; }
            set
            {
                _attack = value;
            }
        }
        private uint _release;
        [ByteData(5)]
        [Link(Enum_LinkParam.Release)]
        public uint Release
        {
            get { return _release; }
            set
            {
                _release = value;
            }
        }

        public object Clone()
        {
            // Shallow copy, so the recover flags are copied too and a clone made before
            // CompareAndLinkObj still holds a pending flag.
            AGC o = this.MemberwiseClone() as AGC;
            return o;
        }

        /// <summary>
        /// AGC比较和联动参数
        /// </summary>
        /// <param name="oldObj">旧对象</param>
        /// <param name="linkObj">联动对象</param>
        /// <param name="param">联动参数</param>
        public void CompareAndLinkObj(AGC oldObj, AGC linkObj, string param)
        {
            if (_recoverAttackThrdFlag != 0)
            {
                // Goes through the linked object's setter, which sets that object's own flag if
                // its AttackThrd was 0.
                linkObj.AttackThrd = -120F;
                _recoverAttackThrdFlag = 0;
            }

            if (_recoverTargetThrdFlag != 0)
            {
                linkObj.TargetThrd = -120F;
                _recoverTargetThrdFlag = 0;
            }
        }
    }

}
