/*
 * Two delegate shapes: one without parameters, one taking params object[].
 */
using UnityEngine;


namespace MyFramework
{
    public class VoidDelegate
    {
        public delegate void NoParams();
        public delegate void WithParams(params object[] paramList);
    }
}
