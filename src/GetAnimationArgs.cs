/*
 * Data for the reward animation: car sprite, coin sprite and two texts.
 */
using UnityEngine;

public class GetAnimationArgs  {
    public Sprite img_car;
    public Sprite img_coins;
    public string num;
    public string num2;
}
