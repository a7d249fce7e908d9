/// <summary>
/// Holds a type and an index pair, both set by the constructor.
/// </summary>
public class SignInIndex
{
    public int type;
    public int index;
    public SignInIndex(int t,int i)
    {
        type = t;
        index = i;
    }
}
