/*
 * Shows a reward popup. Init activates the object and shows the car image, the coin image and two
 * "+" amounts, but only the parts supplied in GetAnimationArgs. Each amount that is shown is
 * marked to drift upward in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAnimation : MonoBehaviour
{
    public Image img_car;
    public Image img_coins;

    public Text txt_num;
    public Text txt_num2;

    /// <summary>
    /// Init sets these when the matching amount is shown, and nothing in this class clears them, so
    /// a text keeps rising once it has started.
    /// </summary>
    private bool IsMove;
    private bool IsMove2;

    private GetAnimationArgs GetAnimationArgs;

    private float speed = 3;
    public void Init(GetAnimationArgs e)
    {
        gameObject.SetActive(true);
        GetAnimationArgs = e;
        if (GetAnimationArgs.img_car != null)
        {
            img_car.gameObject.SetActive(true);
            img_car.sprite = GetAnimationArgs.img_car;
            // SetNativeSize resizes the image to the supplied sprite's own pixel size.
            img_car.SetNativeSize();
        }
        else
        {
            img_car.gameObject.SetActive(false);
        }
        if (GetAnimationArgs.img_coins != null)
        {
            img_coins.gameObject.SetActive(true);
            img_coins.sprite = GetAnimationArgs.img_coins;
            img_coins.SetNativeSize();
        }
        else
        {
            img_coins.gameObject.SetActive(false);
        }
        if (GetAnimationArgs.num != null)
        {
            txt_num.gameObject.SetActive(true);
            txt_num.text = "+" + GetAnimationArgs.num;
            IsMove = true;
        }
        else
        {
            txt_num.gameObject.SetActive(false);
        }
        if (GetAnimationArgs.num2 != null)
        {
            txt_num2.gameObject.SetActive(true);
            txt_num2.text = "+" + GetAnimationArgs.num2;
            IsMove2 = true;
        }
        else
        {
            txt_num2.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (IsMove)
        {
            // Moves up 10 * speed = 30 units per second, scaled by frame time so the rise does not
            // depend on frame rate.
            txt_num.transform.Translate(new Vector2(0, 10) * Time.deltaTime * speed);
        }
        if (IsMove2)
        {
            txt_num2.transform.Translate(new Vector2(0, 10) * Time.deltaTime * speed);
        }
    }
}
