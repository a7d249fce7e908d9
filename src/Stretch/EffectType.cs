/*
 * Landing effect kinds: safe, single perfect, or consecutive perfect combo.
 */
namespace Stretch
{
    //落点特效
    public enum EffectType
    {
        safe,
        perfect,
        comboPerfect
    }
}
