/*
 * Base behaviour with a no-op Execute to override and a read-only completion flag that subclasses
 * set.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    public class CaraBase : MonoBehaviour
    {
        protected bool _complete;

        public bool Complete => _complete;
        
        public virtual void Execute()
        {
            
        }
    }
}
