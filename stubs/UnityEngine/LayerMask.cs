// Stand-in for the Unity engine: LayerMask.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;
    }
}
