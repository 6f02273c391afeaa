/*
 * Declares an empty MonoBehaviour component that adds no behavior to its object.
 */
using UnityEngine;

public class GenericEnemyGeneratorScript : MonoBehaviour {
    
}
