/*
 * Lists two queue modes, Flush and Add, with implicit values 0 and 1.
 */
using UnityEngine;


namespace Prime31
{
    public enum TTSQueueMode
    {
        Flush,
        Add
    }
}
