/*
 * An empty script: it has no fields and no messages to receive.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
}
