using System.Collections.Generic;
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 配置表基类: Reset takes the imported table's rows, InintDict builds the lookup from them.
    /// </summary>
    public abstract class AbstractConfig : ScriptableObject
    {
        public abstract void Reset(List<List<string>> data);

        public abstract void GenaralLiat();

        public abstract void InintDict();
    }
}
