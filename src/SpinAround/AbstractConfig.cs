using System.Collections.Generic;
using UnityEngine;
namespace SpinAround
{
    /// <summary>
    /// 配置表基类: reset takes the imported table's rows, initDict builds the lookup from them.
    /// </summary>
    public abstract class AbstractConfig : ScriptableObject
    {
        public abstract void reset(List<List<string>> data);

        public abstract void generalList();

        public abstract void initDict();
    }
}
