/*
 * Holds the state of a device update task. UpdateTaskBase gives a frame queue and a progress bar
 * whose value is turned into a percentage for display. UpdateModel adds the product id, the update
 * files, a raw binary buffer, a second frame queue and a send length that defaults to 256.
 */
using DevOperate;
using System;
using System.Collections.Generic;

namespace ToolModule.Models
{
    public class UpdateModel: UpdateTaskBase
    {
        public UpdateModel() : base() { }

        /// <summary>
        /// 产品
        /// </summary>
        /// <value>The pro identifier.</value>
        public uint proId { get; set; }

        /// <summary>
        /// 更新文件缓冲区
        /// </summary>
        /// <value>The bin data.</value>
        public List<BinDataModel> Bins { get; set; }

        /// <summary>
        /// 二进制文件缓冲区
        /// </summary>
        /// <value>The bin data.</value>
        public Byte[] _binData { get; set; } = null;



        public Queue<DataFrame> _tempList { get; set; } = new Queue<DataFrame>();

        public int sendDataLength    { get; set; } = 256;
    }

    public class UpdateTaskBase : Prism.Mvvm.BindableBase
    {
        public UpdateTaskBase()
        {
            
        }

        /// <summary>
        /// 数据集合
        /// </summary>
        /// <value>The data list.</value>
        public Queue<DataFrame> DataList { get; set; } = new Queue<DataFrame>();


        /// <summary>
        /// 进度条
        /// </summary>
        /// <value>The data list.</value>
        private int _barMaxValue = 100;
        public int BarMaxValue
        {
            get => _barMaxValue;
            set => SetProperty(ref _barMaxValue, value);
        }

        private int _barValue;
        public int BarValue
        {
            get => _barValue;
            set
            {
                SetProperty(ref _barValue, value);
                // The ratio is recomputed only when BarValue is set, so set BarMaxValue first. For
                // example, 50 of 200 gives 25, and 300 of 200 is capped at 100. A zero maximum
                // with a positive value also gives 100.
                double v = (double)_barValue / (double)_barMaxValue;
                BarRatio = (float)(v > 1 ? 100 : v*100);
            }
        }

        /// <summary>
        /// 进度条比例
        /// </summary>
        /// <value>The bar ratio.</value>
        private float? _barRatio;
        public float? BarRatio
        {
            get { return _barRatio; }
            set { SetProperty(ref _barRatio, value); }
        }
    }
}
