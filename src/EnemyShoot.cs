/*
 * An empty behaviour with no fields or messages.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {
}
