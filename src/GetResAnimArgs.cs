/*
 * Data for a resource animation: icon sprite, count text and tip text.
 */
using UnityEngine;

public class GetResAnimArgs
{
	public Sprite img_resIcon;
	public string renCount;
    public string tipsInfo;
}
