/*
 * Declares an empty ScriptableObject subclass with no fields or methods of its own.
 */
using UnityEngine;

public class IKeyChainPluginPath : ScriptableObject { }
