/*
 * Explicit values fix each state's number, so stored or compared integers keep their meaning if
 * members are reordered.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 公式识别结果列的显示：默认图、识别结果图、识别失败、转换图片失败、原公式与编辑状态不一致
    /// </summary>
    public enum ImageDisplayType
    {
        DefaultImg = 0,
        BigRealImg = 1,
        RecogniteImgFail = 2,
        TurnPngImgFail = 3,
        OriginIsUpdatedDiff = 4
    }
}
