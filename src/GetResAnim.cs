/*
 * Displays a resource-gain tip. Init fills the icon, count and tip text from GetResAnimArgs,
 * blanking or hiding the parts left null, and Update lifts the whole object 16 units per second
 * (10 * 1.6) while it is active.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetResAnim : MonoBehaviour
{
    [SerializeField]
    private GameObject resItem;
    [SerializeField]
    private Image img_resIcon;
    [SerializeField]
    private Text txt_renCount;
    [SerializeField]
    private Text txt_tipsInfo;

    public void Init(GetResAnimArgs e)
    {
        gameObject.SetActive(true);
        if (e.img_resIcon != null)
        {
            img_resIcon.gameObject.SetActive(true);
            img_resIcon.sprite = e.img_resIcon;
        }
        else
        {
            img_resIcon.gameObject.SetActive(false);
        }
        if (e.renCount != null)
        {
            txt_renCount.text = e.renCount;
        }
        else
        {
            txt_renCount.text = string.Empty;
        }
        if (e.tipsInfo != null)
        {
            txt_tipsInfo.gameObject.SetActive(true);
            txt_tipsInfo.text = e.tipsInfo;
        }
        else
        {
            // A null tip only blanks the text and leaves the text object's active state as it was.
            txt_tipsInfo.text = string.Empty;
        }
    }
    private void Update()
    {
        transform.Translate(new Vector2(0, 10) * Time.deltaTime * 1.6f);
    }
}
