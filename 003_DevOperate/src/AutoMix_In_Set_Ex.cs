/*
 * Holds an auto-mix input threshold as one ByteData float and can copy it between instances.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
   public  class AutoMix_In_Set_Ex
    {
        [ByteData(1)]
        public float Thrd { get; set; }


        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            return this.MemberwiseClone() as AutoMix_In_Set_Ex;
        }
        #endregion

        /// <summary>
        /// 比较 并将新赋值 至 旧数据
        /// </summary>
        /// <param name="oldObj"></param>
        /// <param name="linkObj"></param>
        public void CompareAndLinkObj(AutoMix_In_Set_Ex oldObj, AutoMix_In_Set_Ex linkObj)
        {
            // Copies linkObj's threshold onto oldObj without comparing the two, and throws
            // NullReferenceException if either argument is null.
            oldObj.Thrd = linkObj.Thrd;
        }
    }
}
