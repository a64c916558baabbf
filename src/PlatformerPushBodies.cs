/*
 * Serializable MonoBehaviour that declares no fields or behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformerPushBodies : MonoBehaviour
{
}
