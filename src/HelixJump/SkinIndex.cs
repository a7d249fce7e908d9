/*
 * Pairs a skin type with an index within that type, which SkinSys uses to look up skin info.
 */
using UnityEngine;

namespace HelixJump {
/// <summary>
/// 皮肤index
/// </summary>
public class SkinIndex{
    public int type;
    public int index;
    public SkinIndex(int t,int i) {
        type = t;
        index = i;
    }
}

}
