namespace Stretch
{
    //Node相对上一个Node的方向: Right沿+z, Left沿-x
    public enum Direction
    {
        Right,
        Left
    }
}
