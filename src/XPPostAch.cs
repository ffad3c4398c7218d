/*
 * An empty behaviour, added beside GameManager on one object.
 */
using UnityEngine;

public class XPPostAch : MonoBehaviour
{
}
