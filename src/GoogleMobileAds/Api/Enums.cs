using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// 表示展示信息流的位置
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// 展示在顶部
        /// </summary>
        Top,
        /// <summary>
        /// 展示在底部
        /// </summary>
        Bottom
    }
    /// <summary>
    /// 表示性别
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 男性
        /// </summary>
        Male = 1,
        /// <summary>
        /// 女性
        /// </summary>
        Female = 2,
    }
}
