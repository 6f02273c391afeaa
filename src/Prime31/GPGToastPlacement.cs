/*
 * Defines three placements for a toast: Top, Bottom and Center.
 */
using UnityEngine;

namespace Prime31 {
    public enum GPGToastPlacement { Top, Bottom, Center }
}
