/*
 * Holds editable text fields for experience, hunger, diamonds, life and goods, each paired with an
 * integer field, plus a helper that turns typed text into integer text.
 */
using UnityEngine;
using Calratec;

public class DevelopGM : MonoBehaviour
{
    public GameObject Obj_;

    bool isOpenGM = false;

    public string AddExpString = string.Empty;
    int AddExp = 0;

    public string CurExpString = string.Empty;
    int CurExp = 0;

    public string HungryValueString = string.Empty;
    int HungryValue = 0;

    public string DiamondString = string.Empty;
    int DiamondValue = 0;

    public string AddDiamondValueString = string.Empty;
    int AddDiamondValue = 0;

    public string LifeValueString = string.Empty;
    int LifeValue = 0;

    public string AddLifeString = string.Empty;
    int AddLifeValue = 0;

    public string GoodsIdString = string.Empty;
    int GoodsId = 0;

    public string GoodsNumberString = string.Empty;
    int GoodsNumber = 0;

    float WidthValue = (Screen.width / 1024);
    float HeightValue = (Screen.height / 614);

    /// <summary>
    /// Returns the parsed value's own text, so "007" becomes "7"; text that isn't an int, including
    /// values past int range, becomes "0".
    /// </summary>
    public static string GetNums(string str)
    {
        int result = 0;
        if (int.TryParse(str, out result))
        {
            return result.ToString();
        }
        else
        {
            return "0";
        }
    }
}
