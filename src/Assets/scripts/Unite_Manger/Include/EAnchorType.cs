public enum EAnchorType
{
    /// <summary>
    /// Row-major order: value = row*3 + column, e.g. BottomRight = 2*3+2 = 8.
    /// </summary>
    TopLeft = 0,  //左上
    Top,          //中上
    TopRight,     //右上
    CenterLeft,   //左中
    Center,       //中中
    CenterRight,  //右中
    BottomLeft,   //左下
    Bottom,       //中下
    BottomRight   //右下
} ;
