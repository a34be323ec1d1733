/*
 * IDs above 400 show the Debris object and a tower icon built from the last two digits, so 405
 * gives "texture_goods_5_0".
 */
using UnityEngine;

public class CSystemTangSengRechargeItem : MonoBehaviour 
{
	public GameObject Debris;
	public UISprite HeroHead;
	public UILabel Number;

	public void InitData(int id,int number)
	{
		if(id > 400)
		{
			Debris.SetActive(true);
			HeroHead.spriteName = "texture_goods_"+ id%100 + "_0";
		}
		else
		{
			Debris.SetActive(false);
			HeroHead.spriteName = "texture_goods_"+ id;
		}
		HeroHead.MakePixelPerfect ();
		Number.text = number.ToString();
	}
}
