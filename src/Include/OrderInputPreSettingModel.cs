using System;
using System.Data;

namespace TMS.Transport.Include
{
    /// <summary>
    /// Serialized as the local settings file, so renaming or removing properties can break reading
    /// files saved earlier.
    /// </summary>
    [Serializable]
    public class OrderInputPreSettingModel
    {
        #region 进港焦点
        /// <summary>
        /// 读秤值
        /// </summary>
        public bool IsReadWeight { get; set; }
        /// <summary>
        /// 读服务类型
        /// </summary>
        public bool IsReadExpressModel { get; set; }
        /// <summary>
        /// 读增值服务类型
        /// </summary>
        public bool IsReadServiceType { get; set; }
        /// <summary>
        /// 读航空公司
        /// </summary>
        public bool IsReadDes { get; set; }
        /// <summary>
        /// 读取撤销按钮
        /// </summary>
        public bool IsReadCancel { get; set; }
        /// <summary>
        /// 读提示消息
        /// </summary>
        public bool IsReadMsg { get; set; }
        /// <summary>
        /// 自动打印
        /// </summary>
        public bool IsAutoPrint { get; set; }
        /// <summary>
        /// 电子秤称重
        /// </summary>
        public bool IsElectronicBalanceWeight { get; set; }
        /// <summary>
        /// 读出声音
        /// </summary>
        public bool IsReadOutVoice { get; set; }

        #endregion

        #region 入库/预录称重误差
        /// <summary>
        /// 入库/预录称件重量误差
        /// </summary>
        public decimal? OrderInWeightError { get; set; }
        /// <summary>
        /// 出境称出件重量误差
        /// </summary>
        public decimal? WeightError { get; set; }
        /// <summary>
        ///  出境称费用误差
        /// </summary>
        public decimal? CostError { get; set; }
        #endregion

        #region 出港验证
        /// <summary>
        /// 批次号验证规则
        /// </summary>
        public DataTable BagNumData { get; set; }
        /// <summary>
        /// 包号验证规则
        /// </summary>
        public DataTable BagRuleData { get; set; }
        #endregion
    }
}
