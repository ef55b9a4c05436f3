using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View references for a single shop entry.
/// </summary>
public class BuyItem : MonoBehaviour
{
    public Image Img_GetCionsIcon;//获取的金币图片

    public Text txt_BuyCount;//购买的数量

    public Text txt_AddNum;//增加多少的数量

    public Text txt_BuyPrice;//购买价格

    public GameObject Img_Add;//感叹号图片
    public GameObject Btn_Buy;//购买
    public GameObject Img_BuyCionsIcon;//价格
}
